/*
 * COM-visible get and set access to a timeout held as a TimeSpan.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersionAttribute(ComVersion.Version3)]
internal interface ITimeoutSettings
{
	TimeSpan GetTimeout();
	void SetTimeout(TimeSpan value);
}
