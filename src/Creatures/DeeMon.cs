/*
 * Boss that alternates between bursts of energy balls and a close-range phase, with the close
 * phase changing once its health falls to half. Update reads counters that four one-second timers
 * and one half-second timer increment. The ranged burst lasts while addAttackTimePassed stays
 * below AttackSpeed, and then both counters reset to begin the other phase. In the first stage
 * that phase charges an area attack near the player or walks toward them; in the second it sprays
 * energy balls toward random tiles every three seconds.
 */
using System.Windows.Forms;
using System.Drawing;
using RE_RE.GameObjects;

namespace RE_RE.Creatures
{
    class DeeMon : Creature
    {
        private int chargeTimePassed = 0;
        private Timer subAttackTimer = new Timer();
        private int subAttackTimePassed = 0;
        private Timer closeAttackTimer = new Timer();
        private int closeAttackTimePassed = 0;
        private Timer addAttackTimer = new Timer();
        private int addAttackTimePassed = 0;
        private Timer chargeTimer = new Timer();
        private bool charging = false;
        private int energyBallCounter = 2;
        private bool secondStage = false;


        public DeeMon() : base() //MegaBoss
        {
            MaxHealth = 700;
            Health = MaxHealth;
            Damage = 10;
            Solid = true;
            Speed = 1;
            AttackRange = 120;
            AttackSpeed = 8;
            // Starting at 10, above AttackSpeed, makes the first Update open with a ranged burst.
            attackTimePassed = 10;
            attackTimer.Interval = 1000;
            attackTimer.Tick += (sender, args) => attackTimePassed++;

            subAttackTimePassed = 1;
            subAttackTimer.Interval = 1000;
            subAttackTimer.Tick += (sender, args) => subAttackTimePassed++;

            addAttackTimePassed = 1;
            addAttackTimer.Interval = 1000;
            addAttackTimer.Tick += (sender, args) => addAttackTimePassed++;

            // Set but never read.
            closeAttackTimePassed = 2;
            closeAttackTimer.Interval = 1000;
            closeAttackTimer.Tick += (sender, args) => closeAttackTimePassed++;


            chargeTimePassed = 0;
            chargeTimer.Interval = 500;
            chargeTimer.Tick += (sender, args) => chargeTimePassed++;

            ScoreCost = 30;


            Animations.Idle = Image.FromFile(@"Textures/BOSS_Dee-Mon.png");
            Animations.MoveLeft = Image.FromFile(@"Textures/BOSS_Dee-Mon.png");
            Animations.MoveRight = Image.FromFile(@"Textures/BOSS_Dee-Mon.png");
            Animations.MoveUp = Image.FromFile(@"Textures/BOSS_Dee-Mon.png");
            Animations.MoveDown = Image.FromFile(@"Textures/BOSS_Dee-Mon.png");
            Animations.Special = Image.FromFile(@"Textures/BOSS_Dee-Mon.png");

            Image = Animations.Idle;
        }

        protected override void RecalculateCollision()
        {
            // The boss fills a square two tiles wide for both collision and drawing; Update
            // rebuilds it every call so it follows the position.
            CollisionRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize * 2, GameField.TileSize * 2);
            DrawingRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize * 2, GameField.TileSize * 2);

        }
        public override void Update()
        {
            // With MaxHealth 700 this is 350 + 175 = 525: at or below it the burst and the pause
            // each last about 6 seconds instead of 8; at 350 or less the second stage begins.
            if (Health <= MaxHealth / 2 + MaxHealth / 4) AttackSpeed = 6;
            if (Health <= MaxHealth / 2) secondStage = true;

            RecalculateCollision();

            // A charge in progress keeps the boss out of the ranged branch until the area attack
            // fires.
            if (attackTimePassed >= AttackSpeed && !charging)
            {
                if (addAttackTimePassed < AttackSpeed)
                {
                    EnergyBallAttack();

                    attackTimer.Start();
                    addAttackTimer.Start();
                }
                else
                {
                    // End of the burst: zeroing attackTimePassed starts the other phase, which
                    // lasts until attackTimer counts back up to AttackSpeed; returning here skips
                    // the waypoint update for this call.
                    attackTimePassed = 0;
                    addAttackTimePassed = 0;
                    addAttackTimer.Stop();
                    return;
                }
            }
            else
            {
                if (!secondStage)
                {
                    CloseRangeAttack();
                }
                else
                {
                    EnergyBallSuperAttack();
                }
            }


            FindNearestWaypoint();
        }

        private void EnergyBallAttack()
        {
            // subAttackTimePassed is shared with the second-stage attack, so each of them resets
            // the other's wait.
            if (subAttackTimePassed >= 1)
            {
                var playerCenter = GameField.Player.Center;

                subAttackTimePassed = 0;

                // energyBallCounter starts at 2, so the first volley and every second one after it
                // add an extra ball built from the boss position alone beside the aimed one.
                if (energyBallCounter >= 2)
                {
                    GameField.AddGameobject(new EnergyBall(Position));
                    energyBallCounter = 0;
                }
                GameField.AddGameobject(new EnergyBall(Position, playerCenter));
                energyBallCounter++;
                subAttackTimer.Start();
            }
        }
        private void EnergyBallSuperAttack()
        {
            // Clears any charge left over from the first stage, so the ranged burst is not held
            // back.
            charging = false;
            if (subAttackTimePassed >= 3)
            {
                subAttackTimePassed = 0;

                SpawnEnergyBallsAtRandomPositions();

                subAttackTimer.Start();
            }
        }

        private void SpawnEnergyBallsAtRandomPositions()
        {
            var rand = new System.Random();
            var tiles = GameField.Map;

            var xRangeMax = tiles.GetUpperBound(0);
            var yRangeMax = tiles.GetUpperBound(1);

            for (int x = tiles.GetLowerBound(0); x <= xRangeMax; x++)
            {
                for (int y = tiles.GetLowerBound(1); y <= yRangeMax; y++)
                {
                    var currentTile = tiles[x, y];
                    // Next(11) yields 0 to 10, so values 7 to 10 fire, about 4 chances in 11 per
                    // tile; the same value offsets the start point diagonally by 7 to 10 pixels.
                    int chance = rand.Next(11);
                    if (chance > 6)
                    {
                        var startPoint = new Point(Position.X + chance, Position.Y + chance);
                        GameField.AddGameobject(new EnergyBall(startPoint, currentTile.TilePosition));
                    }
                    
                }
            }
        }

        private void CloseRangeAttack()
        {

            // Staying in this branch while charging lets a started charge finish even after the
            // player leaves range.
            if (PointExtension.GetDistanceBetween(GameField.Player.Center, Center) <= AttackRange || GameField.Player.CollisionRectangle.IntersectsWith(CollisionRectangle) || charging)
            {
                //close range

                if (!charging)
                {
                    chargeTimer.Start();
                    charging = true;
                    GameField.SoundPlayer.PlaySound("SlimeCharging");
                }

                // One chargeTimer tick, 500 ms after the charge began, releases the area attack at
                // the boss centre.
                if (chargeTimePassed >= 1)
                {
                    chargeTimer.Stop();
                    chargeTimePassed = 0;

                    GameField.AddGameobject(new DeeMonAOE(Center));
                    charging = false;
                }
            }
            else if(!charging)
            {
                // Walks toward the player only when no charge is under way.
                MoveToPoint(GameField.Player.Center);
            }
        }


    }
}
