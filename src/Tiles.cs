/*
 * Tile palettes for the field. Every property builds a new Tile at (0, 0) and loads its image file
 * on each access, so callers get independent objects to reposition. StandardSet and RedSet arrange
 * nine tiles in a 3-by-3 grid indexed [row, column]. Corners sit at the four corners, edges
 * between them, and ground at [1, 1].
 */
using System.Drawing;

namespace RE_RE
{
    static class Tiles
    {
        /// <summary>
        /// Two reads of Ground load the file twice and return two separate tiles.
        /// </summary>
        public static Tile Ground => new Tile(new Point(0, 0), "Textures/Ground.png");
        public static Tile BorderDL => new Tile(new Point(0, 0), "Textures/Border/DLB.png");
        public static Tile BorderDown => new Tile(new Point(0, 0), "Textures/Border/DownB.png");
        public static Tile BorderDR => new Tile(new Point(0, 0), "Textures/Border/DRB.png");
        public static Tile BorderLeft => new Tile(new Point(0, 0), "Textures/Border/LeftB.png");
        public static Tile BorderRight => new Tile(new Point(0, 0), "Textures/Border/RightB.png");
        public static Tile BorderUL => new Tile(new Point(0, 0), "Textures/Border/ULB.png");
        public static Tile BorderUp => new Tile(new Point(0, 0), "Textures/Border/UpB.png");
        public static Tile BorderUR => new Tile(new Point(0, 0), "Textures/Border/URB.png");

        public static Tile RedGround => new Tile(new Point(0, 0), "Textures/RedSet/Red_Ground.png");
        public static Tile RedBorderDL => new Tile(new Point(0, 0), "Textures/RedSet/Red_DLB.png");
        public static Tile RedBorderDown => new Tile(new Point(0, 0), "Textures/RedSet/Red_DownB.png");
        public static Tile RedBorderDR => new Tile(new Point(0, 0), "Textures/RedSet/Red_DRB.png");
        public static Tile RedBorderLeft => new Tile(new Point(0, 0), "Textures/RedSet/Red_LeftB.png");
        public static Tile RedBorderRight => new Tile(new Point(0, 0), "Textures/RedSet/Red_RightB.png");
        public static Tile RedBorderUL => new Tile(new Point(0, 0), "Textures/RedSet/Red_ULB.png");
        public static Tile RedBorderUp => new Tile(new Point(0, 0), "Textures/RedSet/Red_UpB.png");
        public static Tile RedBorderUR => new Tile(new Point(0, 0), "Textures/RedSet/Red_URB.png");

        /// <summary>
        /// Reading the set loads all nine images. [0, 0] is upper-left, [0, 2] upper-right and [2,
        /// 1] the bottom edge.
        /// </summary>
        public static Tile[,] StandardSet 
            => new Tile[,]
            {
                { BorderUL, BorderUp,    BorderUR },
                { BorderLeft, Ground,    BorderRight },
                { BorderDL, BorderDown,  BorderDR }
            };

        /// <summary>
        /// Uses the same layout as StandardSet with the red images, so an index means the same
        /// piece in both sets.
        /// </summary>
        public static Tile[,] RedSet
            => new Tile[,]
            {
                { RedBorderUL, RedBorderUp, RedBorderUR },
                { RedBorderLeft, RedGround, RedBorderRight },
                { RedBorderDL, RedBorderDown, RedBorderDR }
            };

    }
}
