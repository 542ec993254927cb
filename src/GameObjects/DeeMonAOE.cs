/*
 * Models a square damage area that starts half a tile wide at a given point and grows outward
 * around its middle until it overlaps the player or outlives its timer. Two WinForms timers only
 * count ticks. One measures the area's age, and the other paces growth, which Update reads to
 * decide when to widen. Reading IsDestroyed is what hits the player, so damage and sound happen as
 * a side effect of that check.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RE_RE.GameObjects
{
    class DeeMonAOE : IGameObject
    {
        private int deathTimerSecondsPassed = 0; //How long it has been alive
        private bool isDestroyed;
        public int AliveTimeSeconds { get; set; } = 6; //How long it will be alive
        public int Damage { get; set; } = 20;
        public Point Position { get; set; }
        public Image Image { get; set; }
        public Point Center => new Point(Position.X + CollisionRectangle.Width / 2, Position.Y + CollisionRectangle.Height / 2);
        public Rectangle CollisionRectangle { get ; set ; }
        public Rectangle DrawingRectangle { get ; set ; }
        public bool IsDestroyed
        {
            get
            {
                // Calls TouchedPlayer first, so every read of this property while overlapping the
                // player deals Damage and plays the sound again. The age counter advances every
                // 100 ms, so with AliveTimeSeconds at 6 the area ends on the seventh tick, about
                // 0.7 seconds in.
                bool destroyed = TouchedPlayer() || deathTimerSecondsPassed > AliveTimeSeconds;
                // Once it is over its timers stop, since a running timer keeps it alive.
                if (destroyed)
                {
                    deathTimer.Stop();
                    expandTimer.Stop();
                }
                return destroyed;
            }
            set => isDestroyed = value;
        }
        public bool Solid { get ; set ; } = false;

        private Timer deathTimer = new Timer();
        private Timer expandTimer = new Timer();
        private int expandTimePassed = 0;

        int width = GameField.TileSize / 2; int height = GameField.TileSize / 2;

        public DeeMonAOE(Point position)
        {
            this.Position = position;
            Image = Image.FromFile("Textures/Dee-MonAOE.png");
            //Death timer
            deathTimer.Interval = 100;
            deathTimer.Tick += (sender, args) =>
            {
                deathTimerSecondsPassed++;
            };
            deathTimer.Start();
            //Expand timer
            expandTimePassed = 2;
            // Because the counter was just set to 2, the first Update grows the area at once; this
            // timer is only started from Update.
            expandTimer.Interval = 10;
            expandTimer.Tick += (sender, args) =>
            {
                expandTimePassed++;
            };
        }

        public void Update()
        {
            RecalculateCollision();
            // Growth waits until the 10 ms timer has ticked twice since the last expansion. The
            // rectangles were rebuilt above, so they show the new size only on the next Update.
            if (expandTimePassed >= 2)
            {
                expandTimePassed = 0;
                Expand();
                expandTimer.Start();
            }
        }

        private void Expand()
        {
            // Moving the corner up-left by 5 while growing by 10 keeps the middle fixed: a 32-wide
            // area at (100,100) becomes 42 wide at (95,95), still centered at (116,116).
            Point newPos = new Point(Position.X - 5, Position.Y - 5);
            Position = newPos;
            width += 10;
            height += 10;
        }

        protected virtual void RecalculateCollision()
        {
            CollisionRectangle = new Rectangle(Position.X, Position.Y, width, height);
            DrawingRectangle = new Rectangle(Position.X, Position.Y, width, height);
        }

        private bool TouchedPlayer()
        {
            if (CollisionRectangle.IntersectsWith(GameField.Player.CollisionRectangle))
            {
                GameField.Player.TakeDamage(Damage);
                GameField.SoundPlayer.PlaySound("Explosion");
            }

            return CollisionRectangle.IntersectsWith(GameField.Player.CollisionRectangle);
        }
    }
}
