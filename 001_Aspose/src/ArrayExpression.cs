/*
 * Models a named array entry whose items are FontMetricsBase nodes or plain values, plus a kind,
 * an optional qualifier and an optional uri. kyf writes this object through PdfWriter2 between
 * bfug/tgl and tgm/bfuh, packing all items into one bracketed string, and only then writes each
 * node item with its own kyf. AddElement and InsertElement stamp this object's byzw() onto the
 * child as its kind.
 */
using System.Collections;
using System.Text;

internal class ArrayExpression : FontMetricsBase
{
	//	constructor

	public ArrayExpression(BlockStore c, string e)
		: base(c)
	{
		this.name = e;
		this.items = new ArrayList();
		this.byzu(c.avod().asfe());
	}

	public override void kyf(PdfWriter2 c)
	{
		c.bfug(this);
		c.tgl();
		if (!string.IsNullOrEmpty(this.uri))
		{
			c.tgl(StringTable.xjd(-301293424), this.uri);
		}
		StringBuilder stringBuilder = new StringBuilder(StringTable.xjd(-301289502));
		// Each item is followed by a space, so two nodes whose byzw() return A and B give the
		// table prefix, then "A B " and the closing ']'; plain values use their ToString.
		foreach (object obj in this.items)
		{
			if (obj is FontMetricsBase)
			{
				FontMetricsBase node = (FontMetricsBase)obj;
				stringBuilder.Append(node.byzw());
				stringBuilder.Append(' ');
			}
			else
			{
				stringBuilder.Append(obj);
				stringBuilder.Append(' ');
			}
		}
		stringBuilder.Append(']');
		c.tgi(StringTable.xjd(-301247463), stringBuilder.ToString());
		c.tgi(StringTable.xjd(-301290454), this.kind);
		if (!string.IsNullOrEmpty(this.qualifier))
		{
			c.tgi(StringTable.xjd(-301289534), this.qualifier);
		}
		c.tgi(StringTable.xjd(-301246832), this.name);
		c.tgi(StringTable.xjd(-301245151), StringTable.xjd(-301293427));
		c.tgm();
		c.bfuh(this);
		this.WriteChildren(c);
	}

	private void WriteChildren(PdfWriter2 c)
	{
		foreach (object obj in this.items)
		{
			if (obj is FontMetricsBase)
			{
				((FontMetricsBase)obj).kyf(c);
			}
		}
	}

	public int AddElement(ArrayExpression c)
	{
		c.SetKind(this.byzw());
		return this.items.Add(c);
	}

	public void InsertElement(int c, ArrayExpression e)
	{
		e.SetKind(this.byzw());
		this.items.Insert(c, e);
	}

	public int AddNumber(int c)
	{
		return this.items.Add(NumberFormatter.aped(c));
	}

	public int AddNode(FontMetricsBase c)
	{
		return this.items.Add(c);
	}

	/// <summary>
	/// Returns the live list, not a copy, so changes made by callers show up in the next kyf.
	/// </summary>
	public ArrayList GetItems()
	{
		return this.items;
	}

	public string GetKind()
	{
		return this.kind;
	}

	public void SetKind(string c)
	{
		this.kind = c;
	}

	public string GetQualifier()
	{
		return this.qualifier;
	}

	public void SetQualifier(string c)
	{
		this.qualifier = c;
	}

	public string GetName()
	{
		return this.name;
	}

	public string GetUri()
	{
		return this.uri;
	}

	public void SetUri(string c)
	{
		uri = c;
	}


	private string name;

	private string kind;

	private string qualifier;

	private ArrayList items;

	private string uri;
}
