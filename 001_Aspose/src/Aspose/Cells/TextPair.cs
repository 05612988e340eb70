/*
 * Holds a name and a secondary name that can be copied from another pair or reset to fixed
 * string-table values.
 */
namespace Aspose.Cells;

internal sealed class TextPair
{
	internal string name;

	internal string secondaryName;

	/// <summary>
	/// Only null counts as empty, so an empty string does not.
	/// </summary>
	internal bool IsNameEmpty()
	{
		return name == null;
	}

	internal void CopyFrom(TextPair source, CopyOptions copyOptions)
	{
		name = source.name;
		secondaryName = source.secondaryName;
	}

	internal void ResetSecondaryName()
	{
		secondaryName = StringTable.xjd(-300961224);
	}

	internal void ResetToDefaults()
	{
		name = StringTable.xjd(-300958441);
		secondaryName = StringTable.xjd(-300960811);
	}
}
