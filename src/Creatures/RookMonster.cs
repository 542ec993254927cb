/*
 * Enemy that lines up with the player on the waypoint grid and rushes along the shared index at
 * ten times its speed, striking for direct damage when close. Update records both nearest
 * waypoints, runs Move through a delegate call, then applies melee damage on a one-second
 * cooldown. Move compares grid indices to choose horizontal, vertical or no movement, and it
 * restores Speed before returning.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RE_RE.Creatures
{
    class RookMonster : Creature
    {
        private Waypoint PlayerPoint;
        public bool test = true;

        /// <summary>
        /// Static, so one timer serves every RookMonster; each constructor adds its own handler,
        /// and every instance's counter advances on the shared ticks.
        /// </summary>
        private static Timer MoveTimer = new Timer();
        private int moveTimePassed = 0;

        private bool PathFinderLock = false;

        public RookMonster(int health, int damage) : base()
        {
            Health = health;
            MaxHealth = health;
            Damage = damage;
            Animations.Idle = Image.FromFile(@"Textures/Rook.png");
            Animations.MoveLeft = Image.FromFile(@"Textures/Rook.png");
            Animations.MoveRight = Image.FromFile(@"Textures/Rook.png");
            Animations.MoveUp = Image.FromFile(@"Textures/Rook.png");
            Animations.MoveDown = Image.FromFile(@"Textures/Rook.png");
            Animations.Special = Image.FromFile(@"Textures/RookSpecial.png");
            Image = Animations.Idle;
            Speed = 1;
            Solid = true;

            moveTimePassed = 5;
            MoveTimer.Interval = 100;
            MoveTimer.Tick += (sender, args) => moveTimePassed++;

            ScoreCost = 1;


            AttackRange = GameField.TileSize;
            AttackSpeed = 10;
            // The counter starts full, so the first hit lands as soon as the player is within one
            // tile; after that ten 100 ms ticks must pass.
            attackTimePassed = AttackSpeed;
            attackTimer.Interval = 100;
            attackTimer.Tick += (sender, args) => attackTimePassed++;
        }


        public override void Update()
        {
            FindNearestWaypoint();
            // Move reads PlayerPoint, so it has to be set before the call below.
            PlayerPoint = GameField.Player.NearestWaypoint;

            if (!PathFinderLock)
            {
                PathFinderLock = true;
                // The override below ignores this direction argument.
                System.Action action = () => Move(Direction.Left);
                var task = action.BeginInvoke(null, null);
                action.EndInvoke(task);
                PathFinderLock = false;
            }

            //Attack
            if (FindDistanceToPlayer() <= AttackRange)
                if (attackTimePassed >= AttackSpeed)
                {
                    // A hit needs the centres within one tile and a full cooldown, and it damages
                    // the player directly rather than through a projectile.
                    attackTimePassed = 0;
                    GameField.SoundPlayer.PlaySound("HitRook");
                    GameField.Player.TakeDamage(Damage);

                    attackTimer.Start();
                }

        }

        /// <summary>
        /// Method for the monster to move towards the player along a row or a column
        /// </summary>
        /// <param name="moveDirection">Not used; the direction is taken from the player's position</param>
        public override void Move(Direction moveDirection)
        {
            var posInArrX = NearestWaypoint.PositionInArray.Item1;
            var posInArrY = NearestWaypoint.PositionInArray.Item2;
            var playerPosInArrX = PlayerPoint.PositionInArray.Item1;
            var playerPosInArrY = PlayerPoint.PositionInArray.Item2;


            var posX = Center.X;
            var posY = Center.Y;
            var playerPosX = GameField.Player.Center.X;
            var playerPosY = GameField.Player.Center.Y;


            // Speed is boosted only for this call and put back at the end, so the tenfold rush
            // never carries over.
            var tempSpeed = Speed;
            bool inlineX = false;
            bool inlineY = false;

            // The counter is never negative, so this condition always holds.
            if (moveTimePassed >= 0)
            {
                moveTimePassed = 0;

                // Equal Y indices put the rook in the player's row; if the X indices match as
                // well, Speed reaches 100 times its base but neither move below runs.
                if (posInArrY == playerPosInArrY)
                {
                    Speed *= 10;
                    Image = Animations.Special;
                    inlineY = true;
                }

                if (posInArrX == playerPosInArrX)
                {
                    Speed *= 10;
                    Image = Animations.Special;
                    inlineX = true;
                }

                // Horizontal moves happen only along the player's row; for example a rook at index
                // (2, 5) with the player at (7, 5) moves Right at Speed 10.
                if (posX < playerPosX && !inlineX && inlineY)
                {
                    base.Move(Direction.Right);
                    if (!inlineX && !inlineY) ChangeAnimationByDirection(Direction.Right);
                }
                if (posX > playerPosX && !inlineX && inlineY)
                {
                    base.Move(Direction.Left);
                    if (!inlineX && !inlineY) ChangeAnimationByDirection(Direction.Left);
                }

                // Vertical moves run whenever the Y indices differ: at Speed 10 down a shared
                // column, so (3, 5) toward (3, 9) goes Down, or at base Speed with a direction
                // animation when no index matches. Center.X is compared with the value saved
                // before the horizontal step.
                if (posY > playerPosY && Center.X == posX && !inlineY)
                {
                    base.Move(Direction.Up);
                    if (!inlineX && !inlineY) ChangeAnimationByDirection(Direction.Up);
                }

                if (posY < playerPosY && Center.X == posX && !inlineY)
                {
                    base.Move(Direction.Down);
                    if (!inlineX && !inlineY) ChangeAnimationByDirection(Direction.Down);
                }
                MoveTimer.Start();

            }

            Speed = tempSpeed;
        }

        private int FindDistanceToPlayer()
        {
            var distance = PointExtension.GetDistanceBetween(GameField.Player.Center, Center);
            return (int)distance;
        }


    }
}
