/*
 * Turns a millisecond count into a DateTime offset from Clock.dofr.
 */
using System;

internal static class TimeExtensions
{
    public static DateTime ToEpochDateTime(this double a) => Clock.dofr.AddMilliseconds(a);
}
