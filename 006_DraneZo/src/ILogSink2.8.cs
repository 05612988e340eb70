/*
 * COM-visible log sink. LogInfo and LogWarning take two name strings, while LogError, LogFatal and
 * LogTrace take an Exception instead.
 */
using System;
[System.Runtime.InteropServices.ComVisible(true)]
[pmt(kar.All)]
interface ILogSink2 : ras
{
    void LogInfo(object controlObject, string modelName, string modelObjectName);
    void LogWarning(object controlObject, string modelName, string modelObjectName);
    void LogError(object controlObject, string modelName, Exception ex);
    void LogFatal(object controlObject, string modelName, Exception ex);
    void LogTrace(object controlObject, string modelName, Exception ex);
}
