using System;
using System.Runtime.InteropServices;

namespace CyvoToPair.Utils
{
    /// <summary>
    /// Keeps the system (and, when asked, the display) awake through kernel32's
    /// SetThreadExecutionState. Off Windows there is no kernel32, so both calls do nothing.
    /// </summary>
    public static class SystemSleepManagement
    {
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;
        private const uint ES_DISPLAY_REQUIRED = 0x00000002;
        private const uint ES_CONTINUOUS = 0x80000000;

        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint esFlags);

        public static void PreventSleep(bool includeDisplay)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            uint flags = ES_CONTINUOUS | ES_SYSTEM_REQUIRED;
            if (includeDisplay)
            {
                flags |= ES_DISPLAY_REQUIRED;
            }
            SetThreadExecutionState(flags);
        }

        public static void ResotreSleep()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            SetThreadExecutionState(ES_CONTINUOUS);
        }
    }
}
