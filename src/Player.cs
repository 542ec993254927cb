/*
 * The player creature. The constructor sets stats, loads direction images and prepares an attack
 * cooldown timer. Update moves by the key GameFieldForm reports, then refreshes the nearest
 * waypoint. Attack damages every other creature whose collision box the line from the player's
 * center to the mouse crosses within AttackRange. The cooldown counts 100 ms ticks in
 * attackTimePassed against AttackSpeed.
 */
using RE_RE.GameObjects;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RE_RE
{
    internal class Player : Creature
    {

        /// <summary>
        /// Static, so all players share it, and constructing any Player resets it to 50.
        /// </summary>
        public static int Money { get; set; }

        public Player(int health, int damage)
        {
            Money = 50;
            this.Health = health;
            this.MaxHealth = health;
            this.Damage = damage;
            this.Speed = 5;
            this.Solid = true;

            Animations.Idle = Image.FromFile("Textures/Player.png");
            Animations.MoveLeft = Image.FromFile("Textures/PlayerLeft.png");
            Animations.MoveRight = Image.FromFile("Textures/Player.png");
            Animations.MoveUp = Image.FromFile("Textures/PlayerUp.png");
            Animations.MoveDown = Image.FromFile("Textures/PlayerDown.png");
            Animations.Special = Image.FromFile("Textures/Player.png");

            this.Image = Animations.Idle;

            this.AttackSpeed = 1;
            this.AttackRange = 70;
            // GameField.WayPoints must already be built when a Player is created.
            this.NearestWaypoint = GameField.WayPoints[0, 0];
            // Starting at AttackSpeed lets the very first attack fire immediately.
            attackTimePassed = AttackSpeed;

            // Only Attack starts this timer. Once started, it keeps raising attackTimePassed every
            // 100 ms, so with AttackSpeed 1 the next attack is ready after one tick.
            attackTimer.Interval = 100;
            attackTimer.Tick += delegate(object sender, EventArgs args)
            {
                attackTimePassed++;
            };

        }

        public void Attack()
        {
            // The cooldown is reset before hit-testing, so an attack that misses still spends it.
            if (attackTimePassed >= AttackSpeed)
            {
                attackTimePassed = 0;
                GameField.SoundPlayer.PlaySound("Hit");
                Point mousePos = GameFieldForm.MousePosition;
                foreach (var gameObject in GameField.GameObjects)
                {
                    // Skips the player itself and any object that is not a Creature.
                    if (gameObject == GameField.Player || !(gameObject is Creature))
                        continue;
                    var creature = (Creature)gameObject;
                    if (creature.CollisionRectangle.IntersectsWithLine(this.Center, mousePos))
                    {
                        // Range is checked against the point GetLineIntersectionPoint returns on
                        // the box, not against the creature's center.
                        Point intersection = creature.CollisionRectangle.GetLineIntersectionPoint(this.Center, mousePos);
                        double distance = this.Center.GetDistanceBetween(intersection);
                        if (distance > this.AttackRange)
                            continue;
                        // Damage is read from GameField.Player rather than from this instance.
                        creature.TakeDamage(GameField.Player.Damage);
                    }
                }
                attackTimer.Start();
            }
        }

        public override void Update()
        {
            HandleKeys();
            FindNearestWaypoint();
        }

        protected override void RecalculateCollision()
        {
            // The collision box is shifted 5 px right and shrunk by 20 px in width and 10 px in
            // height. With a tile size of 64, that gives a 44 by 54 collision box and a 54 by 54
            // drawing box.
            CollisionRectangle = new Rectangle(this.Position.X + 5, this.Position.Y, GameField.TileSize - 20, GameField.TileSize - 10);
            DrawingRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize - 10, GameField.TileSize - 10);
        }

        private void HandleKeys()
        {
            // KeyPressed holds a single key, so each update handles one direction. Escape only
            // sets the pause flag.
            switch (GameFieldForm.KeyPressed)
            {
                case Keys.W:
                    Move(Direction.Up);
                    ChangeAnimationByDirection(Direction.Up);
                    break;
                case Keys.S:
                    Move(Direction.Down);
                    ChangeAnimationByDirection(Direction.Down);
                    break;
                case Keys.A:
                    Move(Direction.Left);
                    ChangeAnimationByDirection(Direction.Left);
                    break;
                case Keys.D:
                    Move(Direction.Right);
                    ChangeAnimationByDirection(Direction.Right);
                    break;
                case Keys.Escape:
                    GameFieldForm.Pause = true;
                    break;
            }
        }
    }
}
