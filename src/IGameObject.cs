/*
 * Defines the contract the game objects implement: position, image, center, collision and drawing
 * boxes, solidity, a destroyed flag and Update. It also declares the Direction enum.
 */
using RE_RE.GameObjects;
using System.Drawing;
using System.Windows.Forms;

namespace RE_RE
{
    public enum Direction { Up, Down, Left, Right }

    public interface IGameObject
    {
        Point Position { get; set; }
        Image Image { get; set; }
        Point Center { get; }
        Rectangle CollisionRectangle { get; set; }
        Rectangle DrawingRectangle { get; set; }
        bool IsDestroyed { get; set; }
        bool Solid { get; set; }
        void Update();
    }
}
