/*
 * Holds bindable targets and a settable time zone, and converts a context to a script engine.
 */
using System;
using System.Collections.Generic;

internal interface IScheduleHolder
{
	IList<BindableTarget> GetTargets();

	TimeZoneInfo GetTimeZone();

	void SetTimeZone(TimeZoneInfo value);

	IScriptEngine Convert(ResolveContext context);
}
