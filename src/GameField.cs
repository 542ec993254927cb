/*
 * Keeps the shared static state every game object reads: an 18×11 tile map, a waypoint grid over
 * its inner cells, the object list, the player and the sound player. NextLevel rebuilds a level in
 * order: it counts the level, switches to red tiles on reaching level 5, empties the object list,
 * recreates waypoints and then asks MapCreator to fill the map. Adding or removing an object
 * replaces GameObjects with a changed copy, so a loop already running over the old list, such as
 * the collision scan in Creature, is not disturbed.
 */
using System.Collections.Generic;
using System.Drawing;

namespace RE_RE
{
    /// <summary>
    /// This class is base for all other GameField-dependent classes
    /// and contains all useful data about current game field state
    /// </summary>
    class GameField
    {
        public static int LevelCount;
        public static int TileSize;
        public static int MonsterCounter;
        public static Player Player { get; set; }
        public static int CurrentLevelScore { get; set; }
        public static Tile[,] Map;
        public static Waypoint[,] WayPoints;
        public static Sound SoundPlayer;
        public static List<IGameObject> GameObjects;

        static GameField()
        {
            LevelCount = 0;
            TileSize = 64;
            Map = new Tile[18, 11];
            // Two fewer columns and rows than the map, 16×9, because the border ring of tiles gets
            // no waypoints.
            WayPoints = new Waypoint[Map.GetLength(0) - 2, Map.GetLength(1) - 2];
            SoundPlayer = new Sound();
            // The theme starts the first time any GameField member is used.
            SoundPlayer.PlaySound("MainTheme");
        }

        public static void RemoveGameobject(IGameObject gameobject)
        {
            // GameObjects must already exist, as NextLevel creates it; Remove drops only the first
            // matching entry.
            List<IGameObject> keeper = new List<IGameObject>(GameObjects);
            keeper.Remove(gameobject);
            GameObjects = keeper;
        }

        public static void AddGameobject(IGameObject gameobject)
        {
            List<IGameObject> keeper = new List<IGameObject>(GameObjects);
            keeper.Add(gameobject);
            GameObjects = keeper;
        }

        /// <summary>
        /// Draw next level tiles and increment LevelCounter.
        /// </summary>
        public static void NextLevel()
        {
            LevelCount++;
            // Only reaching exactly 5 redraws the map in red; nothing here redraws standard tiles
            // afterward.
            if (LevelCount == 5)
                DrawRedTiles();
            GameObjects = new List<IGameObject>();
            InitializeWaypoints();
            MapCreator.CreateMap();
        }

        /// <summary>
        /// Draw standard greyish tiles.
        /// </summary>
        public static void DrawStandartTiles()
        {
            int columns = Map.GetLength(0);
            int rows = Map.GetLength(1);

            for (int x = 0; x < columns; x++)
            {
                for (int y = 0; y < rows; y++)
                {
                    Point position = new Point(x * TileSize, y * TileSize);
                    int xInd = 1, yInd = 1;
                    // Index 0 marks the first edge, 2 the last and 1 the interior, so the 3×3 set,
                    // indexed row first, supplies corners, edges and centre.
                    if (x == 0)
                        xInd = 0;
                    else if (x == columns - 1)
                        xInd = 2;
                    if (y == 0)
                        yInd = 0;
                    else if (y == rows - 1)
                        yInd = 2;
                    Tile tmpTile = Tiles.StandardSet[yInd,xInd];
                    tmpTile.TilePosition = position;
                    Map[x, y] = tmpTile;
                }
            }
        }

        /// <summary>
        /// Draw red tiles (for fifth level and greater).
        /// </summary>
        private static void DrawRedTiles()
        {
            int columns = Map.GetLength(0);
            int rows = Map.GetLength(1);

            for (int x = 0; x < columns; x++)
            {
                for (int y = 0; y < rows; y++)
                {
                    Point position = new Point(x * TileSize, y * TileSize);
                    int xInd = 1, yInd = 1;
                    if (x == 0)
                        xInd = 0;
                    else if (x == columns - 1)
                        xInd = 2;
                    if (y == 0)
                        yInd = 0;
                    else if (y == rows - 1)
                        yInd = 2;
                    Tile tmpTile = Tiles.RedSet[yInd, xInd];
                    tmpTile.TilePosition = position;
                    Map[x, y] = tmpTile;
                }
            }
        }

        private static void InitializeWaypoints()
        {
            for (int x = 0; x < WayPoints.GetLength(0); x++)
            {
                for (int y = 0; y < WayPoints.GetLength(1); y++)
                {
                    // get center point of the cell
                    Point pos = new Point(TileSize + x * TileSize + TileSize / 2, TileSize + y * TileSize + TileSize / 2);
                    // Waypoint (x, y) sits in map cell (x+1, y+1); waypoint (0, 0) is at (96, 96).
                    WayPoints[x, y] = new Waypoint(pos, x, y);
                }
            }
        }
    }
}
