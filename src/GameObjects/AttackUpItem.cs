namespace RE_RE.GameObjects
{
    class AttackUpItem : ShopItem
    {
        public AttackUpItem()
        {
            var file = @"Textures/AttackUp.png";
            Image = System.Drawing.Image.FromFile(file);
            RecalculateCollision();
            Solid = false;
        }
        protected override void ItemEffect()
        {
            // Adds 30 per purchase, and repeated purchases stack.
            GameField.Player.Damage += 30;
            GameFieldForm.DrawMessage("Damage up!", GameField.Player.Center, 1);
        }
    }
}
