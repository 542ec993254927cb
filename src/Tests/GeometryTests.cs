/*
 * NUnit checks for the Geometry line helpers, with each line given by coefficients A, B and C such
 * that Ax + By + C = 0. Four fixed cases intersect two lines and expect an integer Point together
 * with a true flag. Two parameterised cases build a line through two points and compare its
 * coefficients exactly, and one case expects an ArgumentException when both points are equal.
 */
using System.Drawing;
using NUnit.Framework;

namespace RE_RE.Tests
{
    [TestFixture]
    public class GeometryTests
    {
        /// <summary>
        /// 2x + 3y − 1 = 0 and −x + y − 2 = 0 meet at (−1, 1), since −2 + 3 − 1 = 0 and 1 + 1 − 2 =
        /// 0.
        /// </summary>
        [Test]
        public void GetLinesIntersection_Test1()
        {
            var isIntersect = false;
            var result = Geometry.GetLinesIntersectionPoint(
                                                            firstA: 2, 
                                                            firstB: 3, 
                                                            firstC: -1, 
                                                            secondA: -1, 
                                                            secondB: 1, 
                                                            secondC: -2, 
                                                            out isIntersect
                                                            );

            Assert.AreEqual(new Point(-1, 1), result);
            Assert.True(isIntersect);
        }

        /// <summary>
        /// 5x + 3y − 1 = 0 and 7x − 2y + 11 = 0 meet at (−1, 2), since −5 + 6 − 1 = 0 and −7 − 4 +
        /// 11 = 0.
        /// </summary>
        [Test]
        public void GetLinesIntersection_Test2()
        {
            var isIntersect = false;
            var result = Geometry.GetLinesIntersectionPoint(
                                                            firstA: 5, 
                                                            firstB: 3, 
                                                            firstC: -1, 
                                                            secondA: 7, 
                                                            secondB: -2, 
                                                            secondC: 11, 
                                                            out isIntersect
                                                            );

            Assert.AreEqual(new Point(-1, 2), result);
            Assert.True(isIntersect);
        }

        /// <summary>
        /// 3x − y + 2 = 0 and 5x − 2y + 1 = 0 meet at (−3, −7), which covers negative coordinates
        /// on both axes.
        /// </summary>
        [Test]
        public void GetLinesIntersection_Test3()
        {
            var isIntersect = false;
            var result = Geometry.GetLinesIntersectionPoint(
                                                            firstA: 3, 
                                                            firstB: -1, 
                                                            firstC: 2, 
                                                            secondA: 5, 
                                                            secondB: -2, 
                                                            secondC: 1, 
                                                            out isIntersect
                                                            );

            Assert.AreEqual(new Point(-3, -7), result);
            Assert.True(isIntersect);
        }

        /// <summary>
        /// The exact crossing of 2x − y − 1 = 0 and −3x − y + 2 = 0 is (0.6, 0.2), so this case
        /// expects that fractional point to come back as (0, 0).
        /// </summary>
        [Test]
        public void GetLinesIntersection_Test4()
        {
            var isIntersect = false;
            var result = Geometry.GetLinesIntersectionPoint(
                                                            firstA: 2, 
                                                            firstB: -1, 
                                                            firstC: -1, 
                                                            secondA: -3, 
                                                            secondB: -1, 
                                                            secondC: 2, 
                                                            out isIntersect
                                                            );

            Assert.AreEqual(new Point(0, 0), result);
            Assert.True(isIntersect);
        }


        /// <summary>
        /// The expected values fit A = y1 − y2, B = x2 − x1, C = x1·y2 − x2·y1: for (3, 15) and (0,
        /// 2) that gives 13, −3 and 6, and both points satisfy 13x − 3y + 6 = 0.
        /// </summary>
        [TestCase(1, 1, 2, 2, -1, 1, 0)]
        [TestCase(3, 15, 0, 2, 13, -3, 6)]
        [Test]
        public void MakeLineByTwoPoints_Test1(int firstX, int firstY, int secondX, int secondY, double A, double B, double C)
        {
            var first = new Point(firstX, firstY);
            var second = new Point(secondX, secondY);

            var result = Geometry.MakeLineByTwoPoints(first, second);

            Assert.AreEqual(A, result.A);
            Assert.AreEqual(B, result.B);
            Assert.AreEqual(C, result.C);
        }

        /// <summary>
        /// Two equal points do not fix a line, so the helper is expected to throw rather than
        /// return coefficients.
        /// </summary>
        [Test]
        public void MakeLineByTwoPoints_SamePointsTest()
        {
            var first = new Point(1, 1);
            var second = new Point(1, 1);

            Assert.Throws<System.ArgumentException>(
                () => Geometry.MakeLineByTwoPoints(first, second)
                );
        }
    }
}
