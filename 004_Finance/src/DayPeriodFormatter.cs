/*
 * Appends one of two fixed texts for a time of day: hours 0 to 11 give the morning text and hours
 * 12 to 23 the afternoon text, ignoring the numeric value.
 */
using System;
using System.Text;

internal sealed class DayPeriodFormatter : DecoratedTextElement
{
	private string morningText;

	private string afternoonText;

	internal DayPeriodFormatter(ColorParser parser, string format, string text, string morningText, string afternoonText) : base(parser, format, text)
	{
		this.morningText = morningText;
		this.afternoonText = afternoonText;
	}

	protected override void AppendBody(SectionMarkerSettings settings, DateTime time, double value, StringBuilder builder)
	{
		if (time.Hour < 12)
		{
			builder.Append(this.morningText);
			return;
		}
		builder.Append(this.afternoonText);
	}
}
