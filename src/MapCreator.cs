/*
 * Builds each level's objects from an 18-by-11 character template. CreateMap picks the template,
 * sets a spawn budget in ScoresCount, then walks every cell column by column and passes its symbol
 * to CreateGameObjectBySymbol. That method may turn an interior empty cell into a random monster
 * paid for from the budget. Otherwise it places the object the symbol names into
 * GameField.GameObjects, and for walls, doors and items it also marks the matching waypoint.
 * PutDecoration may add a rotated decoration to border cells. A level whose LevelCount leaves
 * remainder 0 or 1 by 5 uses the boss room or the shop, with no random monsters.
 */
using RE_RE.Creatures;
using RE_RE.GameObjects;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RE_RE
{
    /// <summary>
    /// Static template data shared by MapCreator. The switch in CreateGameObjectBySymbol reads the
    /// symbols this way: '.' empty, 'P' player, 'W' wall, 'R', 'D', 'S' and 'B' monsters, 'N'
    /// next-level door and 'I' shop item. Any other character makes it throw.
    /// </summary>
    class LvlElements
    {
        /// <summary>
        /// Room templates are 11 rows of 18 characters split on "\r\n"; columns are counted from
        /// row 0.
        /// </summary>
        public static readonly Dictionary<int, string> Lvls = new Dictionary<int, string>
        {
            {0, "..................\r\n..................\r\n....W.....N.......\r\n......R.......R...\r\n...W.WW..W...W.W..\r\n....D........W.W..\r\n..WWW.W..W.W.WWW..\r\n.....W...WWW......\r\n..............P...\r\n..................\r\n.................." },
            {1, "..................\r\n..................\r\n....W..R.......WW.\r\n...........SW..W..\r\n..D.WWWW..WWW..W..\r\n...W..R....WN..W..\r\n...WWWWW...WWWWW..\r\n.......W..RW.W.P..\r\n....R.............\r\n..................\r\n.................." },
            {2, "..................\r\n..................\r\n....W..RR.........\r\n......R.W.........\r\n..................\r\n..D.W.............\r\n...W..RW...WWW....\r\n..WWW.WW.W.W......\r\n....WW.WW...R.PN..\r\n..................\r\n.................." },
            {3, "..................\r\n..................\r\n..P.W........N....\r\n.....SW.W.........\r\n..................\r\n...WW.............\r\n...W...W.....W....\r\n....WRRW.W.W......\r\n.....W.WW.........\r\n..................\r\n.................."},
            {4, "..................\r\n..................\r\n..P.W........W....\r\n......W.WD...WS...\r\n..................\r\n...WW.............\r\n...WWWNWWWNWWW....\r\n......SW.W.WR.....\r\n.....W.WW.........\r\n..................\r\n.................." },
            {5, "..................\r\n...W..............\r\n...W........WWWR..\r\n.......WNW.....W..\r\n........W.........\r\n.....W............\r\n...D.W......R.....\r\n.WWWWW....W.W.W...\r\n..................\r\n....W....P........\r\n.................." },
            {6, "..................\r\n.........N........\r\n...............S..\r\n...W..........W...\r\n...W.D......D.W...\r\n.P................\r\n...W..W....W..W...\r\n...W..W.WW.W..W...\r\n............R.....\r\n..................\r\n.................." },
            {7, "..................\r\n...........R......\r\n...WWWWW..WWWWW...\r\n...W.R........W...\r\n...W........D.W...\r\n...W......W...W...\r\n...WD.W...W.S.W...\r\n...WWWWW..WWWWW...\r\n.......W.NW.R.....\r\n...P...WWWW.......\r\n.................." },
            {8, "..................\r\n.....D..N....S....\r\n.WWWWW..WW..WWWWW.\r\n.....R............\r\n....WWW....WWW....\r\n......W...........\r\n......W.........D.\r\n.R........WWW..WW.\r\n.WWWWW............\r\n..........P.......\r\n.................." },
            {9, "..................\r\n............S.....\r\n.P................\r\n.......WWWW.......\r\n....WD.......W....\r\n....W.............\r\n.....W..W.........\r\n........W.........\r\n...RW...WWWWWWWWW.\r\n....W...S......NW.\r\n.................." }
        };

        /// <summary>
        /// Pairs each monster symbol with its cost against the random-spawn budget. A random spawn
        /// draws entries until one costs no more than what is left. The cheapest, 'R' at 2, is why
        /// spawning needs a budget of at least 2.
        /// </summary>
        public static readonly List<Tuple<char, int>> Monsters = new List<Tuple<char, int>>
        {
            new Tuple<char, int>('D', 3),
            new Tuple<char, int>('R', 2),
            new Tuple<char, int>('S', 5)
        };

        /// <summary>
        /// The 'I' case compares against these names as strings, so renaming an entry changes which
        /// item gets built. A name that matches neither check yields a HealthUpItem.
        /// </summary>
        public static readonly List<string> ItemList = new List<string>
        {
            "HealthUpItem",
            "AttackUpItem",
            "SpeedUpItem"
        };

        /// <summary>
        /// A single 'B' boss in row 3, column 8, with the door above it and the player below it in
        /// the same column.
        /// </summary>
        public static readonly string BossRoom = "..................\r\n..................\r\n........N.........\r\n........B.........\r\n..................\r\n..................\r\n..................\r\n..................\r\n........P.........\r\n..................\r\n.................." ;

        /// <summary>
        /// Three 'I' cells in row 4, at columns 5, 8 and 11; each one rolls its item independently
        /// when the shop is built.
        /// </summary>
        public static readonly string ShopRoom = "..................\r\n..................\r\n........N.........\r\n..................\r\n.....I..I..I......\r\n..................\r\n..................\r\n..................\r\n........P.........\r\n..................\r\n.................." ;
    

    }

    class MapCreator
    {
        /// <summary>
        /// Monster cost still available for random spawns in the level being built. CreateMap sets
        /// it and CreateGameObjectBySymbol spends it, so it only matters during one CreateMap call.
        /// </summary>
        private static int ScoresCount = 0;
        /// <summary>
        /// One generator shared by template choice, spawn rolls, item choice and decorations, so
        /// all of them draw from the same sequence.
        /// </summary>
        private static Random Rand = new Random();

        /// <summary>
        /// GameField.Map, WayPoints and Player must exist before this runs. Every placed object
        /// takes its position from Map, and walls, doors and items index WayPoints.
        /// </summary>
        public static void CreateMap()
        {
            // Reset before any spawn, because each monster placed below increments it.
            GameField.MonsterCounter = 0;
            
            // Rand.Next(Count) returns 0 to Count-1, which is used directly as a key, so the keys
            // of Lvls must stay contiguous from 0.
            var i = Rand.Next(LvlElements.Lvls.Count);
            string currentLvlTemplate = LvlElements.Lvls[i];
            // The random-spawn budget starts from GameField.CurrentLevelScore.
            ScoresCount = GameField.CurrentLevelScore;

            // The randomly drawn template is replaced on these levels. With LevelCount 10 the
            // remainder is 0 and the boss room is used; with 11 it is 1 and the shop is used.
            if (GameField.LevelCount % 5 == 0)
            {
                currentLvlTemplate = LvlElements.BossRoom;
                // Placed by the game's window, which need not be the active one.
                Point messageStartPoint = new Point(Application.OpenForms[0].Width / 2 - 350, Application.OpenForms[0].Height / 2);
                // Duration 2 counts ticks of the message's one-second timer.
                Message message = new Message("Dee Mon is here to KILL", 2, messageStartPoint, Brushes.DarkRed, new Font("Chiller", 60, FontStyle.Bold));
                GameFieldForm.DrawMessage(message);
                // A zero budget is below the minimum of 2, so the boss room gets no random
                // monsters.
                ScoresCount = 0;
            }
            else if(GameField.LevelCount % 5 == 1)
            {
                currentLvlTemplate = LvlElements.ShopRoom;
                // For the same reason, shop cells get no random monsters.
                ScoresCount = 0;
            }
                

            // RemoveEmptyEntries drops empty lines, so a trailing line break in a template adds no
            // row.
            string[] mapLines = currentLvlTemplate.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            // The column count comes from row 0, so every row must be at least that long or the
            // indexing below throws. Because columns form the outer loop, objects and random draws
            // run top to bottom, one column at a time.
            for (int x = 0; x < mapLines[0].Length; x++)
            {
                for (int y = 0; y < mapLines.Length; y++)
                {
                    // Template rows become y and columns become x, which matches the [x, y] order
                    // of GameField.Map.
                    CreateGameObjectBySymbol(mapLines[y][x], x, y);
                }
            }
        }

        /// <summary>
        /// Places the object for one cell, or rolls a random monster for an empty one. A chosen
        /// monster is placed by recursing with its symbol, so every monster is built by the same
        /// switch.
        /// </summary>
        private static void CreateGameObjectBySymbol(char c, int x, int y)
        {
            // Random spawns only use empty interior cells. The border is judged by Map's
            // dimensions, not the template's. The budget must also still cover the cheapest
            // monster.
            if(c == '.' && x != 0 && y != 0 && x != GameField.Map.GetLength(0) - 1 && y != GameField.Map.GetLength(1) - 1 && ScoresCount >= 2)
            {
                int randomNum = Rand.Next(1000 * 100);
                // The chance is (5000 + ScoresCount) in 100000. With a budget of 20 that is 5020
                // in 100000, just over 5 percent, so the budget barely changes the odds and mostly
                // limits how many monsters appear.
                if(randomNum <  5000 + ScoresCount)
                    while (true)
                    {
                        // Draws until a monster fits the remaining budget. With 3 left, 'S' at 5
                        // is redrawn and 'R' or 'D' is taken. The loop ends because the outer
                        // check guarantees at least 2 is left, which 'R' always fits.
                        randomNum = Rand.Next(LvlElements.Monsters.Count);
                        if (LvlElements.Monsters[randomNum].Item2 <= ScoresCount)
                        {
                            // The cost is paid before placement, so the next cell sees the reduced
                            // budget. With 3 left, taking 'R' leaves 1, which stops all further
                            // random spawns.
                            ScoresCount -= LvlElements.Monsters[randomNum].Item2;
                            // A monster symbol is not '.', so this call takes the else branch. Its
                            // decoration call does nothing on an interior cell.
                            CreateGameObjectBySymbol(LvlElements.Monsters[randomNum].Item1, x, y);
                            return;
                        }
                        else randomNum--;
                    }
            }
            else
            {
                // Interior empty cells that took the spawn branch never reach this call. Nothing
                // is lost, because decorations are only added on border cells.
                PutDecoration(x, y);
                switch (c)
                {
                    case 'P':
                        // The existing player object is repositioned and added again rather than
                        // created anew, so it keeps its fields between levels.
                        GameField.Player.Position = GameField.Map[x, y].TilePosition;
                        GameField.GameObjects.Add(GameField.Player);
                        break;
                    case 'W':
                        Wall wall = new Wall();
                        wall.Position = GameField.Map[x, y].TilePosition;
                        // WayPoints is offset by one from Map, so cell (x, y) maps to waypoint
                        // (x-1, y-1). Walls, doors and items therefore must not sit in row 0 or
                        // column 0. HasObject and Owner record what occupies the cell.
                        GameField.WayPoints[x - 1, y - 1].HasObject = true;
                        GameField.WayPoints[x - 1, y - 1].Owner = wall;
                        GameField.GameObjects.Add(wall);
                        break;
                    case 'R':
                        // Monsters are counted in MonsterCounter but, unlike walls, are not
                        // recorded in WayPoints.
                        RookMonster Rook = new RookMonster(120, 8);
                        Rook.Position = GameField.Map[x, y].TilePosition;
                        GameField.GameObjects.Add(Rook);
                        GameField.MonsterCounter++;
                        break;
                    case 'D':
                        DMonster DMon = new DMonster(100, 15);
                        DMon.Position = GameField.Map[x, y].TilePosition;
                        GameField.GameObjects.Add(DMon);
                        GameField.MonsterCounter++;
                        break;
                    case 'B':
                        DeeMon Dee = new DeeMon();
                        Dee.Position = GameField.Map[x, y].TilePosition;
                        GameField.GameObjects.Add(Dee);
                        GameField.MonsterCounter++;
                        break;
                    case 'S':
                        SlimeMonster Slime = new SlimeMonster(150, 20);
                        Slime.Position = GameField.Map[x, y].TilePosition;
                        GameField.GameObjects.Add(Slime);
                        GameField.MonsterCounter++;
                        break;
                    case 'N':
                        NextLvlDoor door = new NextLvlDoor();
                        door.Position = GameField.Map[x, y].TilePosition;
                        GameField.WayPoints[x - 1, y - 1].HasObject = true;
                        GameField.WayPoints[x - 1, y - 1].Owner = door;
                        GameField.GameObjects.Add(door);
                        break;
                    case 'I':
                        IGameObject itemToPut;
                        // Each 'I' cell rolls on its own, so a shop can show duplicates. A
                        // SpeedUpItem roll becomes a HealthUpItem once the player's Speed reaches
                        // 50; for example, Speed 50 with index 2 yields health.
                        int itemNum = Rand.Next(LvlElements.ItemList.Count);
                        if (LvlElements.ItemList[itemNum] == "AttackUpItem")
                            itemToPut = new AttackUpItem();
                        else if (LvlElements.ItemList[itemNum] == "SpeedUpItem" && GameField.Player.Speed < 50)
                            itemToPut = new SpeedUpItem();
                        else itemToPut = new HealthUpItem();

                        itemToPut.Position = GameField.Map[x, y].TilePosition;
                        GameField.WayPoints[x - 1, y - 1].HasObject = true;
                        GameField.WayPoints[x - 1, y - 1].Owner = itemToPut;
                        GameField.GameObjects.Add(itemToPut);
                        break;
                    case '.':
                        break;
                    default:
                        // An unknown symbol stops level building here. Objects added before it
                        // stay in GameObjects.
                        throw new Exception($"wrong character for IGameObject {c}");
                }
            }
        }

        /// <summary>
        /// Rolls first, then decorates only border cells that are not corners. The four branches
        /// differ only in which edge they test and how they rotate the image: top unrotated, left
        /// 270 degrees, right 90 degrees, bottom 180 degrees.
        /// </summary>
        private static void PutDecoration(int x, int y)
        {
            int randNumber = Rand.Next(10000);
            // A draw above 6500 from 0 to 9999 succeeds 3499 times in 10000, about 35 percent per
            // border cell.
            int put = 6500;

            // The strict bounds on the other coordinate leave out the four corners.
            if (x > 0 && x < GameField.Map.GetLength(0) - 1 && y == 0)
            {
                if (randNumber > put)
                {
                    var decor = Decorations.GetRandomDecoration();
                    decor.Position = GameField.Map[x, y].TilePosition;
                    GameField.AddGameobject(decor);
                }
            }
            else if(x == 0 && y > 0 && y < GameField.Map.GetLength(1) - 1)
            {
                if (randNumber > put)
                {
                    var decor = Decorations.GetRandomDecoration();
                    decor.Position = GameField.Map[x, y].TilePosition;
                    // RotateFlip changes the decoration's image in place before it is added.
                    decor.Image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    GameField.AddGameobject(decor);
                }
            }
            else if(x == GameField.Map.GetLength(0) - 1 && y > 0 && y < GameField.Map.GetLength(1) - 1)
            {
                if (randNumber > put)
                {
                    var decor = Decorations.GetRandomDecoration();
                    decor.Position = GameField.Map[x, y].TilePosition;
                    decor.Image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    GameField.AddGameobject(decor);
                }
            }
            else if(x > 0 && x < GameField.Map.GetLength(0) - 1 && y == GameField.Map.GetLength(1) - 1)
            {
                if (randNumber > put)
                {
                    var decor = Decorations.GetRandomDecoration();
                    decor.Position = GameField.Map[x, y].TilePosition;
                    decor.Image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    GameField.AddGameobject(decor);
                }
            }
        }
    }
}
