/*
 * Declares integer-backed enums for log file kinds, registry hives and value kinds, and one- to
 * three-year code periods. Their explicit values fix how stored integers cast back to members.
 */
using System;

namespace Common
{
    public enum LogFile : int
    {
        Trace = 0,
        Warning = 1,
        Error = 2,
        SQL = 3,
    }

    /// <summary>
    /// Numbered 0 to 6 in declaration order.
    /// </summary>
    public enum RegDomain : int
    {
        ClassesRoot = 0,
        CurrentUser = 1,
        LocalMachine = 2,
        User = 3,
        CurrentConfig = 4,
        DynDa = 5,
        PerformanceData = 6,
    }

    public enum RegValueKind : int
    {
        Unknown = 0,
        String = 1,
        ExpandString = 2,
        Binary = 3,
        DWord = 4,
        MultiString = 5,
        QWord = 6,
    }

    public enum UseCodeTimeType : int
    {
        UseCodeOneYear = 1,
        UseCodeTwoYear = 2,
        UseCodeThreeYear = 3,
    }
}
