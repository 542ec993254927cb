using System;
using System.Drawing;

namespace RE_RE
{
    /// <summary>
    /// Meeting of a segment with a rectangle; the rectangle's edges count as part of it.
    /// </summary>
    public static class RectangleExtension
    {
        public static bool IntersectsWithLine(this Rectangle rectangle, Point first, Point second)
            => FindFirstMeetingPoint(rectangle, first, second).HasValue;

        /// <summary>
        /// The point where the segment from first to second first meets the rectangle: first itself
        /// when it is inside, Point.Empty when they do not meet.
        /// </summary>
        public static Point GetLineIntersectionPoint(this Rectangle rectangle, Point first, Point second)
            => FindFirstMeetingPoint(rectangle, first, second).GetValueOrDefault();

        private static Point? FindFirstMeetingPoint(Rectangle rectangle, Point first, Point second)
        {
            if (IsWithin(rectangle, first))
                return first;
            // Equal points are a point, not a line.
            if (first == second)
                return null;

            var topLeft = new Point(rectangle.Left, rectangle.Top);
            var topRight = new Point(rectangle.Right, rectangle.Top);
            var bottomLeft = new Point(rectangle.Left, rectangle.Bottom);
            var bottomRight = new Point(rectangle.Right, rectangle.Bottom);
            var edges = new[]
            {
                new[] { topLeft, topRight }, new[] { bottomLeft, bottomRight },
                new[] { topLeft, bottomLeft }, new[] { topRight, bottomRight }
            };

            var segment = Rectangle.FromLTRB(
                Math.Min(first.X, second.X), Math.Min(first.Y, second.Y),
                Math.Max(first.X, second.X), Math.Max(first.Y, second.Y));
            Point? nearest = null;
            foreach (var edge in edges)
            {
                // Parallel lines give no point; a segment along an edge still meets the edge
                // across it at the corner.
                var point = Geometry.GetLinesIntersectionPoint(first, second, edge[0], edge[1], out bool areLinesIntersecting);
                if (!areLinesIntersecting || !IsWithin(rectangle, point) || !IsWithin(segment, point))
                    continue;
                if (nearest == null || first.GetDistanceBetween(point) < first.GetDistanceBetween(nearest.Value))
                    nearest = point;
            }
            return nearest;
        }

        private static bool IsWithin(Rectangle rectangle, Point point)
            => point.X >= rectangle.Left && point.X <= rectangle.Right
               && point.Y >= rectangle.Top && point.Y <= rectangle.Bottom;
    }
}
