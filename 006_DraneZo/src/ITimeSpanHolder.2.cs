/*
 * Gets and sets a TimeSpan, and marks the interface ComVisible and JsAccess Exposed.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Exposed)]
internal interface ITimeSpanHolder
{
	TimeSpan GetTimeSpan();

	void SetTimeSpan(TimeSpan value);
}
