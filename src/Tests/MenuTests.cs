/*
 * Tests of the menus and the game-over screen, driven by clicking buttons found by their text.
 * They cover the main menu, starting a game, the pause menu with its highscore and back buttons,
 * saving a name after death, the sorted highscore list, and exit. Each test deletes the highscore
 * file in the working directory afterwards.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using RE_RE.GameObjects;

namespace RE_RE.Tests
{
    [TestFixture]
    class MenuTests : FormTest
    {
        private const string HighscoreFile = "HighscoreTable.txt";

        [TearDown]
        public void RemoveHighscoreFile() => File.Delete(HighscoreFile);

        [Test]
        public void Start_ShowsMainMenu()
        {
            // The main menu should already be on the form when it first opens.
            Assert.NotNull(Find<Button>("START"));
            Assert.NotNull(Find<Button>("HIGHSCORE"));
            Assert.NotNull(Find<Button>("EXIT"));
        }

        [Test]
        public void StartButton_OpensShopRoomWithNewPlayer()
        {
            // Stale values from a finished game: START must reset them.
            GameField.LevelCount = 7;
            Player.Money = 0;

            Click("START");

            // The menu's controls are removed once play begins.
            Assert.AreEqual(0, Window.Controls.Count);
            Assert.AreEqual(1, GameField.LevelCount);
            Assert.AreEqual(100, GameField.Player.Health);
            Assert.AreEqual(40, GameField.Player.Damage);
            Assert.AreEqual(50, Player.Money);
            Assert.Contains(GameField.Player, GameField.GameObjects);
            // The first room is the shop: three items and a single door.
            Assert.AreEqual(3, GameField.GameObjects.OfType<ShopItem>().Count());
            Assert.AreEqual(1, GameField.GameObjects.OfType<NextLvlDoor>().Count());
        }

        /// <summary>
        /// Esc is read by the player's next update, and its release opens the pause menu.
        /// </summary>
        private void StartAndPause()
        {
            Click("START");
            Press("OnKeyDown", Keys.Escape);
            Pump(100);
            Press("OnKeyUp", Keys.Escape);
        }

        [Test]
        public void EscapeThenRelease_PausesUntilContinue()
        {
            StartAndPause();
            Assert.True(GameFieldForm.Pause);
            Assert.NotNull(Find<Button>("CONTINUE"));

            // Held keys do nothing while paused.
            var start = GameField.Player.Position;
            // W stays held from here, through the menus, until continuing.
            Press("OnKeyDown", Keys.W);
            Pump(200);
            Assert.AreEqual(start, GameField.Player.Position);

            // Highscore and back, opened from the pause menu, must return to the pause menu.
            // Otherwise Find returns null and the CONTINUE click fails.
            Click("HIGHSCORE");
            Click("BACK");
            Click("CONTINUE");
            Assert.False(GameFieldForm.Pause);
            // W is still held, so the player moves up once play resumes.
            Pump(200);
            Assert.Less(GameField.Player.Position.Y, start.Y);
        }

        [Test]
        public void PauseMenu_MainMenuEndsTheGame()
        {
            StartAndPause();
            Click("MAIN MENU");
            Assert.NotNull(Find<Button>("START"));

            // After returning to the main menu, input no longer moves the player.
            var start = GameField.Player.Position;
            Press("OnKeyDown", Keys.W);
            Pump(200);
            Assert.AreEqual(start, GameField.Player.Position);
        }

        [Test]
        public void PlayerDeath_ShowsGameOver_AndSaveTakesOnlyAValidName()
        {
            Click("START");
            GameField.CurrentLevelScore = 42;
            // One hit of 100 takes the whole starting health of 100.
            GameField.Player.TakeDamage(100);
            Pump(100);
            Assert.NotNull(Find<Label>("GAME OVER"));

            var name = Find<TextBox>("ENTER NAME");
            // A name with a colon, a blank name and the box's own placeholder are each refused.
            // The error text replaces the name in the box.
            foreach (var refused in new[] { "a:b", " ", "ENTER NAME" })
            {
                name.Text = refused;
                Click("SAVE");
                Assert.AreEqual(refused.Contains(':') ? "Wrong symbol ':' !" : "Wrong name!", name.Text);
            }
            Assert.False(File.Exists(HighscoreFile));

            name.Text = "Ann";
            Click("SAVE");
            // Each entry is written as "name: score" on its own line.
            Assert.AreEqual(new[] { "Ann: 42" }, File.ReadAllLines(HighscoreFile));
            Assert.NotNull(Find<Label>("HIGHSCORE"));
        }

        [Test]
        public void HighscoreButton_ShowsEntriesHighestFirst_AndBackReturns()
        {
            // The file is written out of order, so the screen has to sort it.
            File.WriteAllLines(HighscoreFile, new[] { "Low: 5", "High: 20", "Mid: 10" });

            Click("HIGHSCORE");
            // Entries are the labels containing a colon, read top to bottom by their vertical
            // position.
            var shown = All(Window).OfType<Label>().Where(label => label.Text.Contains(':'))
                .OrderBy(label => label.Top).Select(label => label.Text);
            Assert.AreEqual(new[] { "High: 20", "Mid: 10", "Low: 5" }, shown);

            Click("BACK");
            Assert.NotNull(Find<Button>("START"));
        }

        [Test]
        public void ExitButton_ClosesWindow()
        {
            Click("EXIT");
            // EXIT disposes the form itself.
            Assert.True(Window.IsDisposed);
        }
    }
}
