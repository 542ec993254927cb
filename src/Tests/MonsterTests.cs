using System.Linq;
using NUnit.Framework;
using RE_RE.Creatures;
using RE_RE.GameObjects;

namespace RE_RE.Tests
{
    [TestFixture]
    class MonsterTests : FormTest
    {
        private double DistanceToPlayer(Creature creature) => creature.Center.GetDistanceBetween(GameField.Player.Center);

        [Test]
        public void DMonster_WalksRoundAWallTowardThePlayer()
        {
            StartEmptyLevel();
            Put(GameField.Player, 2, 5);
            // A wall from the top row down to row 8 leaves one gap, at (7, 9).
            for (int y = 1; y <= 8; y++)
                Put(new Wall(), 7, y);
            var monster = Put(new DMonster(100, 15), 12, 5);
            var start = DistanceToPlayer(monster);

            Pump(50);
            CollectionAssert.Contains(monster.PointPathToPlayer, GameField.WayPoints[6, 8].Position);
            Pump(3000);
            Assert.Less(DistanceToPlayer(monster), start);
        }

        [Test]
        public void DMonster_InRangeShootsEnergyBalls()
        {
            StartEmptyLevel();
            Put(GameField.Player, 2, 5);
            Put(new DMonster(100, 15), 5, 5);

            Pump(50);
            Assert.AreEqual(1, GameField.GameObjects.OfType<EnergyBall>().Count());
            Pump(1800);
            Assert.AreEqual(95, GameField.Player.Health);
        }

        [Test]
        public void Rook_RushesAlongTheSharedRowAndHits()
        {
            StartEmptyLevel();
            Put(GameField.Player, 2, 5);
            var rook = Put(new RookMonster(120, 8), 8, 5);

            Pump(1200);
            Assert.AreEqual(GameField.Player.CollisionRectangle.Right, rook.CollisionRectangle.Left);
            Assert.AreEqual(92, GameField.Player.Health);
        }

        [Test]
        public void Slime_NextToThePlayerChargesThenReleasesItsAOE()
        {
            StartEmptyLevel();
            Put(GameField.Player, 2, 5);
            var slime = Put(new SlimeMonster(150, 20), 3, 5);
            var start = slime.Position;

            Pump(300);
            Assert.AreEqual(100, GameField.Player.Health);
            Pump(1000);
            Assert.AreEqual(80, GameField.Player.Health);
            Assert.AreEqual(start, slime.Position);
        }
    }
}
