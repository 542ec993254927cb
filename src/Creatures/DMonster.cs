/*
 * Enemy that walks to the player along a grid route and shoots energy balls once within range.
 * Each Update refreshes its nearest waypoint and reruns a breadth-first search over
 * GameField.WayPoints whenever the player's waypoint changes or the queued moves run out. It then
 * either pops one unit move off the stack or fires. The search turns the chain of waypoints into a
 * stack of single-step directions. Two WinForms timers gate how often it moves and shoots by
 * counting ticks into fields that Update compares and resets.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using RE_RE.GameObjects;

namespace RE_RE.Creatures
{
    class DMonster : Creature
    {
        private Waypoint playerPoint;
        /// <summary>
        /// Unit moves still to make; BFS pushes them and each movement step in Update pops one.
        /// </summary>
        private Stack<Direction> pathToPlayer;
        private Timer moveTimer = new Timer();

        /// <summary>
        /// Positions of the waypoints on the last route found, in the order BFS reads them from the
        /// chain; Update clears it before each search.
        /// </summary>
        public List<Point> PointPathToPlayer = new List<Point>();

        private bool BFSLock = false;
        /// <summary>
        /// Counts 10 ms moveTimer ticks since the last step; a step needs at least 2.
        /// </summary>
        private int moveTimePassed = 0;



        public DMonster(int health, int damage) : base()
        {
            Health = health;
            MaxHealth = health;
            Damage = damage;
            Speed = 2;
            Animations.Idle = Image.FromFile(@"Textures/DML.png");
            Animations.MoveLeft = Image.FromFile(@"Textures/DML.png");
            Animations.MoveRight = Image.FromFile(@"Textures/DMonsterRight.png");
            Animations.MoveUp = Image.FromFile(@"Textures/DMonsterUp.png");
            Animations.MoveDown = Image.FromFile(@"Textures/DMonsterDown.png");
            Animations.Special = Image.FromFile(@"Textures/DML.png");
            Image = Animations.Idle;
            Solid = true;
            AttackSpeed = 20;
            AttackRange = 256;
            ScoreCost = 2;
            // Starting the counter at AttackSpeed lets the first shot go as soon as the player is
            // in range; after that 20 ticks of 100 ms, about two seconds, must pass between shots.
            attackTimePassed = AttackSpeed;
            attackTimer.Interval = 100;
            attackTimer.Tick += (sender, args) => attackTimePassed++;

            pathToPlayer = new Stack<Direction>();


            moveTimePassed = 2;
            moveTimer.Interval = 10;
            moveTimer.Tick += (sender, args) => moveTimePassed++;

        }


        public override void Update()
        {
            FindNearestWaypoint();


            // Searches again when the player stands at a different waypoint than the one the last
            // route ended at, or when no moves are left, which also covers a search that found no
            // route.
            if ((playerPoint != GameField.Player.NearestWaypoint && !BFSLock) || pathToPlayer.Count == 0)
            {
                BFSLock = true;
                pathToPlayer.Clear();
                PointPathToPlayer.Clear();
                System.Action action = BFS;
                // EndInvoke waits for BFS to finish, so the stack is complete before the movement
                // step below reads it.
                var task = action.BeginInvoke(null,null);
                action.EndInvoke(task);
                BFSLock = false;
            }


            // Distance is centre to centre in pixels, truncated; beyond 256 it walks, otherwise it
            // shoots and does not move.
            if (FindDistanceToPlayer() > AttackRange) //move to player
            {
                // At most one unit move per call, and only after two moveTimer ticks since the
                // last one.
                if (pathToPlayer.Count != 0 && moveTimePassed >= 2 )
                {
                    moveTimePassed = 0;
                    var direction = pathToPlayer.Pop();
                    ChangeAnimationByDirection(direction);
                    Move(direction);
                    moveTimer.Start();
                }
            }
            else //ATTACK
            {
                if (attackTimePassed >= AttackSpeed)
                {
                    attackTimePassed = 0;
                    Attack();
                    attackTimer.Start();
                }
            }
        }

        private void Attack()
        {
            GameField.SoundPlayer.PlaySound("ShootDMonster");
            // The ball is aimed at the player's Position at the moment of firing.
            GameField.AddGameobject(new EnergyBall(Position, GameField.Player.Position));
        }

        private void BFS()
        {
            int gridCellSize = GameField.TileSize;


            Waypoint startPoint = NearestWaypoint;

            HashSet<Waypoint> visited = new HashSet<Waypoint>();

            Queue<SinglyLinkedList<Waypoint>> queue = new Queue<SinglyLinkedList<Waypoint>>();

            queue.Enqueue(new SinglyLinkedList<Waypoint>(startPoint));

            // If the queue empties without reaching the player, the stack stays empty and Update
            // searches again on the next call.
            while (queue.Count != 0)
            {
                var currentPoint = queue.Dequeue();
                // Waypoints held by another object are impassable, except the player's own
                // waypoint, which is the goal and must stay reachable.
                if (currentPoint.Value.HasObject
                    && currentPoint.Value.Owner != this
                    && currentPoint.Value != GameField.Player.NearestWaypoint)
                {
                    continue;
                }


                // A waypoint can be queued several times through different neighbours; only its
                // first dequeue, which comes by a shortest route, is expanded.
                if (visited.Contains(currentPoint.Value))
                {
                    continue;
                }

                visited.Add(currentPoint.Value);

                if (currentPoint.Value == GameField.Player.NearestWaypoint)
                {
                    // Records which target this route serves, so Update can tell when to search
                    // again.
                    playerPoint = GameField.Player.NearestWaypoint;

                    PointPathToPlayer.Clear();

                    // Each queue entry links back to the entry it came from, so this chain holds
                    // the whole route.
                    var path = currentPoint.ToList();

                    Point currentPos = path[0].Position;
                    var time = gridCellSize / Speed;
                    PointPathToPlayer.Add(currentPos);

                    for (int i = 1; i < path.Count; i++)
                    {
                        var nextPos = path[i].Position;
                        var distance = PointExtension.GetDistanceBetween(currentPos, nextPos);
                        Point diffPosition = new Point(nextPos.X - currentPos.X, nextPos.Y - currentPos.Y);
                        // Pixel distance between the two waypoints divided by Speed gives the
                        // number of unit moves pushed. For example, 64 px at Speed 2 gives 32 steps.
                        time = (int)distance / Speed;

                        PointPathToPlayer.Add(nextPos);

                        currentPos = nextPos;

                        // Only hops of exactly one tile along one axis push moves, and because
                        // pushes go on a stack, the moves of the last hop pushed are the first to
                        // be popped.
                        if (diffPosition.X == GameField.TileSize)
                            for (int t = 0; t < time; t++) pathToPlayer.Push(Direction.Left);
                        if (diffPosition.X == -GameField.TileSize)
                            for (int t = 0; t < time; t++) pathToPlayer.Push(Direction.Right);
                        if (diffPosition.Y == GameField.TileSize)
                            for (int t = 0; t < time; t++) pathToPlayer.Push(Direction.Up);
                        if (diffPosition.Y == -GameField.TileSize)
                            for (int t = 0; t < time; t++) pathToPlayer.Push(Direction.Down);
                    }

                    return;

                }

                // The test i == 0 || j == 0 keeps the four side neighbours and the cell itself,
                // which the visited check then drops; the bounds check keeps indices inside the
                // WayPoints array.
                for (int j = -1; j <= 1; j++)
                {
                    for (int i = -1; i <= 1; i++)
                    {
                        var newPosX = currentPoint.Value.PositionInArray.Item1 + i;
                        var newPosY = currentPoint.Value.PositionInArray.Item2 + j;
                        if ((i == 0 || j == 0) && newPosX >= 0 && newPosX <= GameField.WayPoints.GetLength(0) - 1 && newPosY >= 0 && newPosY <= GameField.WayPoints.GetLength(1) - 1)
                        {
                            queue.Enqueue(new SinglyLinkedList<Waypoint>(GameField.WayPoints[newPosX, newPosY], currentPoint));
                        }
                    }
                }



            }
        }



        private int FindDistanceToPlayer()
        {
            var distance = PointExtension.GetDistanceBetween(GameField.Player.Center, Center);
            return (int)distance;
        }

        /// <summary>
        /// Returns true when any other game object's collision rectangle contains the pixel (x, y).
        /// </summary>
        private bool CheckCreature(int x, int y)
        {
            foreach (var obj in GameField.GameObjects)
            {
                if (obj == this) continue;
                if (obj.CollisionRectangle.Contains(x, y)) return true;
            }
            return false;
        }
    }
}
