/*
 * NUnit checks that the point distance helper returns the Euclidean distance: (1, 1) to (3, 1) is
 * 2, and (1, 1) to (3, 3) is √8 ≈ 2.82842 within 0.00001.
 */
using System.Drawing;
using NUnit.Framework;

namespace RE_RE.Tests
{
    [TestFixture]
    public class PointExtensionTests
    {
        [TestCase(1, 1, 3, 1, 2)]
        [TestCase(1, 1, 3, 3, 2.82842)]
        [Test]
        public void GetDistanceBetween_Test(int firstX, int firstY, int secondX, int secondY, double expected)
        {
            var first = new Point(firstX, firstY);
            var second = new Point(secondX, secondY);

            var result = PointExtension.GetDistanceBetween(first, second);

            Assert.AreEqual(expected, result, 0.00001);
        }
    }
}
