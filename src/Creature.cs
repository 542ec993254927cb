/*
 * Moves a game object in pixel steps over the tile field. Each step is clamped at the field border
 * and shortened so the object stops against other solid objects in GameField.GameObjects. A
 * creature claims one free waypoint from GameField.WayPoints, marking it taken with itself as
 * owner, and releases it before claiming another or when its health reaches zero. Subclasses
 * supply behaviour through Update and Move and pick images from Animations through
 * ChangeAnimationByDirection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RE_RE
{
    /// <summary>
    /// Base monster class.
    /// </summary>
    class Creature : IGameObject
    {
        /// <summary>
        /// Starts at the enum's default value; the image only changes when a requested direction
        /// differs from the one stored here.
        /// </summary>
        protected Direction currentDirection;
        private Timer moveTimer = new Timer();
        private int moveTimePassed = 0;
        /// <summary>
        /// Fraction used by LerpToPoint, reset to 0 when a new interpolation begins and raised by
        /// interpolationSum on every call, so with 0.003 it takes about 333 calls to reach 1.
        /// </summary>
        protected double interpolationNorm = 0;
        protected double interpolationSum = 0.003;
        protected bool isLerping = false;
        public int ScoreCost;
        private Point position;
        public Image Image { get; set; }
        public Point Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
                RecalculateCollision();
            }
        }
        public Point Center
        {
            get
            {
                // Middle of the collision box measured from the top-left Position; with TileSize
                // 64 the box is 54 pixels square, so Center is Position plus (27, 27).
                return new Point(Position.X + CollisionRectangle.Width / 2, Position.Y + CollisionRectangle.Height / 2);
            }
        }
        public Waypoint NearestWaypoint { get; protected set; }
        public int AttackSpeed { get; set; }
        public int AttackRange { get; set; }
        public int Damage { get; set; }
        public int Health { get; set; }
        public int MaxHealth { get; set; }
        public int Speed { get; set; }
        public bool IsDestroyed { get; set; }
        public Rectangle CollisionRectangle { get; set; }
        public Rectangle DrawingRectangle { get; set; }
        public bool Solid { get; set; }

        protected AnimationSet Animations = new AnimationSet();
        protected Timer attackTimer = new Timer();
        protected int attackTimePassed = 0;

        public Creature()
        {
            Image = Image.FromFile("Textures/creature.png");
            RecalculateCollision();
            moveTimer.Interval = 100;
            moveTimer.Tick += (sender, args) =>
            {
                moveTimePassed++;
            };
        }

        protected virtual void RecalculateCollision()
        {
            // Both boxes share the corner and are 10 pixels narrower and shorter than a tile;
            // overrides can give other sizes.
            CollisionRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize - 10, GameField.TileSize - 10);
            DrawingRectangle = new Rectangle(Position.X, Position.Y, GameField.TileSize - 10, GameField.TileSize - 10);
        }

        /// <summary>
        /// Linear interpolated movement to the point
        /// </summary>
        /// <param name="point"></param>
        public void LerpToPoint(Point point)
        {
            // Only the first call of an interpolation resets the fraction; later calls keep adding
            // to it.
            if (!isLerping)
            {
                isLerping = true;
                interpolationNorm = 0;
            }

            Point res = new Point(Position.X, Position.Y);
            // Interpolation runs from the current Position, not from where the movement began, so
            // each call covers a growing share of the remaining gap, and the int cast drops any
            // fraction of a pixel.
            res.X = (int)MathExtension.Lerp(interpolationNorm, Position.X, point.X);
            res.Y = (int)MathExtension.Lerp(interpolationNorm, Position.Y, point.Y);
            interpolationNorm += interpolationSum;
            // Within 10 pixels the interpolation counts as finished, yet this call still applies
            // res; the next call starts over at fraction 0.
            if (res.GetDistanceBetween(point) < 10)
                isLerping = false;
            Position = res;
        }

        /// <summary>
        /// Change animation based on direction.
        /// </summary>
        /// <param name="direction"></param>
        protected void ChangeAnimationByDirection(Direction direction)
        {
            
            if (direction != currentDirection)
            {
                switch (direction)
                {
                    case Direction.Down:
                        Image = Animations.MoveDown;
                        currentDirection = Direction.Down;
                        break;
                    case Direction.Up:
                        Image = Animations.MoveUp;
                        currentDirection = Direction.Up;
                        break;
                    case Direction.Left:
                        Image = Animations.MoveLeft;
                        currentDirection = Direction.Left;
                        break;
                    case Direction.Right:
                        Image = Animations.MoveRight;
                        currentDirection = Direction.Right;
                        break;
                }
            }
        }

        /// <summary>
        /// WARNING!!! It's smooth, but deprecated (slow movement).
        /// Move every 100s to the point
        /// </summary>
        /// <param name="point"></param>
        public void MoveToPoint(Point point)
        {
            double distance = this.Center.GetDistanceBetween(point);

            // Setting the counter to 5 satisfies the time half of the condition below on this
            // call.
            moveTimePassed = 5;

            // Step length on each axis is Speed times √2, truncated: Speed 5 gives √50 ≈ 7.07, so
            // 7. It is applied to both X and Y, so every step is diagonal.
            int hypotenuse = (int)Math.Sqrt(2 * Speed * Speed);

            double steps = distance / hypotenuse;

            int hypotenuseMultiX = 1;
            int hypotenuseMultiY = 1;

            if (moveTimePassed >= 5 && (steps > 0 || point.GetDistanceBetween(this.Center) < hypotenuse))
            {                
                moveTimePassed = 0;
                // Each axis moves toward the point by sign only; an equal coordinate counts as
                // positive, so the creature still moves right or down on that axis.
                if (point.X < Position.X)
                    hypotenuseMultiX = -1;
                if (point.Y < Position.Y)
                    hypotenuseMultiY = -1;
                position.Offset(hypotenuseMultiX * hypotenuse, hypotenuseMultiY * hypotenuse);        
                this.Position = position;
                RecalculateCollision();
                moveTimer.Start();
                steps--;
            }

        }

        /// <summary>
        /// Get directions stack to the point
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public Stack<Direction> GetDirectionsToPoint(Point point)
        {
            // Yields moves only when the point is exactly one tile from Position along X or Y,
            // with X checked first; any other offset gives an empty stack.
            Stack<Direction> directions = new Stack<Direction>();
            double distance = this.Position.GetDistanceBetween(point);
            // Direction count is the rounded-up quotient: with TileSize 64 and Speed 5, steps is
            // 12.8 and the loop pushes 13 entries, all the same direction.
            double steps = distance / Speed;

            // Offset is Position minus point, so a positive X of one tile means the point lies to
            // the left.
            Point direct = new Point(this.Position.X - point.X, this.Position.Y - point.Y);

            if (direct.X == GameField.TileSize)
            {
                for (int i = 0; i < steps; i++)
                    directions.Push(Direction.Left);
            }
            else if (direct.X == -GameField.TileSize)
            {
                for (int i = 0; i < steps; i++)
                    directions.Push(Direction.Right);
            }
            else if (direct.Y == GameField.TileSize)
            {
                for (int i = 0; i < steps; i++)
                    directions.Push(Direction.Up);
            }
            else if (direct.Y == -GameField.TileSize)
            {
                for (int i = 0; i < steps; i++)
                    directions.Push(Direction.Down);
            }

            return directions;
        }

        public void TakeDamage(int damage)
        {
            // SOUND PLAYING HERE
            GameField.SoundPlayer.PlaySound("Hurt");
            Health -= damage;
            // At zero or below the creature gives up its waypoint so others can take it, and is
            // flagged destroyed; it is not removed from GameField.GameObjects here.
            if (Health <= 0)
            {
                this.ClearNearestWaypoint();
                IsDestroyed = true;
            }
        }

        /// <summary>
        /// Update behavior every game session.
        /// </summary>
        public virtual void Update()
        {

        }

        /// <summary>
        /// Make a step in some direction
        /// </summary>
        /// <param name="moveDirection"></param>
        public virtual void Move(Direction moveDirection)
        {
            var tmpPosition = Position;
            Point delta = new Point(0, 0);
            int tileSize = GameField.TileSize;
            int speed = Speed;
            switch (moveDirection)
            {
                case Direction.Up:
                    // Away from the top border the step is shortened by CheckCreature; otherwise
                    // it is clamped so Y lands on TileSize. For example, Y 70 with Speed 10 gives
                    // a step of 6, ending at Y 64.
                    if (tmpPosition.Y - Speed > tileSize)
                        speed = CheckCreature(Direction.Up, speed);
                    else
                        speed = -tileSize + tmpPosition.Y;
                    delta.Y = -speed;
                    break;
                case Direction.Down:
                    // Bottom limit with 11 rows is 9·64+10 = 586; a 54-pixel box there ends at
                    // 640, the top of the last row.
                    if (tmpPosition.Y + Speed <= (GameField.Map.GetLength(1) - 2) * tileSize + 10)
                        speed = CheckCreature(Direction.Down, speed);
                    else
                        speed = (GameField.Map.GetLength(1) - 2) * tileSize + 10 - tmpPosition.Y;
                    delta.Y = speed;
                    break;
                case Direction.Left:
                    if (tmpPosition.X - Speed > tileSize)
                        speed = CheckCreature(Direction.Left, speed);
                    else
                        speed = -tileSize + tmpPosition.X;
                    delta.X = -speed;
                    break;
                case Direction.Right:
                    // Rightward limit is the second-to-last column plus 10 pixels, as for Down.
                    if(tmpPosition.X + Speed < (GameField.Map.GetLength(0) - 2) * tileSize + 10)
                    speed = CheckCreature(Direction.Right, speed);
                    else
                        speed = (GameField.Map.GetLength(0) - 2) * tileSize + 10 - tmpPosition.X;
                    // With 18 columns the limit is 1034, so the box's right edge stops at 1088,
                    // where the last column begins.
                    delta.X = speed;
                    break;
            }

            tmpPosition.Offset(delta.X, delta.Y);
            Position = tmpPosition;
            RecalculateCollision();
        }

        /// <summary>
        /// Returns the step, never more than the one passed in, shortened to the gap before the
        /// nearest solid object in the given direction.
        /// </summary>
        private int CheckCreature(Direction direct, int speed)
        {
            int left = CollisionRectangle.Left;
            int top = CollisionRectangle.Top;
            int right = CollisionRectangle.Right;
            int bottom = CollisionRectangle.Bottom;
            // With several blockers the nearest one decides the returned distance.
            foreach (IGameObject gameObject in GameField.GameObjects)
            {
                if (gameObject != this && gameObject.Solid)
                {
                    Rectangle tmpCollision = gameObject.CollisionRectangle;
                    switch (direct)
                    {
                        case Direction.Up:
                            // Probes both corners of the leading edge one full Speed ahead; Right
                            // and Bottom are exclusive, hence the minus one. For example, with top
                            // 200, a blocker bottom of 195 and Speed 10, the probe at 190 hits and
                            // the step becomes 5.
                            if (tmpCollision.Contains(left, top - Speed) || tmpCollision.Contains(right - 1, top - Speed))
                                speed = Math.Min(speed, top - tmpCollision.Bottom);
                            break;
                        case Direction.Down:
                            if (tmpCollision.Contains(left, bottom + Speed) || tmpCollision.Contains(right - 1, bottom + Speed))
                                speed = Math.Min(speed, tmpCollision.Top - bottom);
                            break;
                        case Direction.Left:

                            if (tmpCollision.Contains(left - Speed, top) || tmpCollision.Contains(left - Speed, bottom - 1))
                                speed = Math.Min(speed, left - tmpCollision.Right);
                            break;
                        case Direction.Right:
                            if (tmpCollision.Contains(right + Speed, top) || tmpCollision.Contains(right + Speed, bottom - 1))
                                speed = Math.Min(speed, tmpCollision.Left - right);
                            break;
                    }
                }
            }

            return speed;
        }

        /// <summary>
        /// Clear nearest Waypoint. Required because of "Solid" mechanics. 
        /// </summary>
        protected void ClearNearestWaypoint()
        {
            // Requires NearestWaypoint to be set; the waypoint is freed but the property still
            // refers to it.
            NearestWaypoint.HasObject = false;
            NearestWaypoint.Owner = null;
        }

        /// <summary>
        /// Find nearest free waypoint.
        /// </summary>
        protected void FindNearestWaypoint()
        {
            // Freeing the old waypoint first lets it be chosen again if it is still the nearest.
            if (NearestWaypoint != null)
                ClearNearestWaypoint();
            Waypoint[,] WayPoints = GameField.WayPoints;
            
            // WayPoints[0, 0] is kept only when every waypoint is taken; the creature then shares
            // it.
            double minDistance = double.MaxValue;
            Waypoint nearestWaypoint = WayPoints[0, 0];            
            int maxX = WayPoints.GetUpperBound(0);
            int maxY = WayPoints.GetUpperBound(1);
            for (int i = WayPoints.GetLowerBound(0); i <= maxX; i++)
            {
                for (int j = WayPoints.GetLowerBound(1); j <= maxY; j++)
                {
                    Waypoint current = WayPoints[i, j];
                    if (current.HasObject)
                        continue;
                    double distance = Center.GetDistanceBetween(current.Position);
                    // Strict less-than keeps the first of equally distant waypoints in x-major
                    // scan order.
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        nearestWaypoint = current;
                    }
                }
            }

            this.NearestWaypoint = nearestWaypoint;
            this.NearestWaypoint.HasObject = true;
            this.NearestWaypoint.Owner = this;
        }
    }
}
