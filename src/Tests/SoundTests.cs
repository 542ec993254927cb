/*
 * Checks that PlaySound throws ArgumentException for a name that matches no case exactly.
 */
using NUnit.Framework;

namespace RE_RE.Tests
{
    [TestFixture]
    class SoundTests
    {
        [Test]
        public void PlaySound_NameNotMatchingACaseExactly_Throws()
        {
            Assert.Throws<System.ArgumentException>(() => GameField.SoundPlayer.PlaySound("hit"));
        }
    }
}
