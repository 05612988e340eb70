using System.Diagnostics.CodeAnalysis;

internal abstract class NumberingBase : TreeNodeBase
{
	protected ITimingValues initialPageNumber;
	protected int forcePageCount;
	private string format;
	private int letterValue;
	private char groupingSeparator;
	private int groupingSize;
	private ITimingValues referenceOrientation;
	private string language;
	private string wrapper;
	private string numberConversionFeatures;
	private StringLookup2 formatter;
	protected int currentValue;
	
	public override void ReadIdentity(ParseContext context)
	{
		base.ReadIdentity(context);
		initialPageNumber = context.GetProperty(PropertyId.PR_INITIAL_PAGE_NUMBER).GetNumeric();
		forcePageCount = context.GetProperty(PropertyId.PR_FORCE_PAGE_COUNT).GetCount();
		format = context.GetProperty(PropertyId.PR_FORMAT).GetString();
		letterValue = context.GetProperty(PropertyId.PR_LETTER_VALUE).GetCount();
		groupingSeparator = context.GetProperty(PropertyId.PR_GROUPING_SEPARATOR).GetCharacter();
		groupingSize = (int)context.GetProperty(PropertyId.PR_GROUPING_SIZE).GetNumber();
		referenceOrientation = context.GetProperty(PropertyId.PR_REFERENCE_ORIENTATION).GetNumeric();
		language = context.GetProperty(PropertyId.PR_LANGUAGE).GetString();
		wrapper = context.GetProperty(PropertyId.FO_WRAPPER).GetString();
		numberConversionFeatures = context.GetProperty(PropertyId.PR_X_NUMBER_CONVERSION_FEATURES).GetString();
	}

	internal override void RegisterIdentity()
	{
		// Must run after ReadIdentity, because it uses the format fields read there.
		formatter = new StringLookup2(format, groupingSeparator, groupingSize, letterValue, numberConversionFeatures, language, wrapper);
	}
	
	public void UpdateCurrentValue()
	{
		int kind = 0;
		// A nonzero count selects auto numbering from the parent's page number plus one; otherwise
		// the explicit number is used.
		if (initialPageNumber.GetCount() != 0) {
			currentValue = GetContainingBlock().GetPageNumber() + 1;
			kind = initialPageNumber.GetCount();
			// Kind 11 forces an odd number: page 4 becomes 5.
			if (kind == 11) {
				if (currentValue % 2 == 0) {
					currentValue++;					
				}				
			}
			else if (kind == 10)
			{
				if (currentValue % 2 == 1)
				{
					currentValue++;
				}
			} 
		}
		else {
			int value = initialPageNumber.GetSlot();
			// An explicit number that is zero or negative falls back to 1.
			currentValue = ((value <= 0) ? 1 : value);
		}
	}

	public int GetCurrentValue()
	{
		return currentValue;
	}

	public string FormatValue(int value)
	{
		return formatter.LookupString(value);
	}

	public override Expression2 GetContainingBlock()
	{
		return (Expression2)GetParentNode();
	}

	public int GetForcePageCount()
	{
		return forcePageCount;
	}

	public ITimingValues GetInitialPageNumber()
	{
		return initialPageNumber;
	}

	public virtual int GetReferenceOrientation()
	{
		return referenceOrientation.GetSlot();
	}
}
