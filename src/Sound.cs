/*
 * Plays the game's sound effects through Windows Media Player COM objects. The players are static,
 * so they are created once and every Sound instance controls the same ones. Each constructor call
 * points them at their files and sets looping and volume. PlaySound maps a name to a player and
 * starts it.
 */
using WMPLib;

namespace RE_RE
{
    public class Sound
    {
        public static WindowsMediaPlayerClass Hit { get; } = new WindowsMediaPlayerClass();
        public static WindowsMediaPlayerClass Hurt { get; } = new WindowsMediaPlayerClass();
        public static WindowsMediaPlayerClass Explosion { get; } = new WindowsMediaPlayerClass();
        public static WindowsMediaPlayerClass HitRook { get; } = new WindowsMediaPlayerClass();
        public static WindowsMediaPlayerClass ShootDMonster { get; } = new WindowsMediaPlayerClass();
        public static WindowsMediaPlayerClass MainTheme { get; } = new WindowsMediaPlayerClass();
        public static WindowsMediaPlayerClass SlimeCharging { get; } = new WindowsMediaPlayerClass();

        bool mute = false;

        public Sound()
        {
            Hit.URL = "Sounds/Hit.wav";
            Hurt.URL = "Sounds/Hurt.wav";
            Explosion.URL = "Sounds/Explosion.wav";
            HitRook.URL = "Sounds/Hit_Rook.wav";
            ShootDMonster.URL = "Sounds/Shoot_DMonster.wav";
            MainTheme.URL = "Sounds/MainTheme.wav";
            // MainTheme repeats until it is stopped.
            MainTheme.setMode("loop", true);
            SlimeCharging.URL = "Sounds/Slime_Charging.wav";
            // Windows Media Player volume runs from 0 to 100, so 40 plays the slime sound below
            // full volume.
            SlimeCharging.volume = 40;

            // When mute is true, every player is set to volume 0, overriding the 40 set above.
            if (mute)
            {
                Hit.volume = 0;
                Hurt.volume = 0;
                HitRook.volume = 0;
                ShootDMonster.volume = 0;
                MainTheme.volume = 0;
                SlimeCharging.volume = 0;
                Explosion.volume = 0;
            }
        }

        /// <summary>
        /// The name must match a case label exactly; for example "HitRook", not the file name
        /// "Hit_Rook". Any other string throws ArgumentException.
        /// </summary>
        public void PlaySound(string name)
        {
            switch (name)
            {
                case "Hit":
                    Hit.controls.play();
                    break;
                case "Hurt":
                    Hurt.controls.play();
                    break;
                case "Explosion":
                    Explosion.controls.play();
                    break;
                case "HitRook":
                    HitRook.controls.play();
                    break;
                case "ShootDMonster":
                    ShootDMonster.controls.play();
                    break;
                case "MainTheme":
                    MainTheme.controls.play();
                    break;
                case "SlimeCharging":
                    SlimeCharging.controls.play();
                    break;
                default:
                    throw new System.ArgumentException();
            }
        }
    }
}
