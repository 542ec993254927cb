/*
 * Holds a creature's images: an idle one plus four movement images and a special image. Each of
 * those five getters returns Idle while its own image is unset, so a creature with only Idle
 * assigned shows it for every direction.
 */
using System.Drawing;

namespace RE_RE
{
    /// <summary>
    /// Creature animation set.
    /// </summary>
    public class AnimationSet
    {
        private Image moveLeft;
        private Image moveRight;
        private Image moveUp;
        private Image moveDown;
        private Image special;
        public Image Idle { get; set; }
        /// <summary>
        /// Assigning null restores the fallback to Idle.
        /// </summary>
        public Image MoveLeft { get { if (moveLeft == null) return Idle; else return moveLeft; } set { moveLeft = value; } }
        public Image MoveRight { get { if (moveRight == null) return Idle; else return moveRight; } set { moveRight = value; } }
        public Image MoveUp { get { if (moveUp == null) return Idle; else return moveUp; } set { moveUp = value; } }
        public Image MoveDown { get { if (moveDown == null) return Idle; else return moveDown; } set { moveDown = value; } }
        public Image Special { get { if (special == null) return Idle; else return special; } set { special = value; } }
    }
}
