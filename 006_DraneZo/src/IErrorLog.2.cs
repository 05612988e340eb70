/*
 * Extends LogBase with fatal and error entries that take string details, and with fatal, error and
 * warning variants that take an Exception.
 */
using System;
using System.Data.Common;
using System.Runtime.CompilerServices;

internal interface IErrorLog : LogBase
{
    void Fatal(object sender, string message, string details);
    void Error(object sender, string message, string details);
    void FatalException(object sender, string message, Exception ex);
    void ErrorException(object sender, string message, Exception ex);
    void WarningException(object sender, string message, Exception ex);
}
