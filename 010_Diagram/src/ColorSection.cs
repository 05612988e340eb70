using System;

/// <summary>
/// Summary description for ColorSection.
/// </summary>
internal sealed class ColorSection : LabeledIntToken
{
	#region constructor ColorSection.ColorSection

	/// <summary>
	/// The type code below overrides the base default for this section only.
	/// </summary>
	public ColorSection()
		:base(3,
		StringTable.GetString2(-231423650),
		1073741955)
	{
	}

	#endregion

	#region method ColorSection.TypeCode

	protected override byte TypeCode()
	{
		return 122;
	}

	#endregion

}//class ColorSection
