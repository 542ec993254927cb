/*
 * Floating text that times its own lifetime. Each instance starts a one-second WinForms timer that
 * increments messageTime. Each IsTimePassed call moves the text up by MoveUpSpeed and sideways at
 * random, then reports whether Duration seconds have elapsed. The drift speed therefore depends on
 * how often IsTimePassed is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RE_RE
{
    class Message
    {
        private Point position;
        private Brush brush = Brushes.White;
        private Font font = new Font("Impact", 16);
        private int messageTime;
        private Random Rand = new Random();

        /// <summary>
        /// Pixels moved upward on each IsTimePassed call.
        /// </summary>
        public int MoveUpSpeed { get; set; } = 1;
        public int Duration { get; set; }
        public int StartedTime { get; set; }
        public string MessageText { get; set; }
        public Point Position { get => position; set => position = value; }
        public Brush Brush { get => brush; set => brush = value; }
        public Font Font { get => font; set => font = value; }

        /// <summary>
        /// The timer is started in both constructors, so counting begins at construction, not at
        /// first draw.
        /// </summary>
        private Timer messageTimer = new Timer();

        public Message(string text, int duration, Point position)
        {
            this.MessageText = text;
            this.Duration = duration;
            this.Position = position;
            this.messageTime = 0;

            messageTimer.Interval = 1000;
            messageTimer.Tick += delegate(object sender, EventArgs args)
            {
                this.messageTime++;
            };
            messageTimer.Start();
        }

        public Message(string text, int duration, Point position, Brush brush, Font font)
        {
            this.MessageText = text;
            this.Duration = duration;
            this.Position = position;
            this.Brush = brush;
            this.Font = font;
            this.messageTime = 0;

            messageTimer.Interval = 1000;
            messageTimer.Tick += delegate (object sender, EventArgs args)
            {
                this.messageTime++;
            };
            messageTimer.Start();
        }

        public bool IsTimePassed()
        {
            position.Y -= this.MoveUpSpeed;
            // Rand.Next(-1, 2) returns -1, 0 or 1, so the text shifts by at most one pixel per
            // call.
            int moveLeftRight = Rand.Next(-1, 2);
            position.X += moveLeftRight;

            // An expired message stops its timer, since a running timer keeps it alive.
            if (this.messageTime >= this.Duration)
                messageTimer.Stop();
            // With Duration 2, this becomes true after the second tick, about two seconds after
            // construction.
            return this.messageTime >= this.Duration;
        }
    }
}
