/*
 * Base for purchasable pickups. Each Update checks whether the player stands within CollectRange
 * of the item and can afford Cost, then takes the money, runs the subclass's ItemEffect and marks
 * the item destroyed. The base ItemEffect does nothing, and the rectangles are rebuilt from
 * Position on every call.
 */
using System.Drawing;

namespace RE_RE.GameObjects
{
    class ShopItem : IGameObject
    {
        public Point Position { get; set; }
        public Point Center { get => new Point(Position.X + (GameField.TileSize - 10) / 2, Position.Y + (GameField.TileSize - 10) / 2); }
        public Image Image { get; set; }
        public Rectangle CollisionRectangle { get; set; }
        public Rectangle DrawingRectangle { get; set; }
        public bool IsDestroyed { get; set; }
        public bool Solid { get; set; }

        public static bool Closed { get ; set ; }

        public int Cost { get; protected set; } = 50;
        public int CollectRange { get; protected set; } = 30;

        public ShopItem()
        {
            Image = Image.FromFile("Textures/HPUp.png");
            RecalculateCollision();
            Solid = false;
        }

        protected void RecalculateCollision()
        {
            CollisionRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize - 10, GameField.TileSize - 10);
            DrawingRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize - 10, GameField.TileSize - 10);
        }

        virtual protected void ItemEffect()
        {
            
        }

        public void Update()
        {
            // Distance is measured between top-left positions. With Money at 60 and Cost at 50 the
            // purchase leaves 10; with 49 nothing happens and the item stays.
            if (PointExtension.GetDistanceBetween(GameField.Player.Position, Position) < CollectRange && Player.Money >= Cost)
            {
                Player.Money -= Cost;
                ItemEffect();
                IsDestroyed = true;
            }
            RecalculateCollision();
        }
    }
}
