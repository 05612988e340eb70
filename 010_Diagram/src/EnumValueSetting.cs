/*
 * Stores a Visio section type and an integer value in a bounds object's width and top, reporting
 * zero priority, hidden and disabled.
 */
using System.Runtime.CompilerServices;

internal sealed class EnumValueSetting : BoundsBase
{
	public EnumValueSetting(VisioSectionType sectionType, int value)
	{
		// Width holds the enum's integer value, so readers must cast it back to the section type.
		this.SetWidth((int)sectionType);
		this.SetTop(value);
	}

	[SpecialName]
	public override int GetPriority()
	{
		return 0;
	}

	[SpecialName]
	public override bool IsVisible()
	{
		return false;
	}

	[SpecialName]
	public override bool IsEnabled()
	{
		return false;
	}
}
