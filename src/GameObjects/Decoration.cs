/*
 * Scenery object that does nothing on update and fills a square ten pixels smaller than a tile at
 * its position, for both collision and drawing. Copies are made from a template by reloading the
 * template's image file.
 */
using System.Drawing;

namespace RE_RE.GameObjects
{
    class Decoration : IGameObject
    {
        private Point position;
        private bool isDestroyed = false;

        public string ImageLocation { get; set; }

        public Point Position
        {
            get { return position; }
            // Every set rebuilds both rectangles so they follow the new position; with 64 px tiles
            // the square would be 54 by 54.
            set
            {
                position = value;
                CollisionRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize - 10, GameField.TileSize - 10);
                DrawingRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize - 10, GameField.TileSize - 10);
            }
        }

        public Image Image { get; set; }
        public Point Center { get; set; }

        public bool Solid { get; set; }
        public Rectangle CollisionRectangle { get; set; }
        public Rectangle DrawingRectangle { get; set; }

        /// <summary>
        /// The getter returns false whatever was set; the setter only stores the value.
        /// </summary>
        public bool IsDestroyed { get => false; set { isDestroyed = value; } }


        public Decoration(Point point)
        {
            CollisionRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize - 10, GameField.TileSize - 10);
            DrawingRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize - 10, GameField.TileSize - 10);
        }

        /// <summary>
        /// Going through the Position setter builds the rectangles, and the image is read again
        /// from the file path, so the copy gets its own Image.
        /// </summary>
        public Decoration(Decoration deco)
        {
            Position = deco.Position;
            Image = Image.FromFile(deco.ImageLocation);
        }

        public void Update()
        {
        }
    }
}
