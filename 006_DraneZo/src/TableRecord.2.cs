/// <summary>
/// Holds a record of code, width, height, depth, offset, label and style. The protected constructor
/// chains through the private ones: first the code, then the label through the Value setter, then
/// the sizes, the offset through the Length setter, and the style. Length and Value are public
/// write-only setters, so the offset and label can still change after construction. Empty is one
/// shared EmptyRecord whose ToString returns a fixed table string. ToString joins eight parts: a
/// prefix, the code, a separator, the width, the separator, the height, another separator, and the
/// label, or a table string when the label is null. Depth, offset and style are left out.
/// </summary>
internal class TableRecord : IGraphicsInfo
{
	private sealed class EmptyRecord : TableRecord
	{
		public override string ToString()
		{
			return StringTable2.GetString(734836027);
		}
	}

	private short code;

	private int width;

	private int height;

	private int depth;

	private int offset;

	private string label;

	private INameProvider2 style;

	public static readonly IGraphicsInfo Empty = new EmptyRecord();

	private TableRecord(short a)
	{
		SetCode(a);
	}

	private TableRecord(short a, string b)
		: this(a)
	{
		Value = b;
	}

	protected TableRecord(short a, string b, int c, int d, int e, int f, INameProvider2 g)
		: this(a, b)
	{
		SetWidth(c);
		SetHeight(d);
		SetDepth(e);
		Length = f;
		SetStyle(g);
	}

	public short GetCode()
	{
		return code;
	}

	private void SetCode(short a)
	{
		code = a;
	}

	public int GetWidth()
	{
		return width;
	}

	private void SetWidth(int a)
	{
		width = a;
	}

	public int GetHeight()
	{
		return height;
	}

	private void SetHeight(int a)
	{
		height = a;
	}

	public int GetDepth()
	{
		return depth;
	}

	private void SetDepth(int a)
	{
		depth = a;
	}

	public int GetOffset()
	{
		return offset;
	}

	public int Length
	{
		set
		{
			offset = value;
		}
	}

	public string GetLabel()
	{
		return label;
	}

	public string Value
	{
		set
		{
			label = value;
		}
	}

	public INameProvider2 GetStyle()
	{
		return style;
	}

	private void SetStyle(INameProvider2 a)
	{
		style = a;
	}

	public override string ToString()
	{
		string[] obj = new string[8]
		{
			StringTable2.GetString(734836007),
			null,
			null,
			null,
			null,
			null,
			null,
			null
		};
		short num = GetCode();
		obj[1] = num.ToString();
		obj[2] = StringTable2.GetString(734836913);
		int num2 = GetWidth();
		obj[3] = num2.ToString();
		obj[4] = StringTable2.GetString(734836913);
		num2 = GetHeight();
		obj[5] = num2.ToString();
		obj[6] = StringTable2.GetString(734836015);
		string text = GetLabel();
		if (text == null)
		{
			text = StringTable2.GetString(734833239);
		}
		obj[7] = text;
		return string.Concat(obj);
	}
}
