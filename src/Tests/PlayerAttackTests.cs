/*
 * Checks the player's left-click attack. Monsters are placed by pixel near the player, and the
 * mouse is moved and clicked through the form's protected handlers. The test then checks each
 * monster's health, the removal of the dead one, and the score and money it earned.
 */
using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;
using RE_RE.Creatures;

namespace RE_RE.Tests
{
    [TestFixture]
    class PlayerAttackTests : FormTest
    {
        private static DMonster MonsterAt(int x, int y)
        {
            // Placed without Put, so positions are raw pixels, not tile corners.
            var monster = new DMonster(100, 15) { Position = new Point(x, y) };
            GameField.AddGameobject(monster);
            return monster;
        }

        [Test]
        public void LeftClick_HitsCreaturesOnTheLineWithinRange()
        {
            StartEmptyLevel();
            Put(GameField.Player, 5, 5);
            // The player's centre is (342, 347); the click is straight to its right. The monsters
            // stand in their shooting range, so they keep still.
            var killed = MonsterAt(380, 330);
            var behind = MonsterAt(400, 300);
            var beyondRange = MonsterAt(420, 330);
            var offTheLine = MonsterAt(380, 420);
            // Monsters settle first. Lowering the health to 40 afterwards means one hit at the
            // starting damage of 40 kills this one.
            Pump(50);
            killed.Health = 40;

            // The move comes first so the aim is set before the click. (600, 347) shares the
            // centre's Y, making the line horizontal.
            Raise("OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 600, 347, 0));
            Raise("OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 600, 347, 0));

            Assert.AreEqual(0, killed.Health);
            // The monster behind is also hit (100 − 40 = 60), so the attack is not stopped by the
            // first creature on the line.
            Assert.AreEqual(60, behind.Health);
            Assert.AreEqual(100, beyondRange.Health);
            Assert.AreEqual(100, offTheLine.Health);

            Pump(100);
            Assert.False(GameField.GameObjects.Contains(killed));
            Assert.AreEqual(killed.ScoreCost, GameField.CurrentLevelScore);
            // Money starts at 50 after START, and the kill adds its ScoreCost.
            Assert.AreEqual(50 + killed.ScoreCost, Player.Money);
        }
    }
}
