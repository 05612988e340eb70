/*
 * Extension methods on IScheduler that each forward one fixed kind of log event to ccbp, ccbq or
 * ccbr. Each call pairs a LogCategories value with a message looked up in StringTable5. Callers
 * supply at most a string or an exception, and the class keeps no state.
 */
using System;

using System.Runtime.CompilerServices;

internal static class LoggerExtensions {
    /// <summary>
    /// NoInlining stops the JIT from inlining this wrapper and every other wrapper here, so each
    /// one stays a separate method at run time.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogDebug(this IScheduler logger, string value) {
        // The caller's string becomes the only element of an object array placed after the
        // looked-up message. The exception overloads use the same shape.
        logger.ccbq(LogCategories.cgia, StringTable5.Lookup(-844997947), new object[] { value });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogException(this IScheduler logger, Exception exc) {
        logger.ccbr(LogCategories.cgib, StringTable5.Lookup(-844997901), new object[] { exc });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogSessionStart(this IScheduler logger) {
        logger.ccbr(LogCategories.cgif, StringTable5.Lookup(-844997987));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogSessionEnd(this IScheduler logger) {
        logger.ccbr(LogCategories.cgie, StringTable5.Lookup(-844997809));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogWarning(this IScheduler logger, string value) {
        logger.ccbq(LogCategories.cgic, StringTable5.Lookup(-844997772), new object[] { value });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogWarningException(this IScheduler logger, Exception exc) {
        logger.ccbr(LogCategories.cgid, StringTable5.Lookup(-844997852), new object[] { exc });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogFlush(this IScheduler logger) {
        logger.ccbq(LogCategories.cgig, StringTable5.Lookup(-844997671));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogReset(this IScheduler logger) {
        logger.ccbq(LogCategories.cgih, StringTable5.Lookup(-844997639));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogHeartbeat(this IScheduler logger) {
        logger.ccbr(LogCategories.cgik, StringTable5.Lookup(-844997714));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogCriticalException(this IScheduler logger, Exception exc) {
        logger.ccbr(LogCategories.cgii, StringTable5.Lookup(-844995501), new object[] { exc });
    }

    /// <summary>
    /// Here the caller's text is the message itself, with no table lookup. It shares category cgii
    /// with LogCriticalException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogCritical(this IScheduler logger, string msg) {
        logger.ccbr(LogCategories.cgii, msg);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogFailureDetail(this IScheduler logger, Exception exc) {
        // In this method the exception is its own argument ahead of the message, not an element of
        // an object array.
        logger.ccbr(LogCategories.cgij, exc, StringTable5.Lookup(-844995470));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogErrorDetail(this IScheduler logger, Exception exc) {
        logger.ccbr(LogCategories.cgil, StringTable5.Lookup(-844995559), new object[] { exc });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogProcessStart(this IScheduler logger) {
        // LogProcessStart and LogProcessEnd are the only callers of ccbp and use the same
        // category, so only their looked-up messages tell them apart.
        logger.ccbp(LogCategories.cgin, StringTable5.Lookup(-844995522));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogProcessEnd(this IScheduler logger) {
        logger.ccbp(LogCategories.cgin, StringTable5.Lookup(-844995367));
    }
}
