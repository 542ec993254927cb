/*
 * A door tile that blocks movement while monsters remain and moves the game to the next level when
 * the player comes close.
 */
using System.Drawing;

namespace RE_RE.GameObjects
{
    class NextLvlDoor : IGameObject
    {
        public NextLvlDoor()
        {
            Image = Image.FromFile("Textures/Wall2.png");
            // Position is still (0,0) here. Update rebuilds the rectangles on each call, so a
            // position assigned later takes effect there.
            RecalculateCollision();
        }

        public Point Position { get; set; }
        public Image Image { get; set; }
        public Rectangle CollisionRectangle { get; set; }
        public Rectangle DrawingRectangle { get; set; }
        public bool Solid { get; set; }

        public Point Center
        {
            get
            {
                // The middle of the collision box, which is TileSize - 10 wide.
                return new Point(Position.X + (GameField.TileSize - 10) / 2, Position.Y + (GameField.TileSize - 10) / 2);
            }
        }

        private void RecalculateCollision()
        {
            CollisionRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize - 10, GameField.TileSize - 10);
            DrawingRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize - 10, GameField.TileSize - 10);
        }

        public bool IsDestroyed { get; set; }

        public void Update()
        {
            // Solid is true while GameField.MonsterCounter is nonzero.
            Solid = GameField.MonsterCounter == 0 ? false : true;
            // Both points are top-left corners and must be within 30 pixels. This check does not
            // look at Solid.
            if (PointExtension.GetDistanceBetween(GameField.Player.Position, Position) < 30)
                GameField.NextLevel();
            RecalculateCollision();
        }
    }
}
