/*
 * Abstract base for report elements configured from a ChainedScope. The settings method reads
 * style, position, label, format and alignment from numbered scope entries and substitutes the
 * subclass's default label when none is given. It reports through bpck() when a reserved name is
 * used as a non-default label, or when the style's primary or secondary totals are nonzero.
 * Subclasses supply bounds and the default label. The Lookup helpers forward to the owner viewed
 * as a MasterReference.
 */
using System;
using System.Drawing;
using System.Linq;

internal abstract class ReportElement : ElementBase4
{
	private SymbolStyle symbolStyle;

	private int left;

	private int top;

	private string label;

	private INumericValue2 formatValue;

	private EdgeKind alignment;

	protected MasterReference context;

	public abstract RectangleF GetBounds(BoxContext boxContext);

	internal abstract string GetDefaultLabel();

	protected ReportElement(Context owner)
		: base(owner)
	{
		// The cast throws InvalidCastException when the owner is not a MasterReference, so
		// construction fails for any other Context.
		context = (MasterReference)(object)owner;
	}

	public override void __n19edaee0f04be08430b5e527(ChainedScope scope)
	{
		symbolStyle = scope.GetIcw();
		left = scope.Lookup(87).Count();
		top = scope.Lookup(169).Count();
		label = scope.Lookup(199).__n98cb7c69fdf47356fbd786d7();
		formatValue = scope.Lookup(197).__n25955c97828bb95f33ae177a();
		alignment = EdgeKind.FromCode(scope.Lookup(267).Count());
		if (string.IsNullOrEmpty(label))
		{
			label = GetDefaultLabel();
		}
		else if (IsReservedName(GetLabel()) && !GetLabel().Equals(GetDefaultLabel()))
		{
			bpck().__n655b0a7b4d482e2e5bbeab74(this, bpcv(), label, bpce());
		}
		// Runs independently of the label checks, so one element can be reported twice.
		if (GetSource().TotalSecondary(bLandscape: false, null) != 0 || GetSource().TotalPrimary(bLandscape: false, null) != 0)
		{
			bpck().__n1fbcce599d88acc191efe8d5(this, bpcv(), label, bIncludeInResourceDependencies: true, bpce());
		}
	}

	internal override void ApplyCommand(IRange range, string name, string value)
	{
		// Only the "ID" command is handled, and other names are ignored.
		if ("ID".Equals(name))
		{
			bpcn(range, name, value);
		}
	}

	protected bool IsReservedName(string name)
	{
		// Uses exact, case-sensitive comparison against six names, one of them taken from the
		// string table. A match on any of them returns true.
		if (!name.Equals("PSData") && !name.Equals("PageMap") && !name.Equals("PageFrameID") && !name.Equals("PictureFormat") && !name.Equals(StringTable5.Lookup(-844659986)))
		{
			return name.Equals("SegmentFrameID");
		}
		return true;
	}

	protected LengthValue2 LookupFirst(int index)
	{
		return context.edrm(index);
	}

	protected LengthValue2 LookupSecond(int index)
	{
		return context.edrn(index);
	}

	public override bool IsVisible()
	{
		return true;
	}

	protected ReportElement LookupParent(int index)
	{
		return context.edro(index);
	}

	public SymbolStyle GetSource()
	{
		return symbolStyle;
	}

	public string GetLabel()
	{
		return label;
	}

	public int GetTop()
	{
		return top;
	}

	public int GetLeft()
	{
		return left;
	}

	public int GetFormatKind()
	{
		return formatValue.Offset();
	}

	public EdgeKind GetAlignment()
	{
		return alignment;
	}
}
