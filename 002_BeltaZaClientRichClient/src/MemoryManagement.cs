using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BeltaZa.Client.RichClient
{
    /// <summary>
    /// Frees memory after the browser pages have been closed.
    /// </summary>
    internal static class MemoryManagement
    {
        [DllImport("kernel32.dll")]
        private static extern bool SetProcessWorkingSetSize(IntPtr process, IntPtr minimumWorkingSetSize, IntPtr maximumWorkingSetSize);

        /// <summary>
        /// Collects the garbage, running the finalizers of what is collected.
        /// </summary>
        public static void Flush()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Collects the garbage and, on Windows, hands the pages the process no longer uses back to the
        /// system by trimming its working set. Other systems reclaim them themselves.
        /// </summary>
        public static void FlushProcess()
        {
            Flush();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                TrimWorkingSet();
            }
        }

        private static void TrimWorkingSet()
        {
            using (Process process = Process.GetCurrentProcess())
            {
                // Passing -1 for both sizes removes as many pages as possible from the working set.
                SetProcessWorkingSetSize(process.Handle, (IntPtr)(-1), (IntPtr)(-1));
            }
        }
    }
}
