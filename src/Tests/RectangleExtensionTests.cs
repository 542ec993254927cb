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
            // The rectangle spans x 1..6 and y 5..8. The segment runs from the origin to (6, 4).
            var rect = new Rectangle(new Point(1,5), new Size(5,3));
            var first = new Point(0, 0);
            var second = new Point(6, 4);

            Assert.True(rect.IntersectsWithLine(first, second));
        }
    }
}
