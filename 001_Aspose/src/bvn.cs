/*
 * Groups several unrelated internal types. ChartLayout keeps float geometry and derives ratios
 * from it using percentages read from its Config element, and it disposes its Source line format
 * once. FormulaNode2 builds a tree whose node kind is read from the first byte of its data, and
 * ComputeLevel walks that tree. BeginRecord fills a fixed 12-byte payload in several layouts.
 * CalcNodeBase's constructor writes the current row or column into the EvalContext3 it is given,
 * so building a node changes that shared context. The rest are exception types, an enumerator base
 * that yields nothing, and a token value struct.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Serialization;

internal abstract class ChartLayout : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	protected ChartElement Config;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected LineFormatBase Source;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected LineStyle Target;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private float top;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private float bottom;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private float height;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private float width;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private float altHeight;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool disposed;

	/// <summary>
	/// Created with the object, so callers never see it null unless it is reassigned.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ArrayList Children = new ArrayList();

	protected ChartLayout()
	{
	}

	public LineStyle GetTarget()
	{
		return Target;
	}

	public LineFormatBase GetSource()
	{
		return Source;
	}

	internal float GetTop()
	{
		return top;
	}

	internal void SetTop(float value)
	{
		top = value;
	}

	internal float GetBottom()
	{
		return bottom;
	}

	internal void SetBottom(float value)
	{
		bottom = value;
	}

	internal float GetHeight()
	{
		return height;
	}

	internal void SetHeight(float value)
	{
		height = value;
	}

	internal float GetWidth()
	{
		return width;
	}

	internal void SetWidth(float value)
	{
		width = value;
	}

	internal float GetAltHeight()
	{
		return altHeight;
	}

	internal void SetAltHeight(float value)
	{
		altHeight = value;
	}

	/// <summary>
	/// Top plus half the height, e.g. top 10 and height 40 give 30.
	/// </summary>
	internal float GetCenterY()
	{
		return GetTop() + GetHeight() / 2f;
	}

	/// <summary>
	/// Splits the height, or the alternate height, into count parts and then divides by baseValue
	/// plus the padding percentage. For example, height 200, count 4, baseValue 2 and padding 50
	/// give 0.5, then 50, then 50 / 2.5 = 20. Float division means a count of 0 gives infinity, not
	/// an exception.
	/// </summary>
	internal float ComputeRatio(bool useAltHeight, int count, int baseValue)
	{
		float num = (float)Config.GetPaddingTop() / 100f;
		float result = 0f;
		if (useAltHeight)
		{
			result = GetAltHeight() / (float)count;
		}
		else
		{
			result = GetHeight() / (float)count;
		}
		return result / (baseValue + num);
	}

	/// <summary>
	/// Treats Margin as a percentage added on top of the inner width, e.g. width 300 and margin 50
	/// give 300 / 1.5 = 200.
	/// </summary>
	internal float GetScaledWidth()
	{
		float num = (float)Config.GetMargin() / 100f;
		return GetWidth() / (1f + num);
	}

	/// <summary>
	/// The finalizer passes false, so Source, which may already be finalized, is left alone.
	/// </summary>
	~ChartLayout()
	{
		ReleaseResources(disposing: false);
	}

	public void Dispose()
	{
		ReleaseResources(disposing: true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// The disposed flag makes any call after the first do nothing, so Source is disposed at most
	/// once.
	/// </summary>
	protected virtual void ReleaseResources(bool disposing)
	{
		if (!disposed)
		{
			if (disposing && Source != null)
			{
				Source.Dispose();
			}
			disposed = true;
		}
	}
}
[Serializable]
internal sealed class ChecksumException : ComputeException
{
	public ChecksumException()
	{
	}

	public ChecksumException(string message)
		: base(message)
	{
	}

	public ChecksumException(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	protected ChecksumException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}
/// <summary>
/// By default this yields an empty sequence: MoveNext is false and Current is null until a subclass
/// overrides them.
/// </summary>
internal class EnumeratorBase
{
	public EnumeratorBase()
	{
	}

	public virtual bool MoveNext()
	{
		return false;
	}

	public virtual object GetCurrent()
	{
		return null;
	}

	public virtual void Reset()
	{
	}
}
internal struct Token
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private TokenKind2 kind;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string text;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int position;

	internal Token(TokenKind2 kind, string text, int position)
	{
		this.kind = kind;
		this.text = text;
		this.position = position;
	}

	internal TokenKind2 GetKind()
	{
		return kind;
	}

	internal string GetText()
	{
		return text;
	}

	internal bool IsReal()
	{
		return kind == TokenKind2.Real;
	}

	internal bool IsLogical()
	{
		return kind == TokenKind2.Logical;
	}

	internal bool IsString()
	{
		return kind == TokenKind2.String;
	}

	internal bool IsReference()
	{
		return kind == TokenKind2.Reference;
	}

	/// <summary>
	/// Only Real tokens parse their text, and every other kind gives 0.
	/// </summary>
	internal float GetRealValue()
	{
		if (IsReal())
		{
			return (float)NumberFormatter.ParseDouble(text);
		}
		return 0f;
	}

	/// <summary>
	/// Only Logical tokens are converted, and every other kind gives FormulaToken.None.
	/// </summary>
	internal FormulaToken GetFormulaToken()
	{
		if (IsLogical())
		{
			return ConversionHelper.ParseFormulaToken(text);
		}
		return FormulaToken.None;
	}
}
internal sealed class FormulaNode2
{
	[FieldFlag]
	private Aspose.Cells.WorksheetCollection worksheets;

	private string name;

	internal string RawText;

	[FieldFlag]
	private FormulaNode2 parent;

	private ArrayList children;

	private byte[] data;

	internal int Index;

	private TokenKind kind = TokenKind.Normal;

	internal FormulaNode2()
	{
	}

	internal FormulaNode2(Aspose.Cells.WorksheetCollection worksheets)
	{
		this.worksheets = worksheets;
	}

	/// <summary>
	/// When data is set it must hold at least one byte, because the first byte is read without a
	/// length check.
	/// </summary>
	internal bool HasSpecialTag()
	{
		return data != null && data[0] == 22;
	}

	/// <summary>
	/// Returns false if a ':' comes after any '!', or if the text has a ':' but no '!'. For
	/// example, "A1:B2" and "S!A1:B2" are false, while "S!A1" and the empty string are true.
	/// </summary>
	private bool IsValidRangeText(string text)
	{
		int num = 0;
		int num2 = 0;
		for (int i = 0; i < text.Length; i++)
		{
			switch (text[i])
			{
			case '!':
				num++;
				break;
			case ':':
				if (num != 0)
				{
					return false;
				}
				num2++;
				break;
			}
		}
		if (num == 0 && num2 != 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Links both ways, so IndexInParent can later find this child.
	/// </summary>
	internal void AddChild(FormulaNode2 child)
	{
		if (children == null)
		{
			children = new ArrayList();
		}
		children.Add(child);
		child.parent = this;
	}

	/// <summary>
	/// Stores the whole jagged array as one entry and sets no parent. ComputeLevel casts every
	/// entry to FormulaNode2, so it relies on the list holding no such groups.
	/// </summary>
	internal void AddChildGroup(FormulaNode2[][] group)
	{
		if (children == null)
		{
			children = new ArrayList();
		}
		children.Add(group);
	}

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	internal FormulaNode2 GetParent()
	{
		return parent;
	}

	internal void SetParent(FormulaNode2 value)
	{
		parent = value;
	}

	internal ArrayList GetChildren()
	{
		return children;
	}

	internal void SetChildren(ArrayList value)
	{
		children = value;
	}

	/// <summary>
	/// Scans by reference and needs a non-null parent. It returns -1 when the parent was set
	/// through SetParent without this node being added.
	/// </summary>
	internal int IndexInParent()
	{
		for (int i = 0; i < parent.GetChildren().Count; i++)
		{
			if (parent.GetChildren()[i] == this)
			{
				return i;
			}
		}
		return -1;
	}

	internal byte[] GetData()
	{
		return data;
	}

	internal void SetData(byte[] value)
	{
		data = value;
	}

	internal bool IsGroupTag()
	{
		if (data != null)
		{
			byte b = data[0];
			// The unsigned cast turns bytes below 15 into large values, so only 15, 16 and 17
			// pass. For example, 14 - 15 wraps to uint.MaxValue.
			if ((uint)(b - 15) <= 2u)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The first child with data decides the result, and children without data are skipped. Tags 15
	/// to 17 recurse: a nested result other than 6 is returned, while 6 lets the scan go on. For
	/// example, children [no data, 15 giving 6, 28] end with 7. Children must not be null. With no
	/// child holding data the result is 6.
	/// </summary>
	internal int ComputeLevel()
	{
		for (int i = 0; i < children.Count; i++)
		{
			FormulaNode2 node = (FormulaNode2)children[i];
			if (node.data == null)
			{
				continue;
			}
			switch (node.data[0])
			{
			case 33:
			case 34:
			case 35:
			case 57:
			case 58:
			case 59:
			case 65:
			case 66:
			case 67:
			case 89:
			case 90:
			case 91:
			case 97:
			case 98:
			case 99:
			case 121:
			case 122:
			case 123:
				return 9;
			case 15:
			case 16:
			case 17:
			{
				int num = node.ComputeLevel();
				if (num != 6)
				{
					return num;
				}
				break;
			}
			case 28:
			case 42:
			case 43:
			case 60:
			case 61:
			case 74:
			case 75:
			case 92:
			case 93:
			case 106:
			case 107:
			case 124:
			case 125:
				return 7;
			default:
				return 6;
			}
		}
		return 6;
	}

	internal TokenKind GetKind()
	{
		return kind;
	}

	internal void SetKind(TokenKind value)
	{
		kind = value;
	}

	internal int GetIndex()
	{
		return Index;
	}

	internal void SetIndex(int value)
	{
		Index = value;
	}
}
internal sealed class BeginRecord : TaggedBlock
{
	internal BeginRecord()
	{
		SetTag(2130);
	}

	/// <summary>
	/// Each value is cut to its low 16 bits, so 65536 is written as 0. BitConverter uses the
	/// platform's byte order. Bytes 2 and 3 stay zero.
	/// </summary>
	internal void WriteBounds(int firstRow, int lastRow, int firstColumn, int lastColumn)
	{
		// Every Write method allocates a new array, so only the last call's layout remains.
		SetSize(12);
		Data = new byte[GetSize()];
		Data[0] = 82;
		Data[1] = 8;
		Array.Copy(BitConverter.GetBytes((ushort)firstRow), 0, Data, 4, 2);
		Array.Copy(BitConverter.GetBytes((ushort)lastRow), 0, Data, 6, 2);
		Array.Copy(BitConverter.GetBytes((ushort)firstColumn), 0, Data, 8, 2);
		Array.Copy(BitConverter.GetBytes((ushort)lastColumn), 0, Data, 10, 2);
	}

	internal void WriteDefault()
	{
		SetSize(12);
		Data = new byte[GetSize()];
		Data[0] = 82;
		Data[1] = 8;
		Data[4] = 2;
		Data[6] = 2;
		Data[8] = byte.MaxValue;
		Data[9] = byte.MaxValue;
	}

	internal void WriteMode(int mode)
	{
		SetSize(12);
		Data = new byte[GetSize()];
		Data[0] = 82;
		Data[1] = 8;
		// A mode other than 1 or 2 leaves everything after the two header bytes zero.
		switch (mode)
		{
		case 1:
			Data[4] = 13;
			break;
		case 2:
			Data[4] = 2;
			Data[6] = 5;
			Data[8] = byte.MaxValue;
			Data[9] = byte.MaxValue;
			break;
		}
	}

	internal void WriteFlags(int mode)
	{
		SetSize(12);
		Data = new byte[GetSize()];
		Data[0] = 82;
		Data[1] = 8;
		switch (mode)
		{
		case 1:
			Data[4] = 13;
			break;
		case 2:
			Data[4] = 4;
			Data[8] = 1;
			break;
		}
	}
}
internal class BaseException : Exception
{
	public BaseException()
	{
	}

	public BaseException(string message)
		: base(message)
	{
	}

	public BaseException(string message, Exception innerException)
		: base(message, innerException)
	{
	}
}
internal abstract class DrawingBase
{
	protected DrawingBase()
	{
	}
}
internal abstract class CalcNodeBase : AreaContext
{
	internal readonly bool HasStart;

	internal readonly bool HasEnd;

	internal readonly bool TopAnchored;

	internal readonly long StartIndex;

	internal readonly long EndIndex;

	internal readonly int BaseRow;

	internal readonly int BaseColumn;

	[FieldFlag]
	internal EvalContext3 Context;

	internal bool Pending;

	internal bool Visited;

	internal abstract void ApplyStyle(FormulaCell cell);

	internal abstract void ApplyIndex(int index);

	internal int SlotIndex = -1;

	internal int GroupIndex = -1;

	internal bool Enabled = true;

	/// <summary>
	/// Base row and column are one less than the area's start, e.g. StartRow 5 gives BaseRow 4.
	/// </summary>
	internal CalcNodeBase(AnchoredArea area, EvalContext3 context)
		: base(area.GetArea())
	{
		Context = context;
		BaseRow = area.GetArea().StartRow - 1;
		BaseColumn = area.GetArea().StartColumn - 1;
		bool flag = false;
		bool flag2 = false;
		// A top-anchored area sets both the context's row and column. HasStart follows an unlocked
		// row and HasEnd an unlocked column. Otherwise only one side is set: a start-anchored area
		// sets the column and HasStart, and any other area sets the row and HasEnd.
		if (area.IsTopAnchored())
		{
			TopAnchored = true;
			context.CurrentRow = BaseRow;
			context.CurrentColumn = (short)BaseColumn;
			if (!area.IsRowLocked())
			{
				flag = true;
			}
			if (!area.IsColumnLocked())
			{
				flag2 = true;
			}
		}
		else
		{
			TopAnchored = false;
			if (area.IsStartAnchored())
			{
				context.CurrentColumn = (short)BaseColumn;
				flag = true;
			}
			else
			{
				context.CurrentRow = BaseRow;
				flag2 = true;
			}
		}
		HasStart = flag;
		HasEnd = flag2;
		// Keys are computed only for the enabled sides, and -1 marks a side that is not used.
		if (flag)
		{
			StartIndex = Aspose.Cells.Cell.ToCellKey(context.Sheet, area.FirstRow, area.FirstColumn);
		}
		else
		{
			StartIndex = -1L;
		}
		if (flag2)
		{
			EndIndex = Aspose.Cells.Cell.ToCellKey(context.Sheet, area.LastRow, area.LastColumn);
		}
		else
		{
			EndIndex = -1L;
		}
	}

	/// <summary>
	/// Compares contexts by reference. On a mismatch it updates the State of the stored Context,
	/// not the one passed in, and returns true.
	/// </summary>
	internal bool RebindTarget(CalcState state, EvalContext3 context)
	{
		if (context != Context)
		{
			Context.State = state;
			return true;
		}
		return false;
	}

	/// <summary>
	/// The virtual hooks from here down do nothing or return false unless a subclass overrides
	/// them.
	/// </summary>
	internal virtual bool HasPendingChange()
	{
		return false;
	}

	internal virtual void OnCellChanged(int row, int column, byte type, ValueKind5 kind, object value)
	{
	}

	internal virtual bool NeedsRefresh()
	{
		return false;
	}

	internal virtual bool TryApply(int index, FormulaCell cell, bool force)
	{
		return false;
	}

	internal virtual bool IsReadOnly()
	{
		return false;
	}

	internal virtual void OnOffsetChanged(long offset)
	{
	}

	internal virtual void Reset4()
	{
	}
}
