/*
 * Models a small projectile, a quarter tile wide, that either chases the player's current center
 * or flies toward a fixed point, dealing Damage when it gets near. Update picks the target and
 * calls MoveToPoint, which steps the ball diagonally and writes back through Position so the
 * collision and drawing rectangles follow. Reading IsDestroyed performs the hit check, so damage
 * happens inside that getter. The timers only count ticks for age and movement pacing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RE_RE.GameObjects
{
    class EnergyBall : IGameObject
    {
        public int MoveSpeed { get; set; } = 3;
        private Timer moveTimer = new Timer();
        private int moveTimePassed = 0;
        private int deathTimerSecondsPassed = 0; //How long it has been alive
        public int AliveTimeSeconds { get; set; } = 1; //How long it will be alive
        public int Damage { get; set; } = 5;
        private Timer deathTimer = new Timer();
        private Point pointToMoveTo; //Last known position of player center, follow it until player is within range
        private bool shouldFollowPlayer;
        private Point position;
        private bool isDestroyed;

        public bool Solid { get; set; }

        /// <summary>
        /// Setting Position rebuilds both rectangles, so code that moves the ball should assign the
        /// property, not just the field.
        /// </summary>
        public Point Position
        {
            get { return position; }
            set
            {
                position = value;
                RecalculateCollision();
            }
        }

        public Image Image { get; set; }

        public Point Center
        {
            get
            {
                // TileSize / 8 is half of the TileSize / 4 box built in RecalculateCollision.
                return new Point(Position.X + GameField.TileSize / 8, Position.Y + GameField.TileSize / 8);
            }
        }

        public Rectangle CollisionRectangle { get; set; }
        public Rectangle DrawingRectangle { get; set; }

        public bool IsDestroyed
        {
            get
            {
                // Each read runs TouchedPlayer first. The age counter advances once a second and
                // must exceed AliveTimeSeconds, so with the default of 1 the ball ends on the
                // second tick, about two seconds after creation, unless it reaches the player
                // first.
                bool destroyed = TouchedPlayer() || deathTimerSecondsPassed > AliveTimeSeconds;
                // Once it is over its timers stop, since a running timer keeps it alive.
                if (destroyed)
                {
                    deathTimer.Stop();
                    moveTimer.Stop();
                }
                return destroyed;
            }
            set => isDestroyed = value;
        }

        public EnergyBall(Point position)
        {
            shouldFollowPlayer = true;
            RecalculateCollision();
            Position = position; //Recalculated Collision later
            // The chasing form moves slower than the default MoveSpeed of 3 that the fixed-target
            // constructor keeps.
            MoveSpeed = 2;
            Image = Image.FromFile("Textures/Energy_ball_Follow.png");
            //Death timer
            deathTimer.Interval = 1000;
            deathTimer.Tick += (sender, args) =>
            {
                deathTimerSecondsPassed++;
            };
            deathTimer.Start();
            //Move timer
            moveTimePassed = 2;
            moveTimer.Interval = 10;
            moveTimer.Tick += (sender, args) =>
            {
                moveTimePassed++;
            };
        }

        public EnergyBall(Point position, Point attackPosition)
        {
            shouldFollowPlayer = false;
            RecalculateCollision();
            Position = position; //Recalculated Collision later
            pointToMoveTo = attackPosition;
            Image = Image.FromFile("Textures/Energy_ball.png");
            //Death timer
            deathTimer.Interval = 1000;
            deathTimer.Tick += (sender, args) =>
            {
                deathTimerSecondsPassed++;
            };
            deathTimer.Start();
            //Move timer
            moveTimePassed = 2;
            moveTimer.Interval = 10;
            moveTimer.Tick += (sender, args) =>
            {
                moveTimePassed++;
            };
        }

        private bool TouchedPlayer()
        {
            // Distance is measured from the ball's top-left Position to the player's Center, with
            // a radius of 40.
            if (PointExtension.GetDistanceBetween(Position, GameField.Player.Center) < 40)
            {
                GameField.Player.TakeDamage(Damage);
                GameField.SoundPlayer.PlaySound("Explosion");
            }

            return PointExtension.GetDistanceBetween(Position, GameField.Player.Center) < 40;
        }

        public void Update()
        {
            RecalculateCollision();
            // Only the chasing form refreshes its target; the other keeps the point given to its
            // constructor.
            if (shouldFollowPlayer) pointToMoveTo = GameField.Player.Center;
            MoveToPoint(pointToMoveTo);
        }

        /// <summary>
        /// Lets a solid object to move to given point
        /// </summary>
        /// <param name="point">
        /// point to go to
        /// </param>
        private void MoveToPoint(Point point)
        {
            double distanceToPoint = PointExtension.GetDistanceBetween(Center, point);
            //Move timer
            moveTimePassed = 2;
            moveTimer.Interval = 10;
            // Step length per axis: MoveSpeed 2 gives (int)Math.Sqrt(8) = 2, and the default 3
            // gives (int)Math.Sqrt(18) = 4.
            int dmove = (int)System.Math.Sqrt(2 * MoveSpeed * MoveSpeed);
            //dt value is in time this object must travel...
            double steps = distanceToPoint / dmove;
            // Direction compares the target with the top-left Position, not Center, and an equal
            // coordinate counts as positive. As a result, each step moves on both axes.
            int dx = 1, dy = 1;
            if (moveTimePassed >= 2 && (steps > 0 || PointExtension.GetDistanceBetween(Center, point) < dmove))
            {
                moveTimePassed = 0;
                //Moving with a constant speed
                if (point.X < Position.X) dx = -1;
                if (point.Y < Position.Y) dy = -1;
                // Offset changes the backing field in place; the assignment below re-runs the
                // setter to rebuild the rectangles.
                position.Offset(dx * dmove, dy * dmove);
                //Recalculate collision
                Position = position;

                moveTimer.Start();
                steps--;
            }
        }

        private void RecalculateCollision()
        {
            CollisionRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize / 4, GameField.TileSize / 4);
            DrawingRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize / 4, GameField.TileSize / 4);
        }
    }
}
