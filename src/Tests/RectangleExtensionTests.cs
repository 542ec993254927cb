using System.Drawing;
using NUnit.Framework;

namespace RE_RE.Tests
{
    [TestFixture]
    class RectangleExtensionTests
    {
        [Test]
        public void IntersectsWithLine_Test()
        {
            // The rectangle spans x 1..6 and y 5..8. The segment runs from the origin to (6, 6) and
            // enters it at (5, 5).
            var rect = new Rectangle(new Point(1,5), new Size(5,3));
            var first = new Point(0, 0);
            var second = new Point(6, 6);

            Assert.True(rect.IntersectsWithLine(first, second));
        }

        /// <summary>
        /// The rectangle spans x 10..30 and y 10..30; its edges count as part of it. The point is
        /// where the segment first meets it going from the first end, and Point.Empty on a miss.
        /// </summary>
        [TestCase(0, 20, 40, 20, true, 10, 20, TestName = "Crossing enters the nearer edge")]
        [TestCase(40, 20, 0, 20, true, 30, 20, TestName = "Crossing the other way enters the other edge")]
        [TestCase(15, 15, 40, 40, true, 15, 15, TestName = "First end inside is the point")]
        [TestCase(0, 0, 15, 15, true, 10, 10, TestName = "Second end inside enters at the corner")]
        [TestCase(20, 0, 40, 20, true, 30, 10, TestName = "Touching a corner meets it")]
        [TestCase(0, 10, 5, 10, false, 0, 0, TestName = "Along an edge's line but short of it misses")]
        [TestCase(20, 20, 20, 20, true, 20, 20, TestName = "Equal points inside are a point")]
        [TestCase(0, 0, 0, 0, false, 0, 0, TestName = "Equal points outside miss without throwing")]
        public void Segment_MeetsRectangle(int firstX, int firstY, int secondX, int secondY, bool meets, int x, int y)
        {
            var rect = new Rectangle(10, 10, 20, 20);
            var first = new Point(firstX, firstY);
            var second = new Point(secondX, secondY);

            Assert.AreEqual(meets, rect.IntersectsWithLine(first, second));
            Assert.AreEqual(new Point(x, y), rect.GetLineIntersectionPoint(first, second));
        }
    }
}
