/*
 * A map cell's position, rectangle and optional image. Setting TilePosition rebuilds TileRectangle
 * one pixel larger than GameField.TileSize in each direction, so a tile size of 64 gives 65 by 65.
 */
using System.Drawing;

namespace RE_RE
{
    class Tile
    {
        private Point tilePosition;

        /// <summary>
        /// Assigning through this setter keeps TileRectangle in step with the position.
        /// </summary>
        public Point TilePosition { get => tilePosition; set
            {
                this.tilePosition = value;
                TileRectangle = new Rectangle(tilePosition.X, tilePosition.Y, GameField.TileSize + 1, GameField.TileSize + 1);
            }
        }

        public string TileTexture { get; }
        public Image TileImage { get; set; }
        public Rectangle TileRectangle { get; set; }

        public Tile(Point tilePosition)
        {
            this.TilePosition = tilePosition;
            TileRectangle = new Rectangle(tilePosition.X, tilePosition.Y, GameField.TileSize + 1, GameField.TileSize + 1);
        }

        public Tile(Point tilePosition, string imageLocation)
        {
            this.TilePosition = tilePosition;
            TileRectangle = new Rectangle(tilePosition.X, tilePosition.Y, GameField.TileSize + 1, GameField.TileSize +1);
            // Each Tile built this way loads its image from disk.
            this.TileImage = Image.FromFile(imageLocation);
        }
    }
}
