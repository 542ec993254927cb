/*
 * Shop item whose effect adds 30 to the player's damage and shows a "Damage up!" message at the
 * player's centre.
 */
namespace RE_RE.GameObjects
{
    class AttackUpItem : ShopItem
    {
        public AttackUpItem()
        {
            Image = System.Drawing.Image.FromFile(@"Textures/AttackUp.png");
            RecalculateCollision();
            Solid = false;
        }
        protected override void ItemEffect()
        {
            GameField.Player.Damage += 30;
            GameFieldForm.DrawMessage("Damage up!", GameField.Player.Center, 1);
        }
    }
}
