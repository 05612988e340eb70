/*
 * Renders a report definition with data to a TextWriter using a service provider.
 */
using System;
using System.IO;

internal interface IReportRenderer
{
	RenderOutcome Render(ReportDefinition definition, ReportData data, TextWriter writer, IServiceProvider services);
}
