/*
 * Several small, independent helpers live here, and they share no state with each other.
 * SignedOffset parses a signed number out of a token and applies it as an offset to a graphics
 * context. ArrayField converts XMP array or struct values to and from XML elements. It keeps its
 * items in the base collection and rebuilds its own value from them each time it is read.
 * IndicTransliterator moves Devanagari vowel signs and drops a preceding virama. The rest are a
 * keyword registry, a newline value, a label setter, a jagged-matrix factory and enum/string
 * mapping for DOM token kinds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Xml;

/// <summary>
/// Both fields start at 0 and false. Parse only ever sets hasExplicitSign to true, so a true value
/// from an earlier parse persists when an instance is reused.
/// </summary>
internal sealed class SignedOffset : Placeholder
{
	private int offset;

	private bool hasExplicitSign;

	[SpecialName]
	public override string GetKeyword()
	{
		return StringDecoder2.GetString(1581199254);
	}

	public int GetOffset()
	{
		return offset;
	}

	public void SetOffset(int a)
	{
		offset = a;
	}

	public bool GetHasExplicitSign()
	{
		return hasExplicitSign;
	}

	public void SetHasExplicitSign(bool a)
	{
		hasExplicitSign = a;
	}

	public override int Parse(string a)
	{
		// The first two characters and the last character of the token are dropped. For example,
		// "xx+12y" gives "+12", so offset is 12 and the flag is untouched. "xx-3y" gives -3 with
		// the flag untouched, and "xx7y" gives 7 with the flag set to true. The method always
		// returns 0.
		string text = a.Substring(2, a.Length - 1 - 2);
		// A '+' found anywhere triggers this branch, but Substring(1) always removes the first
		// character, so the sign is expected at the front.
		if (text.IndexOf('+') > -1)
		{
			offset = int.Parse(text.Substring(1));
		}
		else
		{
			offset = int.Parse(text);
			if (offset >= 0)
			{
				hasExplicitSign = true;
			}
		}
		return 0;
	}

	public override void WriteTo(IGraphicsContext3 a)
	{
		// The offset is applied only when it is at least -32767 and either nonzero or flagged. An
		// unsigned "0" therefore still applies, because Parse set the flag for it. The comparison
		// promotes offset to float.
		if (offset >= -32767f && (offset != 0 || hasExplicitSign))
		{
			// The blend size is truncated to int before PageGeometry.ScaleDividedByCount converts
			// the offset, and the flag is passed through unchanged.
			a.ApplyOffset(PageGeometry.ScaleDividedByCount(offset, (int)a.GetBlend().GetSize()), hasExplicitSign);
		}
	}

	public override string ToString()
	{
		string text = offset.ToString();
		// A prefix is added only for positive offsets without the flag; negative numbers already
		// carry '-' from int.ToString.
		if (!hasExplicitSign && offset > 0)
		{
			text = StringDecoder2.GetString(1580665414) + text;
		}
		// The result is the default label followed by a template whose placeholder text is
		// replaced by the formatted number.
		return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581199272).Replace(StringDecoder2.GetString(1580711850), text);
	}
}

internal sealed class ChangeTracker3 : BufferedNode
{
	public override string ElementName()
	{
		return StringDecoder2.GetString(1580719499);
	}

	public override void EmitEnd()
	{
		LoadBindings(this);
	}

	public override void SetPainter(LayoutNode6 a)
	{
		Painter = a;
	}

	public void SetFileName(string a)
	{
		// Null names and names that UtilityHelpers.HasLength rejects get a fixed fallback, so
		// Label is never set to null here.
		if (a == null || !UtilityHelpers.HasLength(a))
		{
			Label = StringDecoder2.GetString(1580719516);
		}
		else
		{
			Label = a;
		}
	}
}

internal sealed class KindRegistry : NamedValueParser
{
	/// <summary>
	/// The registry is built once by the static constructor and shared by every instance.
	/// GetKeywords hands out this same object.
	/// </summary>
	private static Registry2<CssValue3> keywords;

	static KindRegistry()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Add(StringDecoder2.GetString(1580579277), ValueCatalog.Palette.DefaultValue);
		keywords.Add(StringDecoder2.GetString(1580664456), ValueCatalog.Palette.SecondValue);
		keywords.Add(StringDecoder2.GetString(1580679383), ValueCatalog.Palette.ThirdValue);
	}

	[SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580724613);
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Keyword;
	}

	[SpecialName]
	public override bool HasKeywords()
	{
		return true;
	}

	/// <summary>
	/// The initial value is the same value registered for the first keyword.
	/// </summary>
	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.DefaultValue;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return keywords;
	}
}

internal sealed class NewLineSeparator : ValueNode4
{
	/// <summary>
	/// This one-character string serves as both the key and the text form of the separator.
	/// </summary>
	public static readonly string NewLine = new string('\n', 1);

	[SpecialName]
	public override string GetKey()
	{
		return NewLine;
	}

	public override void Accept(IGraphicsContext3 a)
	{
		// Visiting this separator only calls Save on the context; nothing is drawn or written.
		a.Save();
	}

	public override int Parse(string a)
	{
		// No input is consumed, so Parse always reports 0.
		return 0;
	}

	public override string ToString()
	{
		return NewLine;
	}
}

internal static class MatrixFactory2
{
	/// <summary>
	/// The method returns a jagged array with a rows of b floats, each row allocated separately and
	/// zero-filled. For example, (2, 3) gives two rows of three 0f. An a of 0 gives an empty outer
	/// array, and a negative size throws OverflowException.
	/// </summary>
	internal static float[][] CreateMatrix(int a, int b)
	{
		float[][] array = new float[a][];
		for (int i = 0; i < a; i++)
		{
			array[i] = new float[b];
		}
		return array;
	}
}

internal static class TokenKindNames
{
	/// <summary>
	/// This method and TryParseTokenKind use the same seven strings, so a name produced here parses
	/// back to the same kind. Any value outside the seven cases throws ArgumentException.
	/// </summary>
	public static string GetTokenKindName(DomTokenKind a)
	{
		switch (a)
		{
		case DomTokenKind.StartTag:
			return StringDecoder2.GetString(1580321055);
		case DomTokenKind.EndTag:
			return StringDecoder2.GetString(1580321068);
		case DomTokenKind.Character:
			return StringDecoder2.GetString(1580321059);
		case DomTokenKind.Comment:
			return StringDecoder2.GetString(1580459969);
		case DomTokenKind.Doctype:
			return StringDecoder2.GetString(1580443747);
		case DomTokenKind.Attribute:
			return StringDecoder2.GetString(1580321075);
		case DomTokenKind.EOF:
			return StringDecoder2.GetString(1580706783);
		default:
			throw new ArgumentException(StringDecoder2.GetString(1580446610));
		}
	}

	/// <summary>
	/// Comparisons are exact and case-sensitive. Null or unmatched input returns false with the out
	/// value set to StartTag, so callers must check the return value.
	/// </summary>
	public static bool TryParseTokenKind(string a, out DomTokenKind b)
	{
		if (a != null)
		{
			if (a == StringDecoder2.GetString(1580321055))
			{
				b = DomTokenKind.StartTag;
				return true;
			}
			if (a == StringDecoder2.GetString(1580321068))
			{
				b = DomTokenKind.EndTag;
				return true;
			}
			if (a == StringDecoder2.GetString(1580321059))
			{
				b = DomTokenKind.Character;
				return true;
			}
			if (a == StringDecoder2.GetString(1580459969))
			{
				b = DomTokenKind.Comment;
				return true;
			}
			if (a == StringDecoder2.GetString(1580443747))
			{
				b = DomTokenKind.Doctype;
				return true;
			}
			if (a == StringDecoder2.GetString(1580321075))
			{
				b = DomTokenKind.Attribute;
				return true;
			}
			if (a == StringDecoder2.GetString(1580706783))
			{
				b = DomTokenKind.EOF;
				return true;
			}
		}
		b = DomTokenKind.StartTag;
		return false;
	}

	/// <summary>
	/// The input is lowercased and then compared against its own set of strings, separate from the
	/// case-sensitive ones. The argument must not be null, because ToLower is called on it
	/// directly.
	/// </summary>
	public static bool TryParseTokenKindIgnoreCase(string a, out DomTokenKind b)
	{
		string text = a.ToLower();
		if (text != null)
		{
			if (text == StringDecoder2.GetString(1580321219))
			{
				b = DomTokenKind.StartTag;
				return true;
			}
			if (text == StringDecoder2.GetString(1580321232))
			{
				b = DomTokenKind.EndTag;
				return true;
			}
			if (text == StringDecoder2.GetString(1580693753))
			{
				b = DomTokenKind.Character;
				return true;
			}
			if (text == StringDecoder2.GetString(1580385257))
			{
				b = DomTokenKind.Comment;
				return true;
			}
			if (text == StringDecoder2.GetString(1580443761))
			{
				b = DomTokenKind.Doctype;
				return true;
			}
			if (text == StringDecoder2.GetString(1580385173))
			{
				b = DomTokenKind.Attribute;
				return true;
			}
			if (text == StringDecoder2.GetString(1580321255))
			{
				b = DomTokenKind.EOF;
				return true;
			}
		}
		b = DomTokenKind.StartTag;
		return false;
	}
}

internal sealed class ArrayField : ItemCollection10, IXmpValueList, IXmpMetadataField, IXmlNodeStore, IItemList4, IEnumerable<IXmpMetadataField>, System.Collections.IEnumerable
{
	/// <summary>
	/// Ordered is the default kind unless a constructor or WriteNode sets another. ReadNode chooses
	/// its container element from this value.
	/// </summary>
	private ArrayKind arrayKind = ArrayKind.Ordered;

	public ArrayField(DraneZo.XmpField a, INamespaceResolver2 b)
		: base(a, b, false)
	{
		// Only struct or array fields are accepted.
		if (a.FieldType != DraneZo.XmpFieldType.Struct && a.FieldType != DraneZo.XmpFieldType.Array)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581220762));
		}
		DraneZo.XmpValue[] array = a.Value.ToArray();
		DraneZo.XmpField[] array2 = a.Value.ToStructure();
		KeyValuePair<string, DraneZo.XmpValue>[] array3 = a.Value.ToNamedValues();
		// The three views are tried in the order array, structure, named values. The returns make
		// the first non-null view the only one used.
		if (array != null)
		{
			for (int i = 0; i < array.Length; i++)
			{
				DraneZo.XmpValue xmpValue = array[i];
				if (xmpValue.IsField)
				{
					DraneZo.XmpField xmpField = xmpValue.ToField();
					Add(XmpNode.CreateFieldFromField(xmpField, b));
				}
				else if (xmpValue.IsNamedValue)
				{
					KeyValuePair<string, DraneZo.XmpValue> keyValuePair = xmpValue.ToNamedValue();
					// The key is split at ':' into a prefix and a local name, and the prefix is
					// resolved to a namespace URI through NamespaceContext(). For example, "p:n"
					// gives prefix "p" and local name "n".
					string[] array4 = keyValuePair.Key.ToString().Split(':');
					DraneZo.XmpField xmpField2 = new DraneZo.XmpField(array4[0], array4[1], NamespaceContext().Resolve(array4[0]), keyValuePair.Value);
					Add(XmpNode.CreateFieldFromField(xmpField2, NamespaceContext()));
				}
				else if (xmpValue.IsNamedValues)
				{
					// All entries of the dictionary are gathered into one struct field with a
					// fixed prefix, name and namespace, so each nested group becomes a single
					// item.
					DraneZo.XmpField[] array5 = new DraneZo.XmpField[xmpValue.ToDictionary().Count];
					int num = 0;
					foreach (KeyValuePair<string, DraneZo.XmpValue> current in xmpValue.ToDictionary())
					{
						string[] array6 = current.Key.ToString().Split(':');
						DraneZo.XmpField xmpField3 = new DraneZo.XmpField(array6[0], array6[1], NamespaceContext().Resolve(array6[0]), current.Value);
						array5[num++] = xmpField3;
					}
					DraneZo.XmpField a2 = new DraneZo.XmpField(StringDecoder2.GetString(1581220798), StringDecoder2.GetString(1580631168), StringDecoder2.GetString(1581220784), array5);
					Add(XmpNode.CreateFieldFromField(a2, NamespaceContext()));
				}
				else
				{
					// Plain scalar values become text items through AddName.
					AddName(XmpNode.FormatValue(xmpValue));
				}
			}
			return;
		}
		if (array2 != null)
		{
			for (int j = 0; j < array2.Length; j++)
			{
				DraneZo.XmpField xmpField4 = array2[j];
				Add(XmpNode.CreateFieldFromField(xmpField4, b));
			}
			return;
		}
		if (array3 != null)
		{
			for (int k = 0; k < array3.Length; k++)
			{
				KeyValuePair<string, DraneZo.XmpValue> keyValuePair2 = array3[k];
				string[] array7 = keyValuePair2.Key.ToString().Split(':');
				DraneZo.XmpField xmpField5 = new DraneZo.XmpField(array7[0], array7[1], NamespaceContext().Resolve(array7[0]), keyValuePair2.Value);
				Add(XmpNode.CreateFieldFromField(xmpField5, NamespaceContext()));
			}
		}
	}

	public ArrayField(DraneZo.XmpField a, INamespaceResolver2 b, ArrayKind c)
		: this(a, b)
	{
		SetNode(c);
	}

	public ArrayField(INamespaceResolver2 a)
		: base(a, false)
	{
	}

	public ArrayField(XmlNode a, INamespaceResolver2 b)
		: base(a, b, false)
	{
	}

	private bool HasAttributes(XmlNode a)
	{
		// Attributes are counted unless their local name equals one excluded name; any counted
		// attribute makes the result true.
		int num = 0;
		if (a.Attributes != null)
		{
			foreach (XmlAttribute item in a.Attributes)
			{
				if (item.LocalName != StringDecoder2.GetString(1580674059))
				{
					num++;
				}
			}
		}
		return num > 0;
	}

	public override XmlNode ReadNode()
	{
		// Field() rebuilds the value from the current items first, and an empty result throws
		// before any XML is created.
		DraneZo.XmpField xmpField = Field();
		if (xmpField == DraneZo.XmpField.Empty)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1581220450));
		}
		XmlElement xmlElement = XmpNode.GetDocument().CreateElement(xmpField.Prefix, xmpField.LocalName, xmpField.NamespaceUri);
		// AppendToElement returns the element that receives the container, while the method
		// returns the outer element.
		XmlElement outerNode = AppendToElement(xmlElement);
		XmlElement xmlElement2;
		// The kind picks the container element's local name; WriteNode maps the same three names
		// back to kinds.
		switch (GetNode())
		{
		case ArrayKind.Unordered:
			xmlElement2 = XmpNode.GetDocument().CreateElement(NamespaceContext().GetPrefix(), StringDecoder2.GetString(1581220380), NamespaceContext().GetNamespaceUri());
			break;
		case ArrayKind.Ordered:
			xmlElement2 = XmpNode.GetDocument().CreateElement(NamespaceContext().GetPrefix(), StringDecoder2.GetString(1581220374), NamespaceContext().GetNamespaceUri());
			break;
		case ArrayKind.Alternative:
			xmlElement2 = XmpNode.GetDocument().CreateElement(NamespaceContext().GetPrefix(), StringDecoder2.GetString(1580722983), NamespaceContext().GetNamespaceUri());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		foreach (IXmpMetadataField current in GetItems())
		{
			DraneZo.XmpField xmpField2 = current.Field();
			// Property items with this prefixed name are appended straight into the container
			// without an item wrapper.
			if (current.FieldType() == DraneZo.XmpFieldType.Property && xmpField2.Name == NamespaceContext().GetPrefix() + StringDecoder2.GetString(1581220392))
			{
				xmlElement2.AppendChild(current.ReadNode());
			}
			else
			{
				if (xmpField2 == DraneZo.XmpField.Empty)
				{
					continue;
				}
				XmlNode xmlNode = current.ReadNode();
				// A node that already has the item local name (the one CreateItemField uses) goes
				// in directly. Any other node is wrapped in a new item element, and ReadNode is
				// called again to produce the wrapped copy.
				if (xmlNode.LocalName == StringDecoder2.GetString(1580631168))
				{
					xmlElement2.AppendChild(xmlNode);
					continue;
				}
				XmlElement xmlElement3 = XmpNode.GetDocument().CreateElement(NamespaceContext().GetPrefix(), StringDecoder2.GetString(1580631168), NamespaceContext().GetNamespaceUri());
				xmlElement3.AppendChild(current.ReadNode());
				xmlElement2.AppendChild(xmlElement3);
			}
		}
		outerNode.AppendChild(xmlElement2);
		return xmlElement;
	}

	public override void WriteNode(XmlNode a)
	{
		if (!CanRead(a))
		{
			throw new ArgumentException(StringDecoder2.GetString(1581220386));
		}
		XmlNode parent = ParseChildren(a);
		// The container is the first element child of the parsed parent; if there is none,
		// FirstChild is used instead.
		XmlNode node = parent.FirstChild;
		foreach (XmlNode current in parent.ChildNodes)
		{
			if (current.NodeType == XmlNodeType.Element)
			{
				node = current;
				break;
			}
		}
		// The enumerator, with disposal in finally, behaves as a foreach loop over the container's
		// children.
		System.Collections.IEnumerator enumerator = node.ChildNodes.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				XmlNode xmlNode2 = (XmlNode)enumerator.Current;
				if (xmlNode2.NodeType == XmlNodeType.Text)
				{
					// Text lying directly in the container becomes a text field named after the
					// container. A language attribute, if present, is kept as a child field.
					XmpTextField textField = new XmpTextField(new DraneZo.XmpField(node.Prefix, node.LocalName, node.NamespaceURI, (DraneZo.XmpValue)xmlNode2.InnerText), NamespaceContext());
					XmlAttribute xmlAttribute = node.Attributes[DraneZo.XmpField.Lang.Name];
					if (xmlAttribute != null)
					{
						textField.AddChildField(new DraneZo.XmpField(DraneZo.XmpField.Lang, new DraneZo.XmpValue(xmlAttribute.Value)));
					}
					Add(textField);
				}
				else
				{
					if (xmlNode2.NodeType != XmlNodeType.Element)
					{
						continue;
					}
					// An element whose first child is text becomes a text field under its own
					// name, again keeping any language attribute.
					if (xmlNode2.FirstChild != null && xmlNode2.FirstChild.NodeType == XmlNodeType.Text)
					{
						XmpTextField childField = new XmpTextField(new DraneZo.XmpField(xmlNode2.Prefix, xmlNode2.LocalName, xmlNode2.NamespaceURI, (DraneZo.XmpValue)xmlNode2.InnerText), NamespaceContext());
						XmlAttribute xmlAttribute2 = xmlNode2.Attributes[DraneZo.XmpField.Lang.Name];
						if (xmlAttribute2 != null)
						{
							childField.AddChildField(new DraneZo.XmpField(DraneZo.XmpField.Lang, new DraneZo.XmpValue(xmlAttribute2.Value)));
						}
						Add(childField);
					}
					else if (xmlNode2.ChildNodes.Count == 1 && xmlNode2.FirstChild.LocalName != StringDecoder2.GetString(1580487018))
					{
						// An element with exactly one child, unless that child has one excluded
						// local name, is unwrapped: the field is built from the child alone.
						Add(XmpNode.CreateFieldFromNode(xmlNode2.FirstChild, NamespaceContext()));
					}
					else if (xmlNode2.ChildNodes.Count > 0 || HasAttributes(xmlNode2))
					{
						// Any other element becomes a field only if it has children or counted
						// attributes; empty elements without such attributes are dropped.
						Add(XmpNode.CreateFieldFromNode(xmlNode2, NamespaceContext()));
					}
				}
			}
		}
		finally
		{
			if (enumerator is IDisposable disposable)
			{
				disposable.Dispose();
			}
		}
		// The kind is set from the container's name. An unknown name throws, but only after the
		// items above have already been added.
		string localName = node.LocalName;
		if (!(localName == StringDecoder2.GetString(1581220374)))
		{
			if (localName == StringDecoder2.GetString(1581220380))
			{
				SetNode(ArrayKind.Unordered);
			}
			else if (localName == StringDecoder2.GetString(1580722983))
			{
				SetNode(ArrayKind.Alternative);
			}
			else
			{
				throw new ArgumentException(StringDecoder2.GetString(1581220550));
			}
		}
		else
		{
			SetNode(ArrayKind.Ordered);
		}
		// The stored value is an empty array under the outer node's name; the real values come
		// from the items when Field() rebuilds them.
		SetField(new DraneZo.XmpField(a.Prefix, a.LocalName, a.NamespaceURI, new DraneZo.XmpValue(new DraneZo.XmpValue[0])));
	}

	public override bool CanRead(XmlNode a)
	{
		if (a == null)
		{
			return false;
		}
		if (IsStructNode(a))
		{
			// For struct nodes, the check recurses into the child found under the first child by a
			// prefixed name.
			return CanRead(XmpNode.FindChildNode(a.FirstChild, NamespaceContext().GetPrefix() + StringDecoder2.GetString(1581220584)));
		}
		if (a.NodeType == XmlNodeType.Element && (XmpNode.FindChildNode(a, NamespaceContext().GetBaseUri()) != null || XmpNode.FindChildNode(a, NamespaceContext().GetResource()) != null || XmpNode.FindChildNode(a, NamespaceContext().GetValue()) != null))
		{
			return true;
		}
		return false;
	}

	[SpecialName]
	public override DraneZo.XmpFieldType FieldType()
	{
		return DraneZo.XmpFieldType.Array;
	}

	[SpecialName]
	public override DraneZo.XmpField Field()
	{
		// The value is rebuilt while holding the collection's sync root.
		object obj = GetSyncRoot();
		bool lockTaken = false;
		try
		{
			Monitor.Enter(obj, ref lockTaken);
			DraneZo.XmpValue[] array = new DraneZo.XmpValue[Count()];
			int num = 0;
			foreach (IXmpMetadataField item in this)
			{
				DraneZo.XmpField xmpField = item.Field();
				// Items named by one of three resolver names contribute only their value; the
				// others become name/value pairs. For example, a value-named item "a" and an item
				// "p:x" with value "b" give ["a", ("p:x", "b")].
				if (xmpField.Name == NamespaceContext().GetQualifiedName() || xmpField.Name == NamespaceContext().GetValue() || xmpField.Name == NamespaceContext().GetTitle())
				{
					array[num++] = xmpField.Value;
					continue;
				}
				KeyValuePair<string, DraneZo.XmpValue> keyValuePair = new KeyValuePair<string, DraneZo.XmpValue>(xmpField.Name, xmpField.Value);
				array[num++] = new DraneZo.XmpValue(keyValuePair);
			}
			// The rebuilt value is stored on the base class before returning, so base.Field()
			// reflects the current items.
			SetField(new DraneZo.XmpField(base.Field(), new DraneZo.XmpValue(array)));
			return base.Field();
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(obj);
			}
		}
	}

	[SpecialName]
	public ArrayKind GetNode()
	{
		return arrayKind;
	}

	[SpecialName]
	public void SetNode(ArrayKind a)
	{
		arrayKind = a;
	}

	public void AddName(string a)
	{
		IXmpMetadataField field = new XmpTextField(CreateItemField(NamespaceContext(), a), NamespaceContext());
		Add(field);
	}

	[SpecialName]
	public DraneZo.XmpValue[] GetValues()
	{
		// Each call rebuilds the whole value through Field().
		return Field().Value.ToArray();
	}

	private static DraneZo.XmpField CreateItemField(INamespaceResolver2 a, string b)
	{
		string prefix = a.GetPrefix();
		// This is the same local name ReadNode uses for item wrappers.
		string name = StringDecoder2.GetString(1580631168);
		string namespaceUri = a.GetNamespaceUri();
		return new DraneZo.XmpField(prefix, name, namespaceUri, new DraneZo.XmpValue(b));
	}
}

internal sealed class IndicTransliterator : TextTransformer
{
	/// <summary>
	/// The table has 11 characters, indexed by the static constants below and filled by
	/// InitializeTable in the constructor.
	/// </summary>
	protected char[] indicChars;

	public IndicTransliterator()
	{
		InitializeTable();
	}

	public static int AaSignIndex = 0;

	public static int ISignIndex = 1;

	public static int ESignIndex = 2;

	public static int AiSignIndex = 3;

	public static int VocalicRSignIndex = 4;

	public static int VocalicLSignIndex = 5;

	public static int VowelAStart = 6;

	public static int VowelAuEnd = 7;

	public static int ConsonantStart = 8;

	public static int ConsonantEnd = 9;

	public static int ViramaIndex = 10;

	public static bool IsSkippable(string a)
	{
		return false;
	}

	public override string Transform(string a, bool b, DraneZo.Text.TextEditOptions.LanguageTransformation c)
	{
		return Transform(a, b);
	}

	/// <summary>
	/// Consonants and independent vowels are copied as they are. A vowel sign removes a virama
	/// directly before it, and the i sign is swapped in front of the preceding character. For
	/// example, U+0915 U+094D U+093F becomes U+093F U+0915. Null or empty input returns an empty
	/// string.
	/// </summary>
	public override string Transform(string a, bool b)
	{
		if (string.IsNullOrEmpty(a))
		{
			return string.Empty;
		}
		StringBuilder stringBuilder = new StringBuilder(a.Length);
		for (int i = 0; i < a.Length; i++)
		{
			char c = a[i];
			if (IsConsonant(c) || IsVowel(c))
			{
				stringBuilder.Append(c);
				continue;
			}
			if (IsVowelSign(c))
			{
				// A vowel sign at the very start has nothing before it and is appended unchanged.
				int num = stringBuilder.Length - 1;
				if (num >= 0)
				{
					if (stringBuilder[num] == indicChars[ViramaIndex])
					{
						stringBuilder.Remove(num, 1);
					}
					stringBuilder.Append(c);
					// The swap position is computed after any virama removal, so the i sign swaps
					// with the character that now precedes it.
					int num2 = stringBuilder.Length - 2;
					if (c == indicChars[ISignIndex] && num2 >= 0)
					{
						Swap(stringBuilder, num2, stringBuilder.Length - 1);
					}
				}
				else
				{
					stringBuilder.Append(c);
				}
			}
			else
			{
				stringBuilder.Append(c);
			}
		}
		return stringBuilder.ToString();
	}

	protected bool IsVowel(char a)
	{
		// The range check is inclusive, from U+0905 to U+0914.
		if (a < indicChars[VowelAStart])
		{
			return false;
		}
		return a <= indicChars[VowelAuEnd];
	}

	protected bool IsVowelSign(char a)
	{
		// The first range covers U+093E to U+0948 inclusive; U+0962 and U+0963 are matched
		// separately.
		if (a >= indicChars[AaSignIndex] && a <= indicChars[AiSignIndex])
		{
			return true;
		}
		return a == indicChars[VocalicRSignIndex] || a == indicChars[VocalicLSignIndex];
	}

	protected bool IsConsonant(char a)
	{
		// The range check is inclusive, from U+0915 to U+0939.
		if (a < indicChars[ConsonantStart])
		{
			return false;
		}
		return a <= indicChars[ConsonantEnd];
	}

	private static void Swap(StringBuilder a, int b, int c)
	{
		char c2 = a[b];
		a[b] = a[c];
		a[c] = c2;
	}

	public void InitializeTable()
	{
		// Each index from 0 to 10 is assigned, so no slot is left as '\0'.
		indicChars = new char[11];
		indicChars[AaSignIndex] = '\u093e';
		indicChars[ISignIndex] = '\u093f';
		indicChars[ESignIndex] = '\u0947';
		indicChars[AiSignIndex] = '\u0948';
		indicChars[VocalicRSignIndex] = '\u0962';
		indicChars[VocalicLSignIndex] = '\u0963';
		indicChars[VowelAStart] = '\u0905';
		indicChars[VowelAuEnd] = '\u0914';
		indicChars[ConsonantStart] = '\u0915';
		indicChars[ConsonantEnd] = '\u0939';
		indicChars[ViramaIndex] = '\u094d';
	}
}
