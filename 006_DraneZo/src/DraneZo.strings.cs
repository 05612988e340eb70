internal sealed partial class ProxyTargetAdapter : IBaseContract, IProxyTarget, IProxyMarker, IProxyLink, ISceneElement, System.IDisposable
{
	[System.Runtime.CompilerServices.SpecialName]
	public int GetDepth()
	{
		// Each accessor in this class re-fetches the object from drtt() on every call and casts it
		// to IProxyTarget, so nothing is cached here. If that object does not implement
		// IProxyTarget, the cast throws InvalidCastException.
		int depth = ((IProxyTarget)drtt()).GetDepth();
		return depth;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetDepth(int value)
	{
		// The setters follow the same pattern and store nothing locally. A value written here is
		// visible only through whatever object drtt() returns at the next read.
		IProxyTarget target = (IProxyTarget)drtt();
		target.SetDepth(value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public Coordinate2 GetOwner2()
	{
		Coordinate2 owner = ((IProxyTarget)drtt()).GetOwner2();
		return owner;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetOwner(Coordinate2 value)
	{
		IProxyTarget target = (IProxyTarget)drtt();
		target.SetOwner(value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool GetIsLocked()
	{
		bool isLocked = ((IProxyTarget)drtt()).GetIsLocked();
		return isLocked;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetIsLocked(bool value)
	{
		IProxyTarget target = (IProxyTarget)drtt();
		target.SetIsLocked(value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetOffset()
	{
		int offset = ((IProxyTarget)drtt()).GetOffset();
		return offset;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetOffset(int value)
	{
		IProxyTarget target = (IProxyTarget)drtt();
		target.SetOffset(value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetWidth()
	{
		int width = ((IProxyTarget)drtt()).GetWidth();
		return width;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetWidth(int value)
	{
		IProxyTarget target = (IProxyTarget)drtt();
		target.SetWidth(value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public Coordinate2 GetHandle()
	{
		Coordinate2 handle = ((IProxyTarget)drtt()).GetHandle();
		return handle;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetHandle(Coordinate2 value)
	{
		IProxyTarget target = (IProxyTarget)drtt();
		target.SetHandle(value);
	}
}

internal sealed class Ascii85DecodeStream : BaseStreamReader, IDecodeStream, IActivatable
{
	/// <summary>
	/// Set once the "~&gt;" terminator has been consumed. After that, ReadByte stops refilling and
	/// reports end of data.
	/// </summary>
	private bool isEndOfData;

	/// <summary>
	/// Holds up to four decoded bytes from the last group, stored as ints in the range 0 to 255.
	/// position and available index into this array.
	/// </summary>
	private int[] decoded = new int[4];
	private int position;
	private int available;
	/// <summary>
	/// Holds the five base-85 characters of the current group. Later steps turn them into digits or
	/// pad them.
	/// </summary>
	private int[] encoded = new int[5];
	private int lineNumber;
	private int previousChar;

	public Ascii85DecodeStream(System.IO.Stream stream)
		: base(stream)
	{
		position = 0;
		available = 0;
		isEndOfData = false;
		previousChar = -1;
		lineNumber = 1;
	}

	public override int ReadByte()
	{
		// Refills only when the decoded buffer is used up. This lets one five-character group
		// serve up to four ReadByte calls.
		if (position >= available)
		{
			if (isEndOfData)
			{
				return -1;
			}
			// A return below zero means the group held no data characters. That can only happen
			// once the terminator has set isEndOfData.
			available = DecodeNextGroup();
			if (available < 0)
			{
				return -1;
			}
			position = 0;
		}
		int num = decoded[position];
		position++;
		return num;
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		int num = 0;
		// Stops at the first end of data. It returns the number of bytes actually copied, which
		// can be less than count.
		for (int i = 0; i < count; i++)
		{
			int num2 = ReadByte();
			if (num2 == -1)
			{
				break;
			}
			num++;
			buffer[offset + i] = (byte)num2;
		}
		return num;
	}

	public int GetLineCount()
	{
		return lineNumber;
	}

	private int DecodeNextGroup()
	{
		int num = 0;
		int num2 = -1;
		// Gathers up to five data characters. Whitespace and line breaks are skipped, so a group
		// may span several lines.
		while (!isEndOfData && num < 5)
		{
			previousChar = num2;
			num2 = base.ReadByte();
			switch (num2)
			{
			case -1:
				// Running out of input before the "~>" terminator is a format error, not a normal
				// end of data.
				throw new DataFormatException(StringTable2.GetString2(-1500185622));
			case 13:
				lineNumber++;
				break;
			case 10:
				// A CR followed by LF counts as one line. The CR has already incremented
				// lineNumber, which starts at 1.
				if (previousChar != 13)
				{
					lineNumber++;
				}
				break;
			case 0:
			case 9:
			case 12:
			case 32:
				break;
			case 122:
				// The 'z' shorthand stands for four zero bytes. It returns 4 directly, without
				// touching encoded.
				decoded[3] = (decoded[2] = (decoded[1] = (decoded[0] = 0)));
				return 4;
			case 126:
				if (base.ReadByte() != 62)
				{
					throw new DataFormatException(StringTable2.GetString2(-1500185722));
				}
				isEndOfData = true;
				break;
			default:
				encoded[num] = num2;
				num++;
				break;
			}
		}
		if (num > 0)
		{
			// A short final group is padded with the highest digit, 84. Each real character has 33
			// subtracted to give its digit. For example, "!!!!\"" gives the digits 0,0,0,0,1,
			// which decode to the bytes 0,0,0,1.
			for (int i = 0; i < encoded.Length; i++)
			{
				if (i >= num)
				{
					encoded[i] = 84;
				}
				else
				{
					encoded[i] -= 33;
				}
			}
			// Combines the five digits positionally, with the most significant digit first. The
			// result is masked to 32 bits before it is split into four bytes, high byte first.
			long value = (encoded[0] * Ascii85Powers.gdra + encoded[1] * Ascii85Powers.gdqz + encoded[2] * Ascii85Powers.gdqy + encoded[3] * 85L + encoded[4]) & 0xFFFFFFFFL;
			decoded[0] = (int)(value >> 24 & 0xFF);
			decoded[1] = (int)(value >> 16 & 0xFF);
			decoded[2] = (int)(value >> 8 & 0xFF);
			decoded[3] = (int)(value & 0xFF);
		}
		// n data characters yield n-1 bytes. A full group gives 4, a two-character tail gives 1,
		// and no characters gives -1.
		return num - 1;
	}

	public bool wEvqIwq0cUCapUboK4mCS0()
	{
		// When the wrapped stream can answer this itself, the call is delegated to it. Otherwise
		// every path returns true.
		if (base.gmcn is IActivatable)
		{
			return ((IActivatable)base.gmcn).wEvqIwq0cUCapUboK4mCS0();
		}
		if (isEndOfData)
		{
			return true;
		}
		((BaseStreamReader)base.gmcn).VxODqejD0WChqW3ful6dMCVKcDsZ(4);
		int num2 = -1;
		// Reads four characters, but line breaks are not counted, because num is decremented for
		// each one. A '~' among the first three counted characters must be followed by '>'.
		for (int num = 0; num < 4; num++)
		{
			num2 = base.ReadByte();
			if (num2 == 13 || num2 == 10)
			{
				num--;
				continue;
			}
			if (num2 == 126 && num < 3)
			{
				if (base.ReadByte() != 62)
				{
					throw new DataFormatException(StringTable2.GetString2(-1500185722));
				}
				((BaseStreamReader)base.gmcn).ZRic4GbXJGOu();
				return true;
			}
		}
		((BaseStreamReader)base.gmcn).vm77TP8XpTQjwZmFq2WYUSBgVoqrE();
		return true;
	}

	public override void Flush()
	{
		// Drains the remaining encoded data by decoding until the terminator. If the terminator is
		// missing, DecodeNextGroup throws at end of input rather than looping forever.
		while (!isEndOfData)
		{
			ReadByte();
		}
		if (base.gmcn is IActivatable)
		{
			base.gmcn.Flush();
		}
	}
}

internal static class FolderIndexBuilder
{
	public static void WriteFolderIndex(IFolderSource source, bool flag)
	{
		// The root listing is written first with an empty folder path. Then a page is written for
		// each node whose entries report a count above zero.
		WriteIndexPage(source, source.cwgf(), string.Empty, flag);
		System.Collections.Generic.List<FolderNode> list = new System.Collections.Generic.List<FolderNode>();
		foreach (FolderNode item in source.cwge())
		{
			if (item.axgw().cyph() > 0)
			{
				list.Add(item);
			}
		}
		// The qualifying nodes are collected before any page is written. Index nodes that
		// WriteIndexPage adds to the same collection are therefore not picked up in this pass.
		foreach (FolderNode item2 in list)
		{
			WriteIndexPage(source, item2.axgw(), item2.axgp(), flag);
		}
	}

	private static void WriteIndexPage(IFolderSource source, IFolderEntries entries, string folderPath, bool flag)
	{
		// Splits the path at its last '/'. For "a/b/c", num is 3, text is "a/b/" and text2 is "c".
		// An empty path gives num -1, so both parts are empty.
		int num = folderPath.LastIndexOf('/');
		string text = folderPath.Substring(0, num + 1);
		string text2 = folderPath.Substring(num + 1);
		FolderNode indexNode = new FolderNode(string.Format(StringTable2.GetString2(-1499940387), text.StartsWith(StringTable2.GetString2(-1499662781)) ? string.Empty : StringTable2.GetString2(-1499662781), text, text2), StringTable2.GetString2(-1499689810));
		IndexPageWriter writer = new IndexPageWriter(indexNode.axgt(), flag);
		writer.bxfg(StringTable2.GetString2(-1499940198));
		writer.bxfq(StringTable2.GetString2(-1499690037), StringTable2.GetString2(-1499940410));
		// Each entry is written between a bxfi call and a bxfj call. It gets three attributes,
		// plus a fourth only when attt() is true. The bxfg call is closed by bxfh.
		foreach (IEntryInfo item in entries)
		{
			writer.bxfi(StringTable2.GetString2(-1499940151));
			writer.bxfq(StringTable2.GetString2(-1499684635), item.attq());
			writer.bxfq(StringTable2.GetString2(-1499676679), item.attr());
			writer.bxfq(StringTable2.GetString2(-1499676706), item.atts());
			if (item.attt())
			{
				writer.bxfq(StringTable2.GetString2(-1499940102), StringTable2.GetString2(-1499940115));
			}
			writer.bxfj();
		}
		writer.bxfh();
		// The finished index node is added to the same collection that WriteFolderIndex scans.
		source.cwge().haax(indexNode);
	}
}

internal sealed class FontSubstitutionResolver : FontResolverBase
{
	/// <summary>
	/// Every name and token comparison in this class uses this field, except the check for the
	/// special placeholder part, which uses an ordinal, case-sensitive Equals.
	/// </summary>
	private static System.StringComparison comparison = System.StringComparison.InvariantCultureIgnoreCase;

	internal override IResolver5 CreateNew()
	{
		return new FontSubstitutionResolver();
	}

	internal override string[] GetRequiredNames()
	{
		return new string[1]
		{
			FontNameSource.eltp()
		};
	}

	internal static string GetDisplayName()
	{
		return StringTable2.GetString2(-1500677031);
	}

	internal override string GetName()
	{
		return GetDisplayName();
	}

	private string GetBoldToken(System.Drawing.FontStyle style)
	{
		if ((style & System.Drawing.FontStyle.Bold) != 0)
		{
			return StringTable2.GetString2(-1499675950);
		}
		return StringTable2.GetString2(-1499698818);
	}

	private string GetItalicToken(System.Drawing.FontStyle style)
	{
		if ((style & System.Drawing.FontStyle.Italic) != 0)
		{
			return StringTable2.GetString2(-1499675916);
		}
		return StringTable2.GetString2(-1499698818);
	}

	internal bool TryMatchFace(string fontName, System.Drawing.FontStyle style, out string faceName, out System.Drawing.FontStyle faceStyle)
	{
		// Records are tried in table order and the first match wins. Records with an empty source
		// or target pattern are skipped.
		IFontTable table = bzhm(StringTable2.GetString2(-1500677034));
		string[] array;
		faceName = null;
		faceStyle = style;
		foreach (IFontRecord item in table.dvae())
		{
			FontFaceRecord face = (FontFaceRecord)item;
			if (!string.IsNullOrEmpty(face.gxjg()))
			{
				if (!string.IsNullOrEmpty(face.gxjh()))
				{
					// A source pattern has three parts: font name, bold token and italic token. A
					// part equal to the placeholder string matches any style. Patterns that do not
					// have exactly three parts are ignored.
					array = face.gxjg().Split('_');
					if (array.Length != 3)
					{
						continue;
					}
					if (!fontName.Equals(array[0], comparison))
					{
						continue;
					}
					if (!StringTable2.GetString2(-1499666822).Equals(array[1]))
					{
						if (!array[1].Equals(GetBoldToken(style), comparison))
						{
							continue;
						}
					}
					if (!StringTable2.GetString2(-1499666822).Equals(array[2]))
					{
						if (!array[2].Equals(GetItalicToken(style), comparison))
						{
							continue;
						}
					}
					// A matched record whose target does not split into three parts ends the
					// search with false. Later records are not tried.
					string[] array2 = face.gxjh().Split('_');
					if (array2.Length != 3)
					{
						return false;
					}
					// faceStyle starts as the requested style and can only gain flags here. For
					// example, a request for Italic whose target carries the bold token yields
					// Bold | Italic.
					if (array2[1].Equals(StringTable2.GetString2(-1499675950), comparison))
					{
						faceStyle |= System.Drawing.FontStyle.Bold;
					}
					if (array2[2].Equals(StringTable2.GetString2(-1499675916), comparison))
					{
						faceStyle |= System.Drawing.FontStyle.Italic;
					}
					faceName = array2[0];
					return true;
				}
			}
		}
		return false;
	}
}

internal sealed class VisiblePixelRasterizer : RasterizerBase
{
	public override void RenderVisiblePixels(int startRow, int endRow, int startColumn, int endColumn)
	{
		// Rows and columns are inclusive and relative to startRow and startColumn. For columns 10
		// to 12, j runs from 0 to 2, reading the byte offsets 0, 4 and 8 in the row span.
		for (int i = 0; i <= endRow - startRow; i++)
		{
			bool flag = false;
			System.Span<byte> span = GlyphBitmap.gnfm(gpiw, i);
			for (int j = 0; j <= endColumn - startColumn; j++)
			{
				int num = j * 4;
				// Only pixels whose fourth byte is nonzero are processed. flag records whether any
				// pixel in the row was processed, and it is then passed to gpja.
				if (span[num + 3] != 0)
				{
					flag = true;
					gpjh(j, i, out var pixel, out var state);
					pixel.gnii(i);
					gpjb(num, pixel, state, num, span);
					gpiz(num, i);
				}
			}
			gpja(flag, i);
		}
	}
}

[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
internal abstract class IAdapter
{
	private IAdapter parent;

	private bool isVisible = true;

	private string text = string.Empty;

	private ChildCollection children;

	protected bool isDisposed;

	[StyleAttribute(true)]
	public abstract void ApplyStyle(IShapeVisitor2 visitor);

	[StyleAttribute(true)]
	public abstract void ApplyStyle(IExportVisitor visitor);

	public abstract IAdapter FindByType(System.Type type);

	protected IAdapter()
	{
		// Children are created with this adapter as their owner.
		children = new ChildCollection(this);
		isVisible = true;
	}

	public bool IsVisible()
	{
		return isVisible;
	}

	public void SetVisible(bool value)
	{
		isVisible = value;
	}

	public string GetText()
	{
		return text;
	}

	public void SetText(string value)
	{
		text = value;
	}

	public IAdapter GetParent()
	{
		return parent;
	}

	public void SetParent(IAdapter value)
	{
		parent = value;
	}

	public virtual ChildCollection GetChildren()
	{
		return children;
	}

	internal virtual void ReleaseResources()
	{
		// The null check makes a second call harmless. After release, GetChildren returns null.
		if (children != null)
		{
			children.czeq();
			children = null;
		}
		isDisposed = true;
	}

	/// <summary>
	/// The default does nothing, so the start and end points pass through unchanged unless a
	/// subclass overrides this.
	/// </summary>
	public virtual void AdjustPoints(ref System.Drawing.PointF start, ref System.Drawing.PointF end, IPointTransform transform)
	{
	}
}
