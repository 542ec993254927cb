/*
 * Tests of the level: player movement against walls and the border, the score budget that buys
 * extra monsters, shop purchases, the door to the next level, and the fifth-level boss room. Each
 * test starts a game with Click("START") or StartEmptyLevel. It then either steps objects itself
 * by calling Update or lets the form's loop run with Pump. GameField, Player.Money and the level
 * counters are static, so each test sets the values it later reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using RE_RE.Creatures;
using RE_RE.GameObjects;

namespace RE_RE.Tests
{
    [TestFixture]
    class LevelTests : FormTest
    {
        [Test]
        public void KeyW_MovesUpBySpeed_UntilAWallOrTheBorder()
        {
            StartEmptyLevel();
            var player = GameField.Player;
            // The wall is at row 4 and the player at row 6, so there is a free tile between them.
            var wall = Put(new Wall(), 5, 4);
            Put(player, 5, 6);

            // The held key is only read by the player's next Update.
            Press("OnKeyDown", Keys.W);
            player.Update();
            // Row 6 starts at Y = 384. At the player's starting Speed of 5, one step gives 379.
            Assert.AreEqual(6 * 64 - player.Speed, player.Position.Y);

            // Twenty more steps cover 100 px, more than the free tile, so the player can only end
            // flush with the wall's bottom edge.
            for (int i = 0; i < 20; i++)
                player.Update();
            Assert.AreEqual(wall.CollisionRectangle.Bottom, player.Position.Y);

            // StartEmptyLevel removed every wall object. Stopping at 64 instead of 56 (66 minus
            // two steps of 5) is therefore the field's own border.
            player.Position = new Point(10 * 64, 66);
            player.Update();
            player.Update();
            Assert.AreEqual(64, player.Position.Y);
        }

        [Test]
        public void LevelScore_IsTheBudgetForExtraMonstersOnFloorCells()
        {
            Click("START");
            // The small budget checks the upper bound on spending. The large one must fill every
            // free floor cell.
            foreach (var budget in new[] { 2, 97000 })
            {
                // NextLevel runs once per budget, each time from the same counter value, so both
                // levels are built the same way.
                GameField.LevelCount = 2;
                GameField.CurrentLevelScore = budget;
                GameField.NextLevel();

                // The template is the one whose walls stand where the level's walls do.
                var walls = GameField.GameObjects.OfType<Wall>().Select(wall => wall.Position);
                // Templates are split on CRLF. Single throws unless exactly one template's 'W'
                // cells match the level's wall positions.
                var rows = LvlElements.Lvls.Values.Select(template => template.Split(new[] { "\r\n" }, StringSplitOptions.None))
                    .Single(template => new HashSet<Point>(Cells(template, 'W')).SetEquals(walls));
                // Dividing a position by 64 gives the template's row and column; only creatures on
                // '.' cells count as bought extras.
                var extras = GameField.GameObjects.OfType<Creature>()
                    .Where(creature => creature != GameField.Player && rows[creature.Position.Y / 64][creature.Position.X / 64] == '.')
                    .ToList();
                // A monster's template symbol is the first letter of its class name.
                var spent = extras.Sum(creature => LvlElements.Monsters.Single(monster => monster.Item1 == creature.GetType().Name[0]).Item2);

                Assert.LessOrEqual(spent, budget);
                // A budget this large makes a monster certain on every floor cell.
                if (budget > 95000)
                    Assert.AreEqual(Cells(rows, '.').Count(cell => cell.X > 0 && cell.Y > 0 && cell.X < 17 * 64 && cell.Y < 10 * 64), extras.Count);
            }
        }

        /// <summary>
        /// Each symbol match becomes its tile's top-left pixel, e.g. 'W' at row 2, column 3 gives
        /// (192, 128). Other characters yield (-1, -1), which the filter then drops.
        /// </summary>
        private static Point[] Cells(string[] rows, char symbol)
            => rows.SelectMany((row, y) => row.Select((c, x) => c == symbol ? new Point(x * 64, y * 64) : new Point(-1, -1)))
                .Where(cell => cell.X >= 0).ToArray();

        [Test]
        public void ShopItem_InRangeIsBoughtOnce_OnlyWithEnoughMoney()
        {
            Click("START");
            var player = GameField.Player;
            var item = GameField.GameObjects.OfType<ShopItem>().First();
            player.Position = item.Position;

            // One coin short: Update must leave both the item and the money untouched.
            Player.Money = item.Cost - 1;
            item.Update();
            Assert.False(item.IsDestroyed);
            Assert.AreEqual(item.Cost - 1, Player.Money);

            Player.Money = item.Cost + 10;
            // Here the purchase is left to the form's loop rather than a direct Update.
            Pump(100);
            Assert.False(GameField.GameObjects.Contains(item));
            Assert.AreEqual(10, Player.Money);
            // Each item raises one stat from its start: damage 40 to 70, speed 5 to 8, health 100
            // to 175.
            if (item is AttackUpItem)
                Assert.AreEqual(70, player.Damage);
            else if (item is SpeedUpItem)
                Assert.AreEqual(8, player.Speed);
            else
                Assert.AreEqual(175, player.Health);
        }

        [Test]
        public void Door_IsSolidWhileMonstersRemain_ThenLeadsToTheNextLevel()
        {
            Click("START");
            var player = GameField.Player;
            // Single also checks that the room has exactly one door.
            var door = GameField.GameObjects.OfType<NextLvlDoor>().Single();
            // The player starts 90 px below the door.
            player.Position = new Point(door.Position.X, door.Position.Y + 90);
            // One remaining monster should keep the door solid.
            GameField.MonsterCounter = 1;

            Press("OnKeyDown", Keys.W);
            // Thirty steps of 5 px cover 150 px, so the player reaches the door well within the
            // loop.
            for (int i = 0; i < 30; i++)
            {
                player.Update();
                door.Update();
            }
            Assert.AreEqual(1, GameField.LevelCount);
            Assert.AreEqual(door.CollisionRectangle.Bottom, player.Position.Y);

            GameField.MonsterCounter = 0;
            // The loop stops as soon as the level changes, so no further Update runs on the new
            // level.
            for (int i = 0; i < 30 && GameField.LevelCount == 1; i++)
            {
                player.Update();
                door.Update();
            }
            Assert.AreEqual(2, GameField.LevelCount);
            // Passing through removes the door object from the level.
            Assert.False(GameField.GameObjects.Contains(door));
        }

        [Test]
        public void FifthLevel_IsTheBossRoomWithRedTiles()
        {
            Click("START");
            // NextLevel from 4 should build the fifth level.
            GameField.LevelCount = 4;
            // A minimized window is not the active one.
            Window.WindowState = FormWindowState.Minimized;
            Pump(100);

            // NextLevel runs while the window is minimized.
            GameField.NextLevel();
            Window.WindowState = FormWindowState.Normal;

            Assert.AreEqual(1, GameField.GameObjects.OfType<DeeMon>().Count());
            Pump(100);
            // The boss opens with a volley: one ball aimed at the player and one that follows it.
            Assert.AreEqual(2, GameField.GameObjects.OfType<EnergyBall>().Count());
            var redGround = (Bitmap)Tiles.RedGround.TileImage;
            // Comparing the first pixel shows the tile at (5, 5) uses the red ground image.
            Assert.AreEqual(redGround.GetPixel(0, 0), ((Bitmap)GameField.Map[5, 5].TileImage).GetPixel(0, 0));
        }
    }
}
