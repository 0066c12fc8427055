/*
 * Sets the operating system clock from a DateTime: the value is converted to UTC, each date and
 * time part is copied into a SYSTEMTIME structure, and the structure is passed to the Windows
 * SetSystemTime call.
 */
namespace SecsGem.Core.Utility
{
    #region Using Directives

    using System;
    using System.Runtime.InteropServices;

    #endregion Using Directives

    public class LocalTimeUtil
    {
        #region Public Methods and Operators

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool SetSystemTime(ref SYSTEMTIME lpSystemTime);

        public static void SetLocalTime(DateTime currentTime)
        {
            // SetSystemTime expects UTC, so the given time is read as this machine's local time and
            // converted; e.g. 10:00 given in a zone eight hours ahead of UTC becomes 02:00 UTC.
            DateTime systemTime = currentTime.ToUniversalTime();
            // wDayOfWeek stays zero, which SetSystemTime ignores; only the date, time and
            // millisecond fields are filled.
            SYSTEMTIME sysTime = new SYSTEMTIME();
            sysTime.wYear = (short)systemTime.Year;
            sysTime.wMonth = (short)systemTime.Month;
            sysTime.wDay = (short)systemTime.Day;
            sysTime.wHour = (short)systemTime.Hour;
            sysTime.wMinute = (short)systemTime.Minute;
            sysTime.wSecond = (short)systemTime.Second;
            sysTime.wMilliseconds = (short)systemTime.Millisecond;
            SetSystemTime(ref sysTime);
        }

        #endregion Methods

        /// <summary>
        /// The fields are declared in the Win32 SYSTEMTIME order of eight 16-bit values, and the
        /// sequential struct layout relies on that order when the structure is passed by reference.
        /// </summary>
        public struct SYSTEMTIME
        {
            #region Fields

            public short wYear;

            public short wMonth;

            public short wDayOfWeek;

            public short wDay;

            public short wHour;

            public short wMinute;

            public short wSecond;

            public short wMilliseconds;

            #endregion Fields
        }
    }
}
