/*
 * Holds a WhintType and four texts through plain accessors. GetSurfaces shows them as ngm entries
 * in a fixed order: the type first, built with ngm.dosq, then the four texts, each under its own
 * string-table label. GetBrushes has nothing to give.
 */
using Aspose.Doc.ML;
using System.Collections.Generic;

internal sealed class WhintDescriptor : ISurfaceProvider
{
	private WhintType whintType;

	private string primaryText;

	private string secondaryText;

	private string tertiaryText;

	private string quaternaryText;

	public WhintType GetWhintType()
	{
		return whintType;
	}

	public void SetWhintType(WhintType value)
	{
		whintType = value;
	}

	public string GetPrimaryText()
	{
		return primaryText;
	}

	public void SetPrimaryText(string value)
	{
		primaryText = value;
	}

	public string GetSecondaryText()
	{
		return secondaryText;
	}

	public void SetSecondaryText(string value)
	{
		secondaryText = value;
	}

	public string GetTertiaryText()
	{
		return tertiaryText;
	}

	public void SetTertiaryText(string value)
	{
		tertiaryText = value;
	}

	public string GetQuaternaryText()
	{
		return quaternaryText;
	}

	public void SetQuaternaryText(string value)
	{
		quaternaryText = value;
	}

	/// <summary>
	/// A new array is built on each call, and texts that were never set go in as null.
	/// </summary>
	public ngm[] GetSurfaces()
	{
		List<ngm> list = new List<ngm>();
		list.Add(ngm.dosq(StringTable.amnu(-293229205), whintType));
		list.Add(new ngm(StringTable.amnu(-293229186), primaryText));
		list.Add(new ngm(StringTable.amnu(-293229198), secondaryText));
		list.Add(new ngm(StringTable.amnu(-293229178), tertiaryText));
		list.Add(new ngm(StringTable.amnu(-293229163), quaternaryText));
		return list.ToArray();
	}

	public xue[] GetBrushes()
	{
		// Always a new, empty array, never null.
		return new xue[0];
	}
}
