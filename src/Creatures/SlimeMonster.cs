/*
 * Enemy that follows a grid route to the player and, once close, charges for half a second before
 * releasing an area attack around itself. Each Update refreshes its nearest waypoint and rebuilds
 * the queued route by breadth-first search when the player changes waypoint or the route runs out.
 * It then either pops one unit move or advances the charge. While charging it neither searches nor
 * moves, and after the attack a negative move counter holds it still for a while. Timers count
 * ticks into fields that Update compares and resets.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using RE_RE.GameObjects;

namespace RE_RE.Creatures
{
    class SlimeMonster : Creature
    {
        private Waypoint playerPoint;
        /// <summary>
        /// Single-step moves in pop order; BFS pushes them and the movement branch pops one per
        /// step.
        /// </summary>
        private Stack<Direction> pathToPlayer;
        private Timer moveTimer = new Timer();
        public bool test = true;
        private int chargeTimePassed = 0;
        private Timer chargeTimer = new Timer();
        /// <summary>
        /// True from the start of a charge until the attack fires; while set, searching and moving
        /// stop.
        /// </summary>
        private bool charging = false;


        private bool BFSLock = false;
        private int moveTimePassed = 0;




        public SlimeMonster(int health, int damage) : base()
        {
            Health = health;
            MaxHealth = health;
            Damage = damage;
            Animations.Idle = Image.FromFile(@"Textures/Slime.png");
            Animations.MoveLeft = Image.FromFile(@"Textures/Slime.png");
            Animations.MoveRight = Image.FromFile(@"Textures/Slime.png");
            Animations.MoveUp = Image.FromFile(@"Textures/Slime.png");
            Animations.MoveDown = Image.FromFile(@"Textures/Slime.png");
            Animations.Special = Image.FromFile(@"Textures/Slime.png");
            Image = Animations.Idle;
            Speed = 5;
            Solid = true;
            AttackSpeed = 1;
            AttackRange = 80;
            ScoreCost = 3;
            // Full cooldown at the start, so the first charge can begin as soon as the player is
            // within 80 px; after that one 1 s tick must pass.
            attackTimePassed = AttackSpeed;
            attackTimer.Interval = 1000;
            attackTimer.Tick += (sender, args) => attackTimePassed++;

            pathToPlayer = new Stack<Direction>();


            moveTimePassed = 2;
            moveTimer.Interval = 10;
            moveTimer.Tick += (sender, args) => moveTimePassed++;

            chargeTimePassed = 0;
            chargeTimer.Interval = 500;
            chargeTimer.Tick += (sender, args) => chargeTimePassed++;

        }


        public override void Update()
        {
            FindNearestWaypoint();


            // No search while charging, so the route is not rebuilt under a slime standing still
            // to attack.
            if (((playerPoint != GameField.Player.NearestWaypoint && !BFSLock) || pathToPlayer.Count == 0) && !charging)
            {
                BFSLock = true;
                pathToPlayer.Clear();
                System.Action action = BFS;
                var task = action.BeginInvoke(null, null);
                // EndInvoke waits for the search to finish before Update goes on.
                action.EndInvoke(task);
                BFSLock = false;
            }


            // Beyond 80 px and not charging it walks, at most one unit move per call and only
            // after moveTimer has ticked twice.
            if (FindDistanceToPlayer() > AttackRange && !charging) //move to player
            {
                if (pathToPlayer.Count != 0 && moveTimePassed >= 2)
                {
                    moveTimePassed = 0;
                    var direction = pathToPlayer.Pop();
                    ChangeAnimationByDirection(direction);
                    Move(direction);
                    moveTimer.Start();
                }
            }
            else if (FindDistanceToPlayer() <= AttackRange || charging) //ATTACK
            {
                // A charge starts only when the cooldown is ready; once started, the flag keeps
                // Update in this branch even if the player moves off.
                if (attackTimePassed >= AttackSpeed)
                {
                    if (!charging)
                    {
                        chargeTimer.Start();
                        charging = true;
                        GameField.SoundPlayer.PlaySound("SlimeCharging");

                    }
                    
                    // After one 500 ms chargeTimer tick the attack fires, and the charge timer is
                    // stopped and zeroed for the next charge.
                    if (chargeTimePassed >= 1)
                    {
                        chargeTimer.Stop();
                        chargeTimePassed = 0;

                        attackTimePassed = 0;

                        // The movement check needs moveTimePassed >= 2, so from -50 it takes 52
                        // ticks of the 10 ms moveTimer, about half a second, before the slime
                        // steps again.
                        moveTimePassed = -50;

                        Attack();
                        charging = false;
                        attackTimer.Start();
                    }

                }
            }
        }

        private void Attack()
        {
            // The area attack is placed at the slime's own centre, so it reaches whatever stands
            // around it.
            GameField.AddGameobject(new SlimeAttackAOE(Center));
        }

        private void BFS()
        {
            int gridCellSize = GameField.TileSize;


            Waypoint startPoint = NearestWaypoint;

            HashSet<Waypoint> visited = new HashSet<Waypoint>();

            Queue<SinglyLinkedList<Waypoint>> queue = new Queue<SinglyLinkedList<Waypoint>>();

            queue.Enqueue(new SinglyLinkedList<Waypoint>(startPoint));

            // An empty queue means there is no route; the stack stays empty and the next Update
            // searches again.
            while (queue.Count != 0)
            {
                var currentPoint = queue.Dequeue();

                // Cells held by another object block the search, except the player's waypoint,
                // which is the target.
                if (currentPoint.Value.HasObject
                    && currentPoint.Value.Owner != this
                    && currentPoint.Value != GameField.Player.NearestWaypoint)
                {
                    continue;
                }


                // A waypoint's first dequeue comes by a shortest route; later copies queued from
                // other neighbours are dropped.
                if (visited.Contains(currentPoint.Value))
                {
                    continue;
                }

                visited.Add(currentPoint.Value);

                if (currentPoint.Value == GameField.Player.NearestWaypoint)
                {
                    // Stored so Update can tell when the player has moved to another waypoint.
                    playerPoint = GameField.Player.NearestWaypoint;



                    // The dequeued entry links back through each predecessor to the start, so its
                    // list is the full route.
                    var path = currentPoint.ToList();


                    Point currentPos = path[0].Position;
                    var time = gridCellSize / Speed;
                    for (int i = 1; i < path.Count; i++)
                    {
                        var nextPos = path[i].Position;
                        var distance = PointExtension.GetDistanceBetween(currentPos, nextPos);
                        Point diffPosition = new Point(nextPos.X - currentPos.X, nextPos.Y - currentPos.Y);
                        // Step count comes from the truncated pixel distance from the previous
                        // waypoint to this one, divided by Speed.
                        time = ((int)distance / Speed);

                        currentPos = nextPos;
                        // Only a hop of exactly one tile on one axis pushes moves; a 64 px hop at
                        // Speed 5 pushes 12 of them, since 64 / 5 truncates.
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
                // which is dropped as visited, and skips diagonals; indices outside WayPoints are
                // not queued.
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



        /// <summary>
        /// Pixel distance between the centres, cut to an int before it is compared with
        /// AttackRange.
        /// </summary>
        private int FindDistanceToPlayer()
        {
            var distance = PointExtension.GetDistanceBetween(GameField.Player.Center, Center);
            return (int)distance;
        }

        /// <summary>
        /// True when any other game object's collision rectangle contains the point (x, y).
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
