/*
 * A node of GameField.WayPoints holding its Position and array indices. MapCreator sets HasObject
 * and Owner when it places walls, doors and items.
 */
using RE_RE.GameObjects;
using System;
using System.Drawing;

namespace RE_RE
{ 
    public class Waypoint
    {
        public Point Position { get; set; }
        public Tuple<int, int> PositionInArray { get; set; }
        public bool HasObject { get; set; }
        public IGameObject Owner { get; set; }

        public Waypoint(Point position, int arrayI, int arrayJ)
        {
            this.Position = position;
            this.PositionInArray = Tuple.Create(arrayI, arrayJ);
        }
    }
}
