using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using RE_RE.GameObjects;

namespace RE_RE.Tests
{
    /// <summary>
    /// Shows a GameFieldForm on the test display for each test and drives it as a player would:
    /// its buttons, its key and mouse handlers, and its message loop, whose 10 ms timer repaints
    /// the form and so updates the level.
    /// </summary>
    abstract class FormTest
    {
        protected GameFieldForm Window;

        [SetUp]
        public void OpenForm()
        {
            Window = new GameFieldForm();
            Window.Show();
            Pump(200);
        }

        [TearDown]
        public void CloseForm()
        {
            GameFieldForm.Pause = false;
            Press("OnKeyUp", Keys.W);
            Window.Dispose();
        }

        protected void Click(string text)
        {
            Find<Button>(text).PerformClick();
            Application.DoEvents();
        }

        protected T Find<T>(string text) where T : Control
            => All(Window).OfType<T>().FirstOrDefault(control => control.Text == text);

        protected static IEnumerable<Control> All(Control root)
            => root.Controls.Cast<Control>().SelectMany(control => new[] { control }.Concat(All(control)));

        /// <summary>
        /// Runs the message loop for the given time, so timers tick and frames are drawn.
        /// </summary>
        protected static void Pump(int milliseconds)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Raises a key event ("OnKeyDown" or "OnKeyUp") on the form.
        /// </summary>
        protected void Press(string method, Keys key) => Raise(method, new KeyEventArgs(key));

        protected void Raise(string method, EventArgs args)
            => typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Window, new object[] { args });

        /// <summary>
        /// Starts a game and leaves only the player on the level, with every waypoint free.
        /// </summary>
        protected void StartEmptyLevel()
        {
            Click("START");
            foreach (var waypoint in GameField.WayPoints)
            {
                waypoint.HasObject = false;
                waypoint.Owner = null;
            }
            GameField.GameObjects = new List<IGameObject> { GameField.Player };
            GameField.MonsterCounter = 0;
        }

        /// <summary>
        /// Puts an object on the tile at (x, y) as MapCreator does; a wall also takes the waypoint.
        /// </summary>
        protected static T Put<T>(T item, int x, int y) where T : IGameObject
        {
            item.Position = GameField.Map[x, y].TilePosition;
            if (item is Wall)
            {
                GameField.WayPoints[x - 1, y - 1].HasObject = true;
                GameField.WayPoints[x - 1, y - 1].Owner = item;
                item.Update();
            }
            if (!GameField.GameObjects.Contains(item))
                GameField.AddGameobject(item);
            return item;
        }
    }
}
