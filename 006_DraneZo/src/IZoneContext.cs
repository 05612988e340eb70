/*
 * Context with command bindings and a settable time zone, which can configure a document context.
 */
using System;
using System.Collections.Generic;

internal interface IZoneContext
{
	IList<CommandBinderBase> GetBindings();

	TimeZoneInfo GetTimeZone();

	void SetTimeZone(TimeZoneInfo timeZone);

	void Configure(IDocumentContext context);
}
