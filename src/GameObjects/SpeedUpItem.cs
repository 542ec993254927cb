/*
 * A shop item at the inherited cost of 50 that adds 3 to the player's speed and shows a message
 * when bought.
 */
using System.Drawing;

namespace RE_RE.GameObjects
{
    class SpeedUpItem : ShopItem
    {
        public SpeedUpItem()
        {
            Image = Image.FromFile("Textures/SpeedUp.png");
            RecalculateCollision();
            Solid = false;
        }

        protected override void ItemEffect()
        {
            GameField.Player.Speed += 3;
            GameFieldForm.DrawMessage("Speed up!", GameField.Player.Center, 1);
        }
    }
}
