/// <summary>
/// Wraps a pull parser over a file or stream and turns XML nodes into names, text, numbers, dates,
/// flags, bytes or a write mode. Single-value readers need the cursor on a non-empty start tag,
/// read one node and parse it only if it is text, and otherwise return a default. Name readers
/// advance until a start tag, text or the matching end tag, appending what they find to a
/// TokenReader. Attribute getters do not move the cursor.
/// </summary>
internal sealed class RecordReader : DisposableBase2
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private PullParser parser;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Aspose.Diagram.ExpressionItemFactoryXML expressionFactory = new Aspose.Diagram.ExpressionItemFactoryXML();

	public RecordReader(string fileName)
	{
		this.parser = new PullParser(fileName, true);
		// Literal mode starts off, so HasValue is false until SetSkipMode(true) is called.
		this.parser.SetLiteralMode(LiteralState.None);
	}

	public RecordReader(System.IO.Stream inputStream)
	{
		this.parser = new PullParser(inputStream);
		this.parser.SetLiteralMode(LiteralState.None);
	}

	public bool HasData()
	{
		if (this.parser.depth <= 0)
		{
			return false;
		}
		return true;
	}

	public bool HasValue()
	{
		return this.parser.GetLiteralMode() != LiteralState.None;
	}

	public void SetSkipMode(bool r)
	{
		this.parser.SetLiteralMode(r ? LiteralState.Active : LiteralState.None);
	}

	public WriteMode ReadKind()
	{
		// Unrecognised or null names give WriteMode.None.
		return this.ParseWriteMode(this.parser.LocalName());
	}

	public Aspose.Diagram.ExpressionItemFactoryXML GetExpressionFactory()
	{
		return this.expressionFactory;
	}

	public bool MoveToElement(string name)
	{
		// Scans every node and stops on the first start tag whose name matches; false means the
		// input ran out.
		while (this.parser.Read())
		{
			if (this.parser.NodeType() == XmlNodeType.ElementStart && this.parser.Name() == name)
			{
				return true;
			}
		}
		return false;
	}

	public bool ReadElementName(TokenReader message, bool skipRead)
	{
		// With skipRead, the node reached by SkipToContent is checked before any Read, and
		// clearing skipRead afterwards makes later passes advance.
		if (skipRead)
		{
			this.parser.SkipToContent();
		}
		while (skipRead || this.parser.Read())
		{
			if (this.parser.NodeType() == XmlNodeType.ElementStart)
			{
				message.Append(this.parser.Name());
				return true;
			}
			skipRead = false;
		}
		return false;
	}

	public bool ReadElementName(TokenReader message)
	{
		return this.ReadElementName(message, false);
	}

	public bool ReadNameOrValue(OptionalFlag flag, TokenReader content, string rootElement)
	{
		bool result = false;
		// A self-closing root has no children, so nothing is read and false is returned.
		if (this.IsNotEmptyElement(rootElement))
		{
			while (this.parser.Read())
			{
				if (this.parser.NodeType() == XmlNodeType.ElementStart)
				{
					content.Append(this.parser.Name());
					flag.SetValue(false);
					result = true;
					break;
				}
				// Whitespace also counts as content here, unlike the two-argument overload, which
				// accepts only Text; the flag is set true for text and false for a child name.
				if (this.parser.NodeType() == XmlNodeType.Text || this.parser.NodeType() == XmlNodeType.SignificantWhitespace || this.parser.NodeType() == XmlNodeType.Whitespace)
				{
					content.Append(this.parser.Value());
					flag.SetValue(true);
					result = true;
					break;
				}
				if (this.parser.NodeType() == XmlNodeType.End && this.parser.Name() == rootElement)
				{
					result = false;
					break;
				}
			}
		}
		return result;
	}

	public bool ReadNameOrValue(OptionalFlag flag, TokenReader content)
	{
		bool result = false;
		if (this.IsOpenElement())
		{
			// Reads exactly one node; if it is neither a start tag nor Text, false is returned
			// even though the parser has moved.
			this.parser.Read();
			if (this.parser.NodeType() == XmlNodeType.ElementStart)
			{
				content.Append(this.parser.Name());
				flag.SetValue(false);
				result = true;
			}
			else if (this.parser.NodeType() == XmlNodeType.Text)
			{
				content.Append(this.parser.Value());
				flag.SetValue(true);
				result = true;
			}
		}
		return result;
	}

	public bool ReadChildName(TokenReader message, string name)
	{
		bool result = false;
		if (this.IsNotEmptyElement(name))
		{
			while (this.parser.Read())
			{
				// Checking for the end tag first stops the search at the element's close without
				// reading past it.
				if (this.parser.NodeType() == XmlNodeType.End && this.parser.Name() == name)
				{
					result = false;
					break;
				}
				if (this.parser.NodeType() == XmlNodeType.ElementStart)
				{
					message.Append(this.parser.Name());
					result = true;
					break;
				}
			}
		}
		return result;
	}

	public string ReadText()
	{
		string result = string.Empty;
		if (this.IsOpenElement())
		{
			this.parser.Read();
			if (this.parser.NodeType() == XmlNodeType.Text)
			{
				result = this.parser.Value();
			}
		}
		return result;
	}

	public string ReadUntilName(string elName)
	{
		string text = string.Empty;
		if (this.IsNotEmptyElement(elName))
		{
			// Accumulates the inner XML of successive nodes until the end tag named elName is
			// current; a fixed string is then stripped from the whole result.
			this.parser.Read();
			while (true)
			{
				if (this.parser.NodeType() == XmlNodeType.End && this.parser.Name() == elName)
				{
					break;
				}
				text += this.parser.GetInnerXml();
			}
		}
		return text.Replace(StringTable.GetString2(-231303300), string.Empty);
	}

	public string ReadOuterXml(string elName)
	{
		string text = string.Empty;
		if (this.IsNotEmptyElement(elName))
		{
			// Same walk as ReadUntilName, but it gathers outer XML and strips nothing.
			this.parser.Read();
			while (true)
			{
				if (this.parser.NodeType() == XmlNodeType.End && this.parser.Name() == elName)
				{
					break;
				}
				text += this.parser.GetOuterXml();
			}
		}
		return text;
	}

	public string ReadRawContent(string elName)
	{
		string text = string.Empty;
		if (this.IsNotEmptyElement(elName))
		{
			this.parser.Read();
			// The do-while appends at least once before checking for the end tag, so the node
			// after the start tag is always read.
			do
			{
				text += this.parser.ReadContentRaw();
			}
			while (this.parser.NodeType() != XmlNodeType.End || !(this.parser.Name() == elName));
		}
		return text;
	}

	public long ReadLong()
	{
		long result = 0L;
		if (this.IsOpenElement())
		{
			this.parser.Read();
			if (this.parser.NodeType() == XmlNodeType.Text)
			{
				// Int64.Parse uses the current culture and throws on malformed or out-of-range
				// text; an empty element yields 0.
				result = global::System.Int64.Parse(this.parser.Value());
			}
		}
		return result;
	}

	public int ReadInt()
	{
		int result = 0;
		if (this.IsOpenElement())
		{
			this.parser.Read();
			if (this.parser.NodeType() == XmlNodeType.Text)
			{
				result = int.Parse(this.parser.Value());
			}
		}
		return result;
	}

	public global::System.DateTime ReadDate(global::System.DateTime date)
	{
		global::System.DateTime result = date;
		if (this.IsOpenElement())
		{
			this.parser.Read();
			if (this.parser.NodeType() == XmlNodeType.Text)
			{
				// The supplied date is returned when no value is present and also serves as the
				// parse fallback.
				result = DiagramValueConverter.ParseDateOrFallback(this.parser.Value(), date);
			}
		}
		return result;
	}

	public Aspose.Diagram.BOOL ReadBool()
	{
		Aspose.Diagram.BOOL result = Aspose.Diagram.BOOL.Undefined;
		if (this.IsOpenElement())
		{
			this.parser.Read();
			if (this.parser.NodeType() == XmlNodeType.Text)
			{
				// One fixed string means False outright; other text is parsed as an invariant
				// number, with 0 giving False and anything else True, e.g. "2" gives True.
				if (this.parser.Value() == StringTable.GetString2(-231372777))
				{
					return Aspose.Diagram.BOOL.False;
				}
				result = (DataConversionHelper.ParseInvariantDouble(this.parser.Value()) == 0.0) ? Aspose.Diagram.BOOL.False : Aspose.Diagram.BOOL.True;
			}
		}
		return result;
	}

	public double ReadDouble()
	{
		double result = 0.0;
		if (this.IsOpenElement())
		{
			this.parser.Read();
			if (this.parser.NodeType() == XmlNodeType.Text)
			{
				string text = this.parser.Value();
				if (!DataConversionHelper.IsNumericString(text))
				{
					return result;
				}
				DataConversionHelper.TryParseDouble(text, out result);
			}
		}
		// A NaN parse result becomes Double.MinValue; non-numeric text has already returned 0.
		return (!global::System.Double.IsNaN(result)) ? result : global::System.Double.MinValue;
	}

	public byte[] ReadBytes()
	{
		// Stays null, not an empty array, when the element is empty or holds no text.
		byte[] array = null;
		if (this.IsOpenElement())
		{
			this.parser.Read();
			if (this.parser.NodeType() == XmlNodeType.Text)
			{
				array = DiagramValueConverter.DecodeBase64(this.parser.Value());
			}
		}
		return array;
	}

	/// <summary>
	/// Each GetAttribute overload reads from the current node and returns defValue only when the
	/// attribute is absent; malformed text makes Parse throw.
	/// </summary>
	public string GetAttribute(string attribute, string defValue)
	{
		string text = this.parser.GetAttribute(attribute);
		return (text == null) ? defValue : text;
	}

	public long GetAttribute(string attribute, long defValue)
	{
		string text = this.parser.GetAttribute(attribute);
		return (text != null) ? global::System.Int64.Parse(text) : defValue;
	}

	public short GetAttribute(string attribute, short defValue)
	{
		string text = this.parser.GetAttribute(attribute);
		return (text != null) ? short.Parse(text) : defValue;
	}

	public ushort GetAttribute(string attribute, ushort defValue)
	{
		string text = this.parser.GetAttribute(attribute);
		return (text != null) ? ushort.Parse(text) : defValue;
	}

	public int GetAttribute(string attribute, int defValue)
	{
		string text = this.parser.GetAttribute(attribute);
		return (text != null) ? int.Parse(text) : defValue;
	}

	public uint GetAttribute(string attribute, uint defValue)
	{
		string text = this.parser.GetAttribute(attribute);
		return (text != null) ? uint.Parse(text) : defValue;
	}

	public global::System.DateTime GetAttribute(string attribute, global::System.DateTime defValue)
	{
		string text = this.parser.GetAttribute(attribute);
		return (text != null) ? DiagramValueConverter.ParseDateOrFallback(text, defValue) : defValue;
	}

	public Aspose.Diagram.BOOL GetAttribute(string attribute, Aspose.Diagram.BOOL defValue)
	{
		string text = this.parser.GetAttribute(attribute);
		// Any integer but 0 gives True, e.g. "5"; unlike ReadBool, text such as "1.0" throws.
		return (text != null) ? ((int.Parse(text) == 0) ? Aspose.Diagram.BOOL.False : Aspose.Diagram.BOOL.True) : defValue;
	}

	public double GetAttribute(string attribute, double defValue)
	{
		string text = this.parser.GetAttribute(attribute);
		return (text != null) ? global::System.Double.Parse(text, global::System.Globalization.CultureInfo.InvariantCulture) : defValue;
	}

	public global::System.Guid GetAttribute(string attribute, global::System.Guid defValue)
	{
		string text = this.parser.GetAttribute(attribute);
		// Values of two characters or fewer, e.g. "{}" or empty, give defValue instead of reaching
		// the Guid constructor.
		return (text == null || text.Length <= 2) ? defValue : new global::System.Guid(text);
	}

	public override void Dispose()
	{
		if (this.parser != null)
		{
			this.parser.Close();
		}
	}

	private bool IsNotEmptyElement(string name)
	{
		// False only for a self-closing element with this name; any other node counts as
		// non-empty.
		if (this.parser.IsEmpty() && this.parser.Name() == name)
		{
			return false;
		}
		return true;
	}

	private bool IsOpenElement()
	{
		// True only for a start tag with content, which is the precondition for every single-value
		// reader.
		if (this.parser.NodeType() == XmlNodeType.ElementStart && !this.parser.IsEmpty())
		{
			return true;
		}
		return false;
	}

	private WriteMode ParseWriteMode(string name)
	{
		WriteMode result = WriteMode.None;
		string text;
		if ((text = name) != null)
		{
			if (text == StringTable.GetString2(-231303392))
			{
				result = WriteMode.Replace;
			}
			else if (text == StringTable.GetString2(-231303367))
			{
				result = WriteMode.Append;
			}
		}
		return result;
	}
}
