/*
 * A shop item costing 50 that, once bought, raises the player's maximum health by 75, refills
 * health to that maximum and shows a message at the player.
 */
using System.Drawing;

namespace RE_RE.GameObjects
{
    class HealthUpItem : ShopItem
    {
        public HealthUpItem()
        {
            Image = Image.FromFile("Textures/HPUp.png");
            Cost = 50;
            RecalculateCollision();
            Solid = false;
        }

        protected override void ItemEffect()
        {
            GameField.Player.MaxHealth += 75;
            GameField.Player.Health = GameField.Player.MaxHealth;
            GameFieldForm.DrawMessage("Health up! Health is full!", GameField.Player.Center, 1);
        }
    }
}
