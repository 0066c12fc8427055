/*
 * Stand-in for SetSystemTime of the Windows kernel32.dll, which LocalTimeUtil calls and these
 * Linux machines don't have. The machine's clock is not ours to change: this writes the UTC time
 * it was given to standard error and returns 1 (success). The build compiles it into
 * libkernel32.dll.so, which .NET's loader finds for DllImport("kernel32.dll").
 */
#include <stdio.h>

/* The Win32 SYSTEMTIME layout: eight 16-bit fields. */
typedef struct
{
    unsigned short wYear;
    unsigned short wMonth;
    unsigned short wDayOfWeek;
    unsigned short wDay;
    unsigned short wHour;
    unsigned short wMinute;
    unsigned short wSecond;
    unsigned short wMilliseconds;
} SYSTEMTIME;

int SetSystemTime(const SYSTEMTIME *lpSystemTime)
{
    fprintf(stderr, "SetSystemTime: %04u-%02u-%02u %02u:%02u:%02u.%03u UTC\n",
            lpSystemTime->wYear, lpSystemTime->wMonth, lpSystemTime->wDay,
            lpSystemTime->wHour, lpSystemTime->wMinute, lpSystemTime->wSecond,
            lpSystemTime->wMilliseconds);
    return 1;
}
