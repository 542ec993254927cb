/*
 * Point helpers. One computes Euclidean distance; the other yields the four orthogonal neighbours
 * and the point itself, in the order (x, y-1), (x-1, y), (x, y), (x+1, y), (x, y+1).
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace RE_RE
{
    public static class PointExtension
    {
        /// <summary>
        /// Squares are computed in int; from (0,0) to (3,4) gives 5.
        /// </summary>
        public static double GetDistanceBetween(this Point pointOne, Point pointTwo) 
            => Math.Sqrt(
                (pointTwo.X - pointOne.X) * (pointTwo.X - pointOne.X) +
                (pointTwo.Y - pointOne.Y) * (pointTwo.Y - pointOne.Y)
                );

        public static IEnumerable<Point> MakeNeighbouringPoints(this Point point)
        {
            for(int dy = -1; dy <= 1; dy++)
            {
                for(int dx = -1; dx <= 1; dx++)
                {
                    if (dx == 0 || dy == 0)
                        yield return new Point { X = point.X + dx, Y = point.Y + dy };
                }
            }
        }
    }
}
