/*
 * A solid tile whose collision and drawing box is one pixel wider and taller than a tile. Update
 * rebuilds the box from Position on each call, so a position set after construction takes effect
 * on the next Update.
 */
using System.Drawing;

namespace RE_RE.GameObjects
{
    class Wall : IGameObject
    {
        public Wall()
        {
            Image = Image.FromFile("Textures/Wall1.png");
            RecalculateCollision();
            Solid = true;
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
                // Center uses half a tile, not half of the TileSize + 1 box.
                return new Point(Position.X + (GameField.TileSize / 2), Position.Y + (GameField.TileSize / 2));
            }
        }

        private void RecalculateCollision()
        {
            CollisionRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize + 1, GameField.TileSize + 1);
            DrawingRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize + 1, GameField.TileSize + 1);
        }

        public bool IsDestroyed { get; set; }

        public void Update()
        {
            RecalculateCollision();
        }
    }
}
