// Stand-in for WMPLib, the COM interop of Windows Media Player, which has no build off Windows.
// It holds only the members that src/Sound.cs calls and plays the file at URL through
// System.Media.SoundPlayer, looping when the "loop" mode is on.
using System.Media;

namespace WMPLib
{
    public class WindowsMediaPlayerClass
    {
        private bool loop;

        public WindowsMediaPlayerClass()
        {
            controls = new MediaControls(this);
        }

        public string URL { get; set; }
        public int volume { get; set; } = 100;
        public MediaControls controls { get; }

        public void setMode(string mode, bool on)
        {
            if (mode == "loop")
                loop = on;
        }

        public class MediaControls
        {
            private readonly WindowsMediaPlayerClass player;
            private SoundPlayer sound;

            public MediaControls(WindowsMediaPlayerClass player)
            {
                this.player = player;
            }

            /// <summary>
            /// Starts the file at the player's URL again from its beginning.
            /// </summary>
            public void play()
            {
                sound?.Stop();
                sound = new SoundPlayer(player.URL);
                if (player.loop)
                    sound.PlayLooping();
                else
                    sound.Play();
            }
        }
    }
}
