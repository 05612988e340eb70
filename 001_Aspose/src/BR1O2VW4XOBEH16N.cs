/*
 * Defines a tree node that answers every query as if it held nothing, a list of cell entries, an
 * equality key for styled text, and an adapter that derives a shared secret through a
 * Diffie-Hellman agreement. The node keeps one BorderStyles object, filled once from a page index
 * and a Cells object; its metadata getters read that object and its setters throw. The text key
 * computes its hash once at construction and returns that cached value afterwards. The collection
 * and the secret adapter both pass their work straight to the object they wrap.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Aspose.Cells;
using Org.BouncyCastle.Math;

/// <summary>
/// Sizes, capacity and range counts come back as 0, index lookups as -1 and membership tests as
/// false. Inserts and removals are accepted and ignored, while value reads and writes throw
/// CellsException with InvalidData.
/// </summary>
internal sealed class PlaceholderRange : TreeNode
{
	/// <summary>
	/// Backs GetDepth, GetSize2, GetFlags, GetMark and GetHeight. Only the constructor fills it,
	/// because every matching setter throws.
	/// </summary>
	internal readonly BorderStyles State = new BorderStyles();

	[SpecialName]
	public override int GetSize()
	{
		return 0;
	}

	public override int FindPosition(int int_terminalWidth)
	{
		// Unlike the other lookups, which return -1, this one throws, so callers must not ask this
		// node for a position.
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283383));
	}

	public override int LocateIndex(int int_rootRowIndex)
	{
		return -1;
	}

	public override int FindPositionInRange(int int_rootRowIndex, int foreColumnIndex)
	{
		return -1;
	}

	public override int FindPositionWithin(int int_rootRowIndex, int columnIndex, int int_terminalWidth)
	{
		return -1;
	}

	public override bool ContainsValue(int index)
	{
		return false;
	}

	public override int LocateIndexInRange(int int_rootRowIndex, int iForeIndex)
	{
		return -1;
	}

	public override int GetValueAt(int int_rootRowIndex)
	{
		return -1;
	}

	public override int GetNextValue(int index)
	{
		return -1;
	}

	public override int FindBoundary(int int_rootRowIndex, bool isForeRow)
	{
		return -1;
	}

	/// <summary>
	/// The cursor is fixed at -1, which matches the "not found" value the index lookups return.
	/// </summary>
	public override IPositionCursor GetSegment()
	{
		return new FixedIndexSource(-1);
	}

	public override IPositionCursor FindSegment(int int_rootRowIndex, int columnIndex, bool isForeRow)
	{
		return new FixedIndexSource(-1);
	}

	[SpecialName]
	public override int GetCapacity()
	{
		return 0;
	}

	/// <summary>
	/// Removal and insertion do nothing, unlike the value writes further down, which throw.
	/// </summary>
	public override void RemoveAt(int affectedRows)
	{
	}

	public override void RemoveRange(int int_rootRowIndex, int additionalWidth)
	{
	}

	public override int GetCountInRange(int iFirstRow, int lastRow)
	{
		return 0;
	}

	public override int GetOffsetInRange(int int_rootRowIndex, int iForeIndex)
	{
		return 0;
	}

	public override void InsertRange(int int_rootRowIndex, int freeRows)
	{
	}

	public override void InsertAt(int int_rootRowIndex)
	{
	}

	public override bool ContainsRange(int int_rootRowIndex, int iForeIndex)
	{
		return false;
	}

	/// <summary>
	/// Yields -1, whereas GetSize and GetCapacity yield 0, so these counts are not interchangeable
	/// on this node.
	/// </summary>
	public override int GetCount()
	{
		return -1;
	}

	public override void SetCount(int int_rootRowIndex)
	{
	}

	/// <summary>
	/// Appending, bulk reading and gathering from another node all throw the same InvalidData
	/// exception.
	/// </summary>
	public override int AppendValue(int int_rootRowIndex, CellRecord4 valueSet)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283536));
	}

	public override int ReadValues(int int_rootRowIndex, CellRecord4[] valueSet, int inIndex, int iDbDataOffset)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283536));
	}

	public override int Gather(int int_rootRowIndex, TreeNode valSet, int inIndex, int iDbDataOffset, int rowNum)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283536));
	}

	public override int IndexOf(int int_rootRowIndex)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283383));
	}

	public override void SetLink(int int_rootRowIndex, int int_terminalWidth)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283383));
	}

	public override ValueKind5 GetColumn(int int_rootRowIndex)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283383));
	}

	public override object GetItem(int int_rootRowIndex)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283383));
	}

	public override void SetValue(int int_rootRowIndex, CellRecord4 value)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283383));
	}

	public override int GetLevel(int int_rootRowIndex)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283383));
	}

	public override void SetLevel(int int_rootRowIndex, int intVal)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283383));
	}

	public override CellRecord4 ExchangeValue(int int_rootRowIndex, CellRecord4 size)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283383));
	}

	public override CellRecord4 ReadValueAt(int int_rootRowIndex, CellRecord4 preserveLast, int nReference)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283383));
	}

	public override void WriteValueAt(int int_rootRowIndex, CellRecord4 value, int length)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283383));
	}

	[SpecialName]
	public override bool IsAtEnd()
	{
		return false;
	}

	[SpecialName]
	public override bool IsValid()
	{
		return false;
	}

	[SpecialName]
	public override bool IsFull()
	{
		return false;
	}

	[SpecialName]
	public override int GetDepth()
	{
		return State.yyf;
	}

	[SpecialName]
	public override int GetSize2()
	{
		return State.yyi;
	}

	[SpecialName]
	public override void Truncate(int value)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283584));
	}

	[SpecialName]
	public override byte GetFlags()
	{
		return State.yyg;
	}

	[SpecialName]
	public override void SetFlags(byte value)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283584));
	}

	[SpecialName]
	public override byte GetMark()
	{
		return State.yyh;
	}

	[SpecialName]
	public override void SetMark(byte value)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283584));
	}

	[SpecialName]
	public override int GetHeight()
	{
		return State.yyj;
	}

	[SpecialName]
	public override void Reserve(int value)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283584));
	}

	public override bool Matches(int int_rootRowIndex, int index, int length)
	{
		return false;
	}

	/// <summary>
	/// Both arguments are ignored and this node's own State instance is returned, so any change a
	/// caller makes to it shows up in the getters above.
	/// </summary>
	public override BorderStyles ResolveKey(BorderStyles rect, int flags)
	{
		return State;
	}

	public override void SetKey(BorderStyles rect, int flags)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301283584));
	}

	public override object GetState()
	{
		return null;
	}

	/// <summary>
	/// After this call, no member of the class writes to State again.
	/// </summary>
	internal PlaceholderRange(int pageIndex, Cells cells)
	{
		State.yyk(pageIndex, cells);
	}
}
/// <summary>
/// A typed list of CellEntry items, kept in CollectionBase's InnerList in insertion order.
/// </summary>
internal sealed class EntryCollection8 : CollectionBase<CellEntry>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[IndexerName("Item")]
	public CellEntry this[int index]
	{
		get
		{
			return InnerList[index];
		}
		set
		{
			InnerList[index] = value;
		}
	}

	internal void AppendEntry(CellEntry column)
	{
		InnerList.Add(column);
	}

	internal void InsertEntry(int index, CellEntry column)
	{
		InnerList.Insert(index, column);
	}

	internal EntryCollection8()
	{
	}

	/// <summary>
	/// Adds each item to a new collection in the same order. Only the list is new, so a later
	/// Append or Insert on one collection leaves the other unchanged.
	/// </summary>
	internal EntryCollection8 CloneEntries()
	{
		var clone = new EntryCollection8();
		foreach (var item in this)
		{
			clone.AppendEntry(item);
		}
		return clone;
	}
}
internal sealed class EmptyContext
{
}
/// <summary>
/// Two keys are equal when their fonts are both null or compare Equal, and their text, indent and
/// alignment all match.
/// </summary>
internal sealed class TextStyleKey
{
	internal Font Font;

	internal string Text;

	internal int Indent;

	internal TextAlignmentType Alignment;

	/// <summary>
	/// Font and Text stay writable, but the hash is cached, so they must not change while the key
	/// sits in a hash-based collection.
	/// </summary>
	private readonly int hashCode;

	public override bool Equals(object value)
	{
		if (value == null)
		{
			return false;
		}
		if (!(value is TextStyleKey key))
		{
			return false;
		}
		return IsEqualTo(key);
	}

	private bool IsEqualTo(TextStyleKey value)
	{
		if (value == null)
		{
			return false;
		}
		bool flag = false;
		// A font counts as matching when both are null or when Equals holds; exactly one null
		// fails the comparison.
		if (Font == null && value.Font == null)
		{
			flag = true;
		}
		else if (Font != null && value.Font != null && Font.Equals(value.Font))
		{
			flag = true;
		}
		if (!flag)
		{
			return false;
		}
		// The static string.Equals accepts nulls, so two null texts are equal, while a null text
		// and a non-null text are not.
		if (string.Equals(Text, value.Text) && Indent == value.Indent && Alignment == value.Alignment)
		{
			return true;
		}
		return false;
	}

	public override int GetHashCode()
	{
		return hashCode;
	}

	/// <summary>
	/// Adds the four parts; for example, a font hash of 10, a text hash of 20, an indent of 2 and
	/// an alignment whose integer value is 1 give 33. When called from the constructor, Indent and
	/// Alignment still hold their default values, so only Font and Text add to the result.
	/// </summary>
	private int ComputeHash()
	{
		int result = GetFontHash();
		int num = GetTextHash();
		int num2 = Indent;
		int num3 = (int)Alignment;
		return result + num + num2 + num3;
	}

	private int GetFontHash()
	{
		if (Font != null)
		{
			return Font.GetHashCode();
		}
		return 0;
	}

	private int GetTextHash()
	{
		if (Text != null)
		{
			return Text.GetHashCode();
		}
		return 0;
	}

	internal TextStyleKey(Font font, string text)
	{
		Font = font;
		Text = text;
		hashCode = ComputeHash();
	}

	/// <summary>
	/// Indent and Alignment are set after the chained constructor has already stored the hash.
	/// </summary>
	internal TextStyleKey(Font font, string text, int indent, TextAlignmentType alignment)
		: this(font, text)
	{
		Indent = indent;
		Alignment = alignment;
	}
}
internal sealed class DefaultEngine : BaseEngine
{
}
/// <summary>
/// Meets ISecretDeriver by passing the three byte arrays, unchanged and in the same order, to the
/// wrapped agreement and returning its BigInteger.
/// </summary>
internal sealed class AgreementCalculator : ISecretDeriver
{
	private readonly DiffieHellmanAgreement agreement;

	public BigInteger DeriveSecret(byte[] kE, byte[] X, byte[] d)
	{
		return agreement.ComputeAgreement(kE, X, d);
	}

	/// <summary>
	/// The agreement is stored without a null check, so a null argument only fails later, with a
	/// NullReferenceException on the first DeriveSecret call.
	/// </summary>
	internal AgreementCalculator(DiffieHellmanAgreement agreement)
	{
		this.agreement = agreement;
	}
}
