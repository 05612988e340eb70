/*
 * Pairs a description string with an XBRL Context and, in the constructor, reduces the context's
 * period to one date that GetPeriodDate returns.
 */
using Aspose.Finance.Xbrl;
using System;
using System.Runtime.CompilerServices;

internal sealed class ContextEntry : ElementBase
{
	internal static readonly string PeriodToken = StringTable2.fmp(1901544272);

	private Context context;

	private string description;

	/// <summary>
	/// Stays MinValue when the context has no period or a period type other than Forever, Instant
	/// or Duration.
	/// </summary>
	private DateTime periodDate = DateTime.MinValue;

	public ContextEntry(string str, Context context) : base(ElementBase.One)
	{
		this.context = context;
		description = str;
		if (this.context.Period != null)
		{
			if (this.context.Period.PeriodType == ContextPeriodType.Forever)
			{
				// Forever becomes MaxValue, which is later than any instant or duration end date.
				periodDate = DateTime.MaxValue;
				return;
			}
			if (this.context.Period.PeriodType == ContextPeriodType.Instant)
			{
				periodDate = this.context.Period.InstantDate;
				return;
			}
			if (this.context.Period.PeriodType == ContextPeriodType.Duration)
			{
				// A duration is represented only by its end date.
				periodDate = this.context.Period.PeriodEndDate;
			}
		}
	}

	internal DateTime GetPeriodDate()
	{
		return periodDate;
	}

	[SpecialName]
	public override string GetDescription()
	{
		return description;
	}
}
