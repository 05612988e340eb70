/*
 * Lets callers read, write, count and serialize CFF strings by string ID through the
 * StringIndexDataProvider interface. Most members forward to the wrapped NameTable, but AddString
 * goes through CffFontUtil.GetStringId with the owning font.
 */
using Aspose.Font;
using Aspose.Font.Cff;
using Aspose.Font.CffDataProviders;

internal sealed class CffStringIndex : StringIndexDataProvider
{
	private NameTable stringIndex;

	private CffFont font;

	/// <summary>
	/// The index is used directly as the string ID for both reading and writing.
	/// </summary>
	public override string this[int i]
	{
		get
		{
			return GetString(i);
		}
		set
		{
			SetString(value, i);
		}
	}

	public override int Count => stringIndex.GetCount();

	public CffStringIndex(NameTable stringIndex, CffFont cffFont)
	{
		this.stringIndex = stringIndex;
		font = cffFont;
	}

	public override void AddString(string str)
	{
		// The ID that GetStringId returns is discarded.
		CffFontUtil.GetStringId(font, str);
	}

	public override string GetString(int sid)
	{
		return stringIndex.GetString(sid);
	}

	public override void RemoveString(int sid)
	{
		stringIndex.AppendNumber(sid);
	}

	public override void SetString(string str, int sid)
	{
		stringIndex.SetString(str, sid);
	}

	public override byte[] GetRawBytes()
	{
		return stringIndex.GetSerializedBytes();
	}
}
