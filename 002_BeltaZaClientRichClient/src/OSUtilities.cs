using System;

namespace BeltaZa.Universal
{
    /// <summary>
    /// Tells which version of Windows the program runs on.
    /// </summary>
    public static class OSUtilities
    {
        public enum OperatingSystem
        {
            Unknown,
            XP,
            Vista,
            Windows7
        }

        /// <summary>
        /// XP for Windows 5.1 and 5.2, Vista for 6.0, Windows7 for 6.1 and later; Unknown for older
        /// Windows and for any other system.
        /// </summary>
        public static OperatingSystem DetermineOS()
        {
            System.OperatingSystem os = Environment.OSVersion;
            if (os.Platform != PlatformID.Win32NT)
            {
                return OperatingSystem.Unknown;
            }
            Version version = os.Version;
            if (version.Major == 5 && version.Minor >= 1)
            {
                return OperatingSystem.XP;
            }
            if (version.Major == 6 && version.Minor == 0)
            {
                return OperatingSystem.Vista;
            }
            if (version.Major >= 6)
            {
                return OperatingSystem.Windows7;
            }
            return OperatingSystem.Unknown;
        }
    }
}
