/*
 * Tests of monsters on an emptied level: finding a path round walls, coming into attack range,
 * shooting, the rook's rush, the slime's charged area attack, direction steps, and timers that
 * stop once attacks end. Monsters act only while the form's loop runs. Most tests therefore place
 * objects with Put, Pump for a set time, then check positions, health and the objects in
 * GameField.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using RE_RE.Creatures;
using RE_RE.GameObjects;

namespace RE_RE.Tests
{
    [TestFixture]
    class MonsterTests : FormTest
    {
        /// <summary>
        /// Measured between centres, as a double.
        /// </summary>
        private double DistanceToPlayer(Creature creature) => creature.Center.GetDistanceBetween(GameField.Player.Center);

        [Test]
        public void DMonster_WalksRoundAWallTowardThePlayer()
        {
            StartEmptyLevel();
            // The player is at column 2 and the monster at column 12, on the same row, with the
            // wall at column 7 between them.
            Put(GameField.Player, 2, 5);
            // A wall from the top row down to row 8 leaves one gap, at (7, 9).
            for (int y = 1; y <= 8; y++)
                Put(new Wall(), 7, y);
            var monster = Put(new DMonster(100, 15), 12, 5);
            var start = DistanceToPlayer(monster);

            Pump(50);
            // WayPoints are indexed one less than the map (as in Put), so WayPoints[6, 8] is tile
            // (7, 9), the gap.
            CollectionAssert.Contains(monster.PointPathToPlayer, GameField.WayPoints[6, 8].Position);
            Pump(3000);
            // After three seconds of following the path, the monster must be closer than where it
            // started.
            Assert.Less(DistanceToPlayer(monster), start);
        }

        /// <summary>
        /// Walls on rows 5 and 6 from column 8 rightward stand between the monster and the player,
        /// so the path first steps one tile left, then turns up past the walls' corner.
        /// </summary>
        [TestCase(typeof(DMonster))]
        [TestCase(typeof(SlimeMonster))]
        public void PathFollower_TurnsAtAWallCorner_AndComesIntoRange(Type type)
        {
            StartEmptyLevel();
            Put(GameField.Player, 8, 1);
            for (int x = 8; x <= 16; x++)
            {
                Put(new Wall(), x, 5);
                Put(new Wall(), x, 6);
            }
            // Both types are built with the same two constructor arguments.
            var monster = Put((Creature)Activator.CreateInstance(type, 100, 15), 8, 7);

            // Monsters take the distance in whole pixels.
            for (int i = 0; i < 100 && (int)DistanceToPlayer(monster) > monster.AttackRange; i++)
                Pump(100);
            Assert.LessOrEqual((int)DistanceToPlayer(monster), monster.AttackRange);
        }

        [Test]
        public void DirectionsToAPointOneTileAway_CoverOneTile()
        {
            StartEmptyLevel();
            // One tile left at Speed 5 is 64 / 5 = 12.8, so 13 steps.
            var player = Put(GameField.Player, 5, 5);
            var directions = player.GetDirectionsToPoint(GameField.Map[4, 5].TilePosition);
            Assert.AreEqual(Enumerable.Repeat(Direction.Left, 13), directions);
        }

        [Test]
        public void FinishedAttacksAndMessages_StopTheirTimers()
        {
            StartEmptyLevel();
            var center = Put(GameField.Player, 5, 5).Center;
            // The first ball is given a single point; the second, a start and a target.
            var attacks = new IGameObject[]
            {
                new EnergyBall(center), new EnergyBall(GameField.Player.Position, center),
                new DeeMonAOE(center), new SlimeAttackAOE(center)
            };
            foreach (var attack in attacks)
            {
                // A single Update is enough to end each of these attacks here.
                attack.Update();
                Assert.True(attack.IsDestroyed);
            }
            var message = new Message("Damage up!", 1, center);
            // The message is given up to three seconds to expire.
            for (int i = 0; i < 30 && !message.IsTimePassed(); i++)
                Pump(100);

            // Reflection finds each private instance field of type System.Windows.Forms.Timer. The
            // failure message names the type and the field.
            foreach (var finished in attacks.Append<object>(message))
                foreach (var field in finished.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(field => field.FieldType == typeof(Timer)))
                    Assert.False(((Timer)field.GetValue(finished)).Enabled, finished.GetType().Name + "." + field.Name);
        }

        [Test]
        public void DMonster_InRangeShootsEnergyBalls()
        {
            StartEmptyLevel();
            Put(GameField.Player, 2, 5);
            // The monster is three tiles from the player, within shooting range.
            Put(new DMonster(100, 15), 5, 5);

            Pump(50);
            // Within 50 ms, a single ball is in flight.
            Assert.AreEqual(1, GameField.GameObjects.OfType<EnergyBall>().Count());
            Pump(1800);
            // The player's health is expected to drop from 100 to 95.
            Assert.AreEqual(95, GameField.Player.Health);
        }

        [Test]
        public void Rook_RushesAlongTheSharedRowAndHits()
        {
            StartEmptyLevel();
            Put(GameField.Player, 2, 5);
            // The rook starts six tiles to the right, on the player's row.
            var rook = Put(new RookMonster(120, 8), 8, 5);

            Pump(1200);
            Assert.AreEqual(GameField.Player.CollisionRectangle.Right, rook.CollisionRectangle.Left);
            // The player loses 8, the rook's second constructor argument.
            Assert.AreEqual(92, GameField.Player.Health);
        }

        [Test]
        public void Slime_NextToThePlayerChargesThenReleasesItsAOE()
        {
            StartEmptyLevel();
            Put(GameField.Player, 2, 5);
            // The slime is on the tile next to the player.
            var slime = Put(new SlimeMonster(150, 20), 3, 5);
            var start = slime.Position;

            Pump(300);
            // After 300 ms the slime is still charging and the player is unhurt.
            Assert.AreEqual(100, GameField.Player.Health);
            Pump(1000);
            // Released later, the attack takes 20, from 100 to 80.
            Assert.AreEqual(80, GameField.Player.Health);
            // The slime never moves while charging.
            Assert.AreEqual(start, slime.Position);
        }
    }
}
