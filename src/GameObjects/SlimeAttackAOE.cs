/*
 * Grows a square damage area outward from a point. It starts at a sixth of a tile and widens by 8
 * per step, shifting its corner up-left by 4 so it stays centered. The age timer ticks every 100
 * ms and ends the area after more than AliveTimeSeconds ticks. The growth timer allows one step
 * per two 10 ms ticks, and reading IsDestroyed is what damages the player.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RE_RE.GameObjects
{
    class SlimeAttackAOE : IGameObject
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
                // Each read runs TouchedPlayer, so while the area overlaps the player every check
                // deals Damage and plays the sound again.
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

        int width = GameField.TileSize / 6; int height = GameField.TileSize / 6;

        public SlimeAttackAOE(Point position)
        {
            this.Position = position;
            Image = Image.FromFile("Textures/SlimeAOE.png");
            //Death timer
            deathTimer.Interval = 100;
            deathTimer.Tick += (sender, args) =>
            {
                deathTimerSecondsPassed++;
            };
            deathTimer.Start();
            //Expand timer
            expandTimePassed = 2;
            expandTimer.Interval = 10;
            expandTimer.Tick += (sender, args) =>
            {
                expandTimePassed++;
            };
        }

        public void Update()
        {
            RecalculateCollision();
            // The counter starts at 2, so the first Update expands at once. The rectangles rebuilt
            // above show each new size only on the following Update.
            if (expandTimePassed >= 2)
            {
                expandTimePassed = 0;
                Expand();
                expandTimer.Start();
            }
        }

        private void Expand()
        {
            // A 20-wide area at (50,50) becomes 28 wide at (46,46), keeping its middle at (60,60).
            Point newPos = new Point(Position.X - 4, Position.Y - 4);
            Position = newPos;
            width += 8;
            height += 8;
        }

        protected virtual void RecalculateCollision()
        {
            CollisionRectangle = new Rectangle(Position.X, Position.Y, width, height);
            DrawingRectangle = new Rectangle(Position.X, Position.Y, width, height);
        }

        private bool TouchedPlayer()
        {
            // Overlap is tested on the whole rectangles, so an area that has grown past the
            // player's box on every side still counts.
            if (CollisionRectangle.IntersectsWith(GameField.Player.CollisionRectangle))
            {
                GameField.Player.TakeDamage(Damage);
                GameField.SoundPlayer.PlaySound("Explosion");
            }

            return CollisionRectangle.IntersectsWith(GameField.Player.CollisionRectangle);
        }
    }
}
