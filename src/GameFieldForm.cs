/*
 * Runs the game window: a Windows Forms form that shows menus, the high-score screen and the
 * game-over screen as child control layouts, and paints the level itself when a game is running. A
 * 10 ms timer invalidates the form on each tick, and OnPaint calls DrawLevel, which advances game
 * objects with Update and then draws them, so game logic and drawing share one pace. Most button
 * handlers switch screens by clearing Controls and building a new layout. They also set the static
 * flags gameStarted, gameOver and Pause, which OnPaint, DrawLevel and the key handlers read.
 * Static input state (held keys, mouse position) and the on-screen message list are shared with
 * the rest of the program.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RE_RE.Creatures;
using RE_RE.GameObjects;

namespace RE_RE {
    class GameFieldForm : Form {
        public GameFieldForm() {
            // Double buffering renders each repaint off-screen first, avoiding flicker from the
            // frequent Invalidate calls.
            DoubleBuffered = true;
            // A fixed single border stops the user from resizing the window.
            FormBorderStyle = FormBorderStyle.FixedSingle;
            BackColor = Color.FromArgb(255, 6, 13, 25);
            Text = "Ultra Quest";
            // Width and Height are the outer window size, title bar and border included, not the
            // client area that OnPaint draws into.
            Width = 1168; //1168
            Height = 742; //742

            // KeyPreview delivers key events to the form even while a menu button has focus, so
            // pressedKeys stays up to date.
            KeyPreview = true;
            KeyDown += GameFieldForm_KeyDown;
            KeyUp += GameFieldForm_KeyUp;

            MouseMove += GameFieldForm_MouseMove;
            MouseClick += GameFieldForm_MouseClick;


            // The form opens on the main menu; OnPaint draws no level until START sets
            // gameStarted.
            DrawMainMenu();

            // A Windows Forms timer raises Tick on the UI thread, so the handler can touch form
            // state and call Invalidate directly.
            timer = new Timer() {
                Interval = 10
            };
            // Each tick counts one frame for GetFPS and invalidates the form. The resulting
            // OnPaint is where game objects are updated, so the tick interval sets the game's
            // pace.
            timer.Tick += (sender, args) => {
                time += 1;
                // Interlocked keeps this increment atomic against the Exchange that GetFPS uses to
                // read and reset the counter.
                System.Threading.Interlocked.Increment(ref frameCount);
                Invalidate();
            };
            timer.Start();
        }

        /// <summary>
        /// Builds the high-score screen as a fill-docked 3x6 table: the title goes in the middle
        /// column of row 1, the score list in row 3, and BACK in the left column of the last row.
        /// </summary>
        private void DrawHighscore() {
            var layout = new TableLayoutPanel() {Dock = DockStyle.Fill};
            layout.ColumnStyles.Clear();
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));

            layout.RowStyles.Clear();
            // Absolute rows get fixed pixel heights, and the Percent rows share the remaining
            // height, so the list row (60) gets six times the height of the title row (10).
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 60));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 70));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 70));

            var label = new Label() {
                Text = "HIGHSCORE",
                ForeColor = Color.White,
                Font = new Font("Impact", 40, FontStyle.Bold),
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.TopCenter
            };


            var buttonBack = new Button() {
                Text = "BACK",
                ForeColor = Color.White,
                Font = new Font("Impact", 30, FontStyle.Bold),
                Anchor = AnchorStyles.Top,
                Width = 400,
                Height = 100
            };
            // BACK picks its target from Pause: the in-game menu while paused, the main menu
            // otherwise.
            buttonBack.Click += (sender, args) => {
                Controls.Clear();
                if(!Pause)
                    DrawMainMenu();
                else
                    DrawInGameMenu();
            };

            var panel = CreateHighscorePanel();

            layout.Controls.Add(label, 1, 1);
            layout.Controls.Add(buttonBack, 0, 5);
            layout.Controls.Add(panel, 1, 3);
            layout.Controls.Add(new Panel(), 2, 4);

            Controls.Add(layout);
        }

        /// <summary>
        /// Turns each entry from Highscore.GetData into a 50-pixel label docked to the top;
        /// AutoScroll adds a scroll bar once the labels are taller than the panel.
        /// </summary>
        private Panel CreateHighscorePanel() {
            var panel = new Panel() {
                AutoScroll = true,
                Dock = DockStyle.Fill,
                BackColor = Color.FromArgb(40, 0, 0, 0),
            };
            var data = Highscore.GetData();
            foreach (var item in data) {
                // The text rebuilds the same "name: score" form in which Highscore stores each
                // line.
                var tempLabel = new Label() {
                    Text = item.Item1 + ": " + item.Item2,
                    Height = 50,
                    ForeColor = Color.White,
                    Font = new Font("Impact", 20, FontStyle.Bold),
                    Dock = DockStyle.Top,
                };
                panel.Controls.Add(tempLabel);
            }
            return panel;
        }

        /// <summary>
        /// Builds the game-over screen in a 3x7 table: the title, the final score, the stored high
        /// scores, a name box with an embedded SAVE button, and a MENU button.
        /// </summary>
        private void DrawGameOver() {
            var layout = new TableLayoutPanel() {Dock = DockStyle.Fill};
            layout.ColumnStyles.Clear();
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));

            layout.RowStyles.Clear();
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 60));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 70));

            var panel = CreateHighscorePanel();

            var label = new Label() {
                Text = "GAME OVER",
                ForeColor = Color.White,
                Font = new Font("Impact", 50, FontStyle.Bold),
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.TopCenter
            };
            // CurrentLevelScore is read once, when the screen is built; the label does not follow
            // later changes.
            var label2 = new Label() {
                Text = "Your score: " + GameField.CurrentLevelScore,
                ForeColor = Color.White,
                Font = new Font("Impact", 30, FontStyle.Bold),
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.TopCenter
            };
            // ENTER NAME is a placeholder held as real text, which is why the save check below
            // compares the input against it.
            var nameTextbox = new TextBox() {
                Text = "ENTER NAME",
                ForeColor = Color.DarkGray,
                BackColor = Color.Beige,
                Font = new Font("Impact", 20),
                Dock = DockStyle.Fill,
            };

            var saveButton = new Button() {
                Text = "SAVE",
                ForeColor = Color.ForestGreen,
                Font = new Font("Impact", 20, FontStyle.Bold),
                BackColor = Color.Black,
                Dock = DockStyle.Right,
                Height = nameTextbox.Height,
                Width = 100,
            };

            // SAVE is a child of the text box, docked to its right edge, so it sits inside the
            // input field instead of taking a table cell.
            nameTextbox.Controls.Add(saveButton);

            // The checks run in order. A colon is rejected first, because Highscore.GetData splits
            // each stored line on ':' and a colon in the name would make it parse the wrong part
            // as the score. Next, the untouched placeholder or an all-whitespace name is rejected.
            // On a failed check the error text replaces the input and nothing is saved; only a
            // passing name is appended, after which the high-score screen is shown.
            saveButton.Click += (sender, args) => {
                if (nameTextbox.Text.Contains(':')) {
                    nameTextbox.Text = "Wrong symbol ':' !";
                }
                else if (nameTextbox.Text == "ENTER NAME" || nameTextbox.Text.Trim() == "") {
                    nameTextbox.Text = "Wrong name!";
                }
                else {
                    Highscore.Add(nameTextbox.Text, GameField.CurrentLevelScore);
                    Controls.Clear();
                    DrawHighscore();
                }
            };

            var buttonBack = new Button() {
                Text = "MENU",
                ForeColor = Color.White,
                Font = new Font("Impact", 30, FontStyle.Bold),
                Anchor = AnchorStyles.Top,
                Width = 400,
                Height = 100
            };
            // MENU goes straight to the main menu without saving the score.
            buttonBack.Click += (sender, args) => {
                Controls.Clear();
                DrawMainMenu();
            };


            layout.Controls.Add(label, 1, 1);
            layout.Controls.Add(label2, 1, 2);
            layout.Controls.Add(panel, 1, 4);
            layout.Controls.Add(new Panel(), 2, 4);
            layout.Controls.Add(nameTextbox, 1, 5);
            layout.Controls.Add(buttonBack, 0, 6);

            Controls.Add(layout);
        }

        /// <summary>
        /// Does not clear existing controls; the button handlers clear them before calling this.
        /// </summary>
        private void DrawMainMenu() {
            Controls.Add(MakeMainMenuPanel());
        }

        private void DrawInGameMenu() {
            Controls.Add(MakeInGameMenuPanel());
        }

        /// <summary>
        /// Builds the pause menu. It uses the same grid and row sizes as the main menu, with
        /// CONTINUE in place of START and MAIN MENU in place of EXIT.
        /// </summary>
        private TableLayoutPanel MakeInGameMenuPanel() {
            var labelTitle = new Label() {
                Text = "ULTRA QUEST",
                ForeColor = Color.White,
                Font = new Font("Impact", 80, FontStyle.Bold),
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.TopCenter
            };

            var buttonContinue = new Button() {
                Text = "CONTINUE",
                ForeColor = Color.White,
                Font = new Font("Impact", 40, FontStyle.Bold),
                Anchor = AnchorStyles.Top,
                Width = 400,
                Height = 100
            };
            // CONTINUE removes the menu and clears Pause, so OnPaint resumes drawing the level and
            // updating objects.
            buttonContinue.Click += (sender, args) => {
                Controls.Clear();
                Focus();
                Pause = false;
            };
            var buttonHighscore = new Button() {
                Text = "HIGHSCORE",
                ForeColor = Color.White,
                Font = new Font("Impact", 40, FontStyle.Bold),
                Anchor = AnchorStyles.Top,
                Width = 400,
                Height = 100
            };
            // Pause stays set here, so BACK on the high-score screen returns to this pause menu.
            buttonHighscore.Click += (sender, args) => {
                Controls.Clear();
                DrawHighscore();
            };
            var buttonExit = new Button() {
                Text = "MAIN MENU",
                ForeColor = Color.White,
                Font = new Font("Impact", 40, FontStyle.Bold),
                Anchor = AnchorStyles.Top,
                Width = 400,
                Height = 100
            };
            buttonExit.Click += (sender, args) => {
                // Clears Pause so the Back button of a later high-score screen returns to the main
                // menu, and ends the game so it no longer runs behind the menu.
                Pause = false;
                gameStarted = false;
                Controls.Clear();
                DrawMainMenu();
            };


            var mainLayout = new TableLayoutPanel() {Dock = DockStyle.Fill};

            mainLayout.ColumnStyles.Clear();
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10));
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 80));
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10));

            // Row 0 (50 px) and row 6 (100 px) are fixed margins, and row 2 (70 px) spaces the
            // title from the buttons. The four 10-percent rows split the rest equally among the
            // title and the three buttons.
            mainLayout.RowStyles.Clear();
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 70));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 100));

            mainLayout.Controls.Add(new Panel(), 0, 0); // First
            mainLayout.Controls.Add(labelTitle, 1, 1);
            mainLayout.Controls.Add(buttonContinue, 1, 3);
            mainLayout.Controls.Add(buttonHighscore, 1, 4);
            mainLayout.Controls.Add(buttonExit, 1, 5);
            mainLayout.Controls.Add(new Panel(), 2, 0);
            mainLayout.Controls.Add(new Panel(), 0, 6);

            return mainLayout;
        }

        /// <summary>
        /// Builds the start menu in the same grid as the pause menu.
        /// </summary>
        private TableLayoutPanel MakeMainMenuPanel() {
            var labelTitle = new Label() {
                Text = "ULTRA QUEST",
                ForeColor = Color.White,
                Font = new Font("Impact", 80, FontStyle.Bold),
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.TopCenter
            };

            var buttonStart = new Button() {
                Text = "START",
                ForeColor = Color.White,
                Font = new Font("Impact", 40, FontStyle.Bold),
                Anchor = AnchorStyles.Top,
                Width = 400,
                Height = 100
            };
            // START resets the shared GameField state (tiles, level counter, score and a new
            // Player), then calls NextLevel to set up the level. It clears gameOver so DrawLevel
            // updates objects again and key presses stop adding the main menu, and sets
            // gameStarted so OnPaint begins drawing.
            buttonStart.Click += (sender, args) => {
                Controls.Clear();
                // Focus hands keyboard input back to the form once the focused button has been
                // removed.
                Focus();
                GameField.DrawStandartTiles();
                GameField.LevelCount = 0;
                GameField.CurrentLevelScore = 0;
                GameField.Player = new Player(100, 40);
                GameField.NextLevel();
                gameOver = false;
                gameStarted = true;
            };
            var buttonHighscore = new Button() {
                Text = "HIGHSCORE",
                ForeColor = Color.White,
                Font = new Font("Impact", 40, FontStyle.Bold),
                Anchor = AnchorStyles.Top,
                Width = 400,
                Height = 100
            };
            buttonHighscore.Click += (sender, args) => {
                Controls.Clear();
                DrawHighscore();
            };
            var buttonExit = new Button() {
                Text = "EXIT",
                ForeColor = Color.White,
                Font = new Font("Impact", 40, FontStyle.Bold),
                Anchor = AnchorStyles.Top,
                Width = 400,
                Height = 100
            };
            buttonExit.Click += (sender, args) => {
                Close();
            };

            var mainLayout = new TableLayoutPanel() {Dock = DockStyle.Fill};

            mainLayout.ColumnStyles.Clear();
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10));
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 80));
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10));

            mainLayout.RowStyles.Clear();
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 70));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 100));

            mainLayout.Controls.Add(new Panel(), 0, 0); // First
            mainLayout.Controls.Add(labelTitle, 1, 1);
            mainLayout.Controls.Add(buttonStart, 1, 3);
            mainLayout.Controls.Add(buttonHighscore, 1, 4);
            mainLayout.Controls.Add(buttonExit, 1, 5);
            mainLayout.Controls.Add(new Panel(), 2, 0);
            mainLayout.Controls.Add(new Panel(), 0, 6);

            return mainLayout;
        }

        /// <summary>
        /// Stores the cursor location in client coordinates; DrawDebugText reads it through the
        /// static property.
        /// </summary>
        private void GameFieldForm_MouseMove(object sender, MouseEventArgs e) {
            MousePosition = e.Location;
        }

        /// <summary>
        /// Only the left button does anything: it calls Attack on GameField.Player.
        /// </summary>
        private void GameFieldForm_MouseClick(object sender, MouseEventArgs e) {
            switch (e.Button) {
                case MouseButtons.Left:
                    GameField.Player.Attack();
                    break;
            }
        }

        /// <summary>
        /// Turns on the overlay drawn at the end of DrawLevel.
        /// </summary>
        private static bool debugMode = false;

        /// <summary>
        /// Set when the player is destroyed and cleared by START. While it is set, objects are not
        /// updated and any key press adds the main menu.
        /// </summary>
        private static bool gameOver = false;
        public static bool Pause { get; set; } = false;
        /// <summary>
        /// Gates all level drawing in OnPaint; START sets it and MAIN MENU in the pause menu clears
        /// it.
        /// </summary>
        private static bool gameStarted = false;

        /// <summary>
        /// Holds each key currently down. Being a set, it ignores auto-repeated KeyDown events for
        /// a key already held.
        /// </summary>
        private static HashSet<Keys> pressedKeys = new HashSet<Keys>();

        /// <summary>
        /// Records the key as held and as the latest key, so KeyPressed follows the most recent
        /// press.
        /// </summary>
        private void GameFieldForm_KeyDown(object sender, KeyEventArgs e) {
            pressedKeys.Add(e.KeyCode);
            KeyPressed = e.KeyCode;

            if (gameOver)
                DrawMainMenu();
        }
        /// <summary>
        /// The single key the rest of the game reads: the newest press, or after a release the
        /// lowest-valued key still held, or Keys.None.
        /// </summary>
        public static Keys KeyPressed { get; private set; }

        private void GameFieldForm_KeyUp(object sender, KeyEventArgs e) {
            pressedKeys.Remove(e.KeyCode);
            // If A and D are held and D is released, A is still held and becomes KeyPressed;
            // releasing A too empties the set and gives Keys.None. Min compares Keys by numeric
            // value, not by order of pressing.
            KeyPressed = pressedKeys.Any() ? pressedKeys.Min() : Keys.None;

            // Pause is only read here; a key release while it is true shows the pause menu unless a
            // menu is already shown.
            if(Pause && Controls.Count == 0)
                DrawInGameMenu();
        }

        /// <summary>
        /// Paints the level only while a game is running and not paused; in menus, only the form's
        /// background and its child controls show.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            var g = e.Graphics;
            // Nearest-neighbour interpolation keeps scaled images pixel-sharp instead of blurring
            // them.
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            if (gameStarted && !Pause) {
                DrawLevel(g);
            }
        }

        /// <summary>
        /// Public and static so other classes can read the cursor location; it is in form client
        /// coordinates.
        /// </summary>
        public static System.Drawing.Point MousePosition { get; private set; }
        /// <summary>
        /// Shared static state: DrawMessage adds to it from anywhere, and HandleMessages drops
        /// entries once their time has passed.
        /// </summary>
        private static List<Message> messages = new List<Message>();

        /// <summary>
        /// Draws tiles first so objects appear over them. Unless the game is over, each object is
        /// updated and then drawn, with a health bar for damaged creatures and a price under shop
        /// items, and the messages are drawn on top last.
        /// </summary>
        private void DrawLevel(Graphics g) {
            foreach (var tile in GameField.Map) {
                g.DrawImage(tile.TileImage, tile.TileRectangle);
            }

            if (!gameOver) {
                foreach (var gameObject in GameField.GameObjects) {
                    // The loop stops at the first destroyed object. That object is handled, and
                    // objects after it in the list are neither updated nor drawn until the next
                    // frame, so at most one object is removed per frame.
                    if (gameObject.IsDestroyed) {
                        HandleGameobjectDestroyed(gameObject);
                        break;
                    }

                    gameObject.Update();
                    g.DrawImage(gameObject.Image, gameObject.DrawingRectangle);
                    if (gameObject is Creature) {
                        var creature = (Creature) gameObject;
                        // The bar shows only while a creature's Health differs from MaxHealth.
                        if (creature.Health != creature.MaxHealth)
                            DrawHealthBar(creature, g);
                    }

                    if (gameObject is ShopItem)
                        DrawShopItemCost((ShopItem) gameObject, g);
                }
                HandleMessages(g);
            }

            // The debug overlay marks waypoints and collision boxes and draws each DMonster's path
            // to the player.
            if (debugMode) {
                DrawDebugText(g);


                foreach (var waypoint in GameField.WayPoints) {
                    var position = waypoint.Position;
                    // Each waypoint is a 10x10 square centred on its position. The player's
                    // nearest waypoint is filled green, and an occupied one is filled indian red;
                    // that fill is painted second, so it wins when both apply. Every waypoint gets
                    // a red outline.
                    if (position == GameField.Player.NearestWaypoint.Position)
                        g.FillRectangle(Brushes.Green, position.X - 5, position.Y - 5, 10, 10);
                    if (waypoint.HasObject)
                        g.FillRectangle(Brushes.IndianRed, position.X - 5, position.Y - 5, 10, 10);

                    g.DrawRectangle(Pens.Red, position.X - 5, position.Y - 5, 10, 10);
                }

                foreach (var gameObject in GameField.GameObjects) {
                    g.DrawRectangle(Pens.Red, gameObject.CollisionRectangle);

                    if (gameObject is DMonster) {
                        var monster = (DMonster) gameObject;
                        // DrawLines needs at least two points, so shorter paths are skipped.
                        if (monster.PointPathToPlayer.Count > 1)
                            g.DrawLines(new Pen(Brushes.Green, 10), monster.PointPathToPlayer.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Draws a line from the player's centre to the cursor, with the distance and the cursor
        /// coordinates beside the cursor, and shows player health, FPS, player position and the
        /// current key at the top left.
        /// </summary>
        private void DrawDebugText(Graphics g) {
            g.DrawLine(Pens.Red, GameField.Player.Center, MousePosition);
            g.DrawString("Dist: " + GameField.Player.Center.GetDistanceBetween(MousePosition), new Font("Arial", 16),
                Brushes.White, MousePosition);
            g.DrawString("X: " + MousePosition.X, new Font("Arial", 16), Brushes.Red,
                new Point(MousePosition.X + 10, MousePosition.Y + 20));
            g.DrawString("Y: " + MousePosition.Y, new Font("Arial", 16), Brushes.Red,
                new Point(MousePosition.X + 10, MousePosition.Y + 40));

            g.DrawString("Health: " + GameField.Player.Health, new Font("Arial", 16), Brushes.White, new Point(10, 10));

            g.DrawString("FPS: " + FPS, new Font("Arial", 16), Brushes.White, new Point(10, 40));
            g.DrawString("X: " + GameField.Player.Position.X, new Font("Arial", 16), Brushes.White, new Point(150, 10));
            g.DrawString("Y: " + GameField.Player.Position.Y, new Font("Arial", 16), Brushes.White, new Point(230, 10));
            g.DrawString("Key: " + KeyPressed, new Font("Arial", 16), Brushes.White, new Point(300, 10));
        }

        private void DrawShopItemCost(ShopItem item, Graphics g) {
            // The cost is drawn CollectRange plus 8 pixels below the item's position; for example,
            // Y 200 with range 20 puts the text at Y 228.
            var drawPoint = new Point(item.Position.X, item.Position.Y + item.CollectRange + 8);
            g.DrawString(item.Cost.ToString(), new Font("Impact", 16), Brushes.White, drawPoint);
        }

        /// <summary>
        /// Draws a 4-pixel bar 8 pixels above the creature, as wide as its collision box, outlined
        /// in black and filled in proportion to remaining health.
        /// </summary>
        private void DrawHealthBar(Creature creature, Graphics g) {
            var healthBar = new Rectangle(creature.Position.X, creature.Position.Y - 8,
                creature.CollisionRectangle.Width, 4);

            // Multiplying before dividing keeps integer precision: Health 30, MaxHealth 100 and
            // width 40 give 30*40/100 = 12 pixels, whereas dividing 30/100 first would give 0.
            var fillLength = creature.Health * creature.CollisionRectangle.Width / creature.MaxHealth;

            var fillBar = new Rectangle(creature.Position.X, creature.Position.Y - 8, fillLength, 4);

            g.DrawRectangle(Pens.Black, healthBar);
            g.FillRectangle(Brushes.LawnGreen, fillBar);
        }

        /// <summary>
        /// A destroyed player ends the game and opens the game-over screen. Every destroyed object
        /// is removed from the field. A destroyed creature adds its ScoreCost to both the level
        /// score and the static Player.Money, and lowers MonsterCounter by one.
        /// </summary>
        private void HandleGameobjectDestroyed(IGameObject gameobject) {
            if (gameobject is Player) {
                gameOver = true;
                DrawGameOver();
            }

            GameField.RemoveGameobject(gameobject);
            if (gameobject is Creature) {
                GameField.CurrentLevelScore += ((Creature) gameobject).ScoreCost;
                GameField.MonsterCounter -= 1;
                Player.Money += ((Creature) gameobject).ScoreCost;
            }
        }

        /// <summary>
        /// Draws each live message. The first expired one found is removed and the loop ends,
        /// because continuing a foreach over a List after Remove would throw. So expired messages
        /// leave one per frame, and messages after it are skipped for that frame.
        /// </summary>
        private void HandleMessages(Graphics g) {
            foreach (var message in messages) {
                if (message.IsTimePassed()) {
                    messages.Remove(message);
                    break;
                }

                g.DrawString(message.MessageText, message.Font, message.Brush, message.Position);
            }
        }

        //Private variables
        private Timer timer;
        /// <summary>
        /// Counts timer ticks since the form was created.
        /// </summary>
        private int time;

        /// <summary>
        /// Marks the start of the current FPS window; GetFPS resets it together with frameCount.
        /// </summary>
        private DateTime lastCheckTime = DateTime.Now; //FPS Calculation
        private double FPS;
        /// <summary>
        /// Ticks counted since the last GetFPS call.
        /// </summary>
        private long frameCount = 0;

        /// <summary>
        /// The Message constructor takes the time before the position, the reverse of this method's
        /// order.
        /// </summary>
        public static void DrawMessage(string message, Point position, int time) {
            messages.Add(new Message(message, time, position));
        }

        public static void DrawMessage(Message message) {
            // A null message is rejected here, so HandleMessages never meets one.
            if (message == null) throw new ArgumentNullException();
            messages.Add(message);
        }

        /// <summary>
        /// Computes frames per second over the window since the last call; for example, 50 ticks
        /// over 0.5 s gives 100. Exchange reads and zeroes the counter in one atomic step, so no
        /// tick is lost or counted twice.
        /// </summary>
        private void GetFPS() {
            var sec = (DateTime.Now - lastCheckTime).TotalSeconds;
            var frames = System.Threading.Interlocked.Exchange(ref frameCount, 0);

            FPS = frames / sec;

            lastCheckTime = DateTime.Now;
        }

        //Windows Form shit
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // GameFieldForm
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Name = "GameFieldForm";
            this.ResumeLayout(false);
        }
    }
}
