/*
 * Line helpers in the general form A*x + B*y + C = 0: one builds a Line from two points, and two
 * overloads intersect two such lines by Cramer's rule, one from points and one from raw
 * coefficients.
 */
using System;
using System.Drawing;

namespace RE_RE {
    public static class Geometry {
        /// <summary>
        /// Intersects the infinite lines through each pair, so the point can lie outside both
        /// segments. Parallel or coincident lines give a zero denominator, and the method then
        /// returns Point.Empty with the flag false. Example: y = x from (0,0),(2,2) and x + y = 2
        /// from (0,2),(2,0) give a denominator of -8 and the point (1,1).
        /// </summary>
        public static Point GetLinesIntersectionPoint(Point firstLinePoint1, Point firstLinePoint2,
            Point secondLinePoint1, Point secondLinePoint2,
            out bool areLinesIntersecting) {
            var firstLine = MakeLineByTwoPoints(firstLinePoint1, firstLinePoint2);
            var secondLine = MakeLineByTwoPoints(secondLinePoint1, secondLinePoint2);

            var denominator = firstLine.A * secondLine.B - secondLine.A * firstLine.B;
            if (denominator == 0.0) {
                areLinesIntersecting = false;
                return Point.Empty;
            }

            areLinesIntersecting = true;

            var x = (firstLine.B * secondLine.C - secondLine.B * firstLine.C) / denominator;
            var y = (secondLine.A * firstLine.C - firstLine.A * secondLine.C) / denominator;

            // The int casts truncate toward zero, so 1.9 becomes 1 and -1.9 becomes -1.
            return new Point((int) x, (int) y);
        }

        public static Point GetLinesIntersectionPoint(double firstA, double firstB, double firstC,
            double secondA, double secondB, double secondC,
            out bool areLinesIntersecting) {
            var denominator = firstA * secondB - secondA * firstB;
            if (denominator == 0.0) {
                areLinesIntersecting = false;
                // This overload signals no intersection with (-1, -1), not Point.Empty, so only
                // the out flag means the same in both overloads.
                return new Point(-1, -1);
            }

            areLinesIntersecting = true;

            var x = (firstB * secondC - secondB * firstC) / denominator;
            var y = (secondA * firstC - firstA * secondC) / denominator;

            return new Point((int) x, (int) y);
        }

        /// <summary>
        /// Both points satisfy the equation; for example, (0,0),(2,2) give -2x + 2y = 0, that is y
        /// = x. Equal points define no line and throw.
        /// </summary>
        public static Line MakeLineByTwoPoints(Point first, Point second) {
            if (first == second) throw new ArgumentException("Same points!");
            var a = first.Y - second.Y;
            var b = second.X - first.X;
            var c = first.X * second.Y - first.Y * second.X;
            return new Line(a, b, c);
        }
    }

    public class Line {
        public double A;
        public double B;
        public double C;

        public Line(double a, double b, double c) {
            A = a;
            B = b;
            C = c;
        }
    }
}
