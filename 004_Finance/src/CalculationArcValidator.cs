/*
 * Checks one calculation arc against the XBRL instance or inline XBRL document given to the base
 * adapter, and records each problem with AddError instead of throwing. It reports missing from or
 * to locators and a zero weight. When the arcrole matches the summation token, it also looks at
 * every from/to concept pair and reports concepts that are not numeric and balance types that
 * disagree with the sign of the weight. The constructors only store the arc, and
 * ValidateCalculationArc does the checking.
 */
using System;
using System.Collections.Generic;

using Aspose.Finance.Xbrl;
using Aspose.Finance.Xbrl.Inline;
using Aspose.Finance.Xbrl.Validator;

internal sealed class CalculationArcValidator : XbrlDocumentAdapter
{
	/// <summary>
	/// The arc under test, set by either constructor and read by ValidateCalculationArc.
	/// </summary>
	private CalculationArc calculationArc;

	public CalculationArcValidator(XbrlInstance xbrlObj, CalculationArc arc) : base(xbrlObj)
	{
		calculationArc = arc;
	}

	public CalculationArcValidator(InlineXbrlDocument inlineXbrlObj, CalculationArc arc) : base(inlineXbrlObj)
	{
		calculationArc = arc;
	}

	/// <summary>
	/// The checks are independent: each one adds its own error and carries on, so one arc can
	/// produce several errors in a single call.
	/// </summary>
	internal void ValidateCalculationArc()
	{
		List<LocatorElement> fromLocs = calculationArc.GetFromLocs();
		if (fromLocs == null || fromLocs.Count == 0)
		{
			string errorMessage = StringTable2.fmp(1901471276) + calculationArc.From + StringTable2.fmp(1901471176) + calculationArc.To + StringTable2.fmp(1901471221);
			AddError(new ArcValidationError(ValidationErrorCode.CalculationArcFromNotFound, errorMessage, calculationArc));
		}
		List<LocatorElement> toLocs = calculationArc.GetToLocs();
		if (toLocs == null || toLocs.Count == 0)
		{
			string errorMessage = StringTable2.fmp(1901471276) + calculationArc.From + StringTable2.fmp(1901471176) + calculationArc.To + StringTable2.fmp(1901471121);
			AddError(new ArcValidationError(ValidationErrorCode.CalculationArcToNotFound, errorMessage, calculationArc));
		}
		if (calculationArc.Weight == 0m)
		{
			string errorMessage = StringTable2.fmp(1901471276) + calculationArc.From + StringTable2.fmp(1901471176) + calculationArc.To + StringTable2.fmp(1901471115);
			AddError(new ArcValidationError(ValidationErrorCode.CalculationArcZeroWeight, errorMessage, calculationArc));
		}
		// Every from-locator is paired with every to-locator, so 2 from and 3 to locators give 6
		// comparisons and up to 6 errors of each kind.
		if (calculationArc.Arcrole.Equals(XbrlNames2.XbrlToken16))
		{
			foreach (LocatorElement fromLoc in fromLocs)
			{
				foreach (LocatorElement toLoc in toLocs)
				{
					// Both concepts are looked up again for each pair, and a pair is skipped
					// silently when either locator resolves to no concept.
					Concept concept = FindConceptByLoc(fromLoc);
					Concept concept2 = FindConceptByLoc(toLoc);
					if (concept != null && concept2 != null)
					{
						if (!concept.IsNumericType() || !concept2.IsNumericType())
						{
							string text = StringTable2.fmp(1901471276) + calculationArc.From + StringTable2.fmp(1901471176) + calculationArc.To + StringTable2.fmp(1901471060);
							AddError(new ArcValidationError(ValidationErrorCode.CalculationArcSummationItemNonNumeric, text, calculationArc));
						}
						ElementBalanceType balanceType = concept.BalanceType;
						ElementBalanceType balanceType2 = concept2.BalanceType;
						// The sign check runs only when both concepts declare a balance; if either
						// has None, no balance error can arise.
						if (balanceType != ElementBalanceType.None && balanceType2 != ElementBalanceType.None)
						{
							// Equal balances need a positive weight and different balances need a
							// negative one. For example, debit to debit with weight -1 is flagged,
							// and debit to credit with weight 1 is flagged. A zero weight passes
							// this test because it was already reported above.
							if ((balanceType == balanceType2 && calculationArc.Weight < 0m) || (balanceType != balanceType2 && calculationArc.Weight > 0m))
							{
								string message = StringTable2.fmp(1901471276) + calculationArc.From + StringTable2.fmp(1901471176) + calculationArc.To + StringTable2.fmp(1901470989) + calculationArc.Weight + StringTable2.fmp(1901471014) + Enum.GetName(typeof(ElementBalanceType), balanceType) + StringTable2.fmp(1901470912) + Enum.GetName(typeof(ElementBalanceType), balanceType2) + StringTable2.fmp(1901581401);
								AddError(new ArcValidationError(ValidationErrorCode.CalculationArcIllegalBalancecWeight, message, calculationArc));
							}
						}
					}
				}
			}
		}
	}
}
