/*
 * COM-visible getter and setter pair for a TimeSpan timeout value.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceKind(VersionLevel.ProviderDefined)]
internal interface ITimeoutSettings
{
    TimeSpan GetTimeout();
    void SetTimeout(TimeSpan timeout);
}
