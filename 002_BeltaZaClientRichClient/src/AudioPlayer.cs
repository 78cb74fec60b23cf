using System.Media;

namespace BeltaZaAudio
{
    /// <summary>
    /// Plays an alert tone file through System.Media.SoundPlayer, which plays PCM wave files.
    /// Play returns at once and the sound plays in the background; without a sound device
    /// nothing is heard.
    /// </summary>
    public class AudioPlayer
    {
        private SoundPlayer player;
        private int masterVolume = 1000;

        /// <summary>
        /// 0 to 1000, where 1000 is full. SoundPlayer has no volume of its own, so the tone plays
        /// at the system volume.
        /// </summary>
        public int MasterVolume
        {
            get { return masterVolume; }
            set { masterVolume = value; }
        }

        /// <summary>
        /// Opens the file at the full path given, closing any file opened before.
        /// </summary>
        public void Open(string path)
        {
            this.Close();
            player = new SoundPlayer(path);
        }

        /// <summary>
        /// Plays the opened file once, or over and over until Close when loop is set.
        /// </summary>
        public void Play(bool loop)
        {
            if (loop)
            {
                player.PlayLooping();
            }
            else
            {
                player.Play();
            }
        }

        /// <summary>
        /// Stops the sound and releases the file. Nothing happens when no file is open.
        /// </summary>
        public void Close()
        {
            if (player != null)
            {
                player.Stop();
                player.Dispose();
                player = null;
            }
        }
    }
}
