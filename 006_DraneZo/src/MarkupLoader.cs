/*
 * Builds a tree of ReportElement nodes from markup and answers lookup and style questions about
 * that tree. ReadXml streams the markup through XmlTextReader, using a stack of open elements as
 * the parent chain. LoadFragment, ParseXmlDocument and ParseXmlFile instead cut the text into
 * nested Fragment objects by plain string searching, and BuildElement turns each Fragment into an
 * element through ElementFactory9, recursing into its children. Both paths record the root in
 * RootNode and append table and image kinds to TableNodes and ImageNodes. Most static helpers walk
 * up through context until an element holds the wanted dvit attribute or dviv property, falling
 * back to a static default; others search down through frox recursively.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

/// <summary>
/// Results of a load are split: RootNode is set on the instance whose method runs, while TableNodes
/// and ImageNodes entries go to the loader passed as an argument, and that same loader is stored in
/// each element's Context. The static tables CollectedNodes and PageNodes and the static CachedRoot
/// are shared by every instance.
/// </summary>
internal sealed class MarkupLoader
{
	/// <summary>
	/// Holds a span of markup text plus the kind used to create its element. ParseAttributes fills
	/// Attributes from the text before the first closing delimiter, and ParseBlocks cuts Text into
	/// ordered child fragments: text between tags, then each whole tagged span. TagStart, TagName
	/// and TagEnd form a cursor that carries state from one recursive ParseBlocks call to the next,
	/// so ParseBlocks runs once per Fragment.
	/// </summary>
	private sealed class Fragment
	{
		public int StartIndex;

		public int EndIndex;

		public string Kind;

		public string Text;

		/// <summary>
		/// Index in Text where the current child's opening marker starts; set by ParseBlocks before
		/// FindClosingTag reads it.
		/// </summary>
		private int TagStart;

		/// <summary>
		/// Name of the current child, taken from its opening marker; FindClosingTag and both
		/// counting methods build their search strings from it.
		/// </summary>
		private string TagName;

		/// <summary>
		/// Inclusive index of the last character of the current child's span. The starting value 2
		/// makes ParseBlocks take the end of the preceding text from the first delimiter instead,
		/// and -1 stops further parsing.
		/// </summary>
		private int TagEnd = 2;

		/// <summary>
		/// Child fragments in document order, filled by ParseBlocks and walked by BuildElement.
		/// </summary>
		public ArrayList Children = new ArrayList();

		/// <summary>
		/// Key/value pairs handed to ElementFactory9.CreateElement; ParseAttributes keeps the first
		/// value for a duplicate key.
		/// </summary>
		public StringTable10 Attributes = new StringTable10();

		public Fragment()
		{
		}

		/// <summary>
		/// Used by ParseBlocks for children; kind becomes the element name passed to the factory.
		/// </summary>
		public Fragment(string text, string kind)
		{
			Text = text;
			Kind = kind;
		}

		/// <summary>
		/// Returns true only when Text holds both delimiters and a complete first delimiter lies
		/// before the first occurrence of the second.
		/// </summary>
		public bool HasDelimiters()
		{
			if (!UtilityHelpers.Contains(Text, StringDecoder2.GetString(1580636868), true))
			{
				return false;
			}
			// Besides rejecting text without it, this check keeps the count given to IndexOf below
			// from being -1, which would make that call throw.
			if (!UtilityHelpers.Contains(Text, StringDecoder2.GetString(1580706472), true))
			{
				return false;
			}
			// IndexOf with a count searches only the characters before the second delimiter, so a
			// first delimiter overlapping or following it does not count.
			if (Text.IndexOf(StringDecoder2.GetString(1580636868), 0, Text.IndexOf(StringDecoder2.GetString(1580706472))) <= -1)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads attributes from the head of Text, the part before the first second delimiter.
		/// After four decoded sequences are removed and a trailing '/' is dropped, the head is
		/// split on '='. Each piece except the last yields a key: its tail from the last separator
		/// on. The value is the next piece up to just before its own last separator, or the whole
		/// last piece. With pieces p0, p1, p2 this gives two pairs: key from p0 with the start of
		/// p1, and key from p1 with all of p2. Any exception is logged, keeping pairs already
		/// added.
		/// </summary>
		public void ParseAttributes()
		{
			try
			{
				int index = Text.IndexOf(StringDecoder2.GetString(1580706472));
				string text  = Text.Substring(0, index);
				string text2 = text.Replace(StringDecoder2.GetString(1580700880), string.Empty).Replace(StringDecoder2.GetString(1580690398), string.Empty).Replace(StringDecoder2.GetString(1580706448), string.Empty)
					.Replace(StringDecoder2.GetString(1580706472), string.Empty);
				// An empty head makes this index -1 and throws; the catch logs it and no
				// attributes are added.
				char c = text2[text2.Length - 1];
				if (c.Equals('/'))
				{
					text2 = text2.Substring(0, text2.Length - 1);
				}
				string[] array = text2.Split('=');
				// n pieces give n - 1 key/value attempts, because a value always comes from the
				// piece after its key.
				for (int i = 0; i < array.Length - 1; i++)
				{
					int num = array[i].LastIndexOf(StringDecoder2.GetString(1580706615));
					// Starting at num keeps the separator character in the key; Trim below drops
					// it only if it is whitespace.
					string key = array[i].Substring(num, array[i].Length - num);
					int num2 = -1;
					if (i < array.Length - 2)
					{
						num2 = array[i + 1].LastIndexOf(StringDecoder2.GetString(1580706615)) - 1;
					}
					else
					{
						num2 = array[i + 1].Length - 1;
					}
					// -1 means the next piece's last separator sits at its index 0; the whole
					// piece is then taken as the value.
					if (num2 == -1)
					{
						num2 = array[i + 1].Length - 1;
					}
					string value = array[i + 1].Substring(0, num2 + 1);
					// The first occurrence of a key wins; later duplicates are dropped silently.
					if (!Attributes.Contains(key.Trim()))
					{
						Attributes.Add(key.Trim(), value.Trim());
					}
				}
			}
			catch (Exception ex)
			{
				ErrorLog.codc(ex);
			}
		}

		/// <summary>
		/// Starts the search at index 1, so a marker at index 0 alone does not count as a nested
		/// block.
		/// </summary>
		public bool HasBlocks()
		{
			if (Text.IndexOf(StringDecoder2.GetString(1580636892), 1) > -1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Each call takes one child from the cursor onward: the text since the previous child
		/// becomes a text-kind fragment, the tagged span becomes a fragment of kind TagName, and
		/// the call recurses from the new TagEnd. When no further opening marker exists, the text
		/// up to the next 1580706448 marker is added as a trailing text fragment. Recursion depth
		/// grows with the number of children, and exceptions are logged and end the parse with the
		/// children found so far.
		/// </summary>
		public void ParseBlocks()
		{
			try
			{
				// num is the last index of what came before this child: the previous TagEnd, or on
				// the first call the position of the first delimiter. It is read now because
				// FindClosingTag overwrites TagEnd.
				int num = TagEnd;
				if (TagEnd == 2)
				{
					num = Text.IndexOf(StringDecoder2.GetString(1580706472));
				}
				// FindClosingTag leaves -1 when no end of the span was found; the recursion below
				// then lands here and stops.
				if (TagEnd == -1)
				{
					return;
				}
				TagStart = Text.IndexOf(StringDecoder2.GetString(1580636892), TagEnd);
				if (TagStart == -1)
				{
					// Length of the text strictly between TagEnd and the next 1580706448 marker; a
					// missing marker gives a negative length and no trailing fragment.
					int num2 = Text.IndexOf(StringDecoder2.GetString(1580706448), TagEnd) - TagEnd - 1;
					if (num2 > 0)
					{
						string text = Text.Substring(TagEnd + 1, num2);
						if (text.Length > 0)
						{
							Fragment value = new Fragment(text, StringDecoder2.GetString(1580693705));
							Children.Add(value);
						}
					}
					return;
				}
				int num3 = Text.IndexOf(StringDecoder2.GetString(1580706615), TagStart);
				int num4 = Text.IndexOf(StringDecoder2.GetString(1580706472), TagStart);
				string text2 = string.Empty;
				// The name ends at the first separator if it comes before the first 1580706472
				// delimiter after TagStart, else at that delimiter.
				int length = num4;
				if (num3 != -1 && num3 < num4 && num3 != -1)
				{
					length = num3;
				}
				text2 = Text.Substring(TagStart, length - TagStart);
				// Both opening markers are removed and the remainder trimmed, leaving the bare
				// name used to find the matching end.
				TagName = text2.Replace(StringDecoder2.GetString(1580636892), string.Empty).Replace(StringDecoder2.GetString(1580711127), string.Empty).Trim();
				// Must follow the TagName assignment, since the end search is built from the name,
				// and precede the slicing below, which needs the new TagEnd.
				FindClosingTag();
				// Length of the text strictly between the previous end and this tag: for num 10
				// and TagStart 15 it is 4, the characters at 11 to 14.
				int num5 = TagStart - 1 - num;
				if (num5 > 0)
				{
					string text3 = Text.Substring(num + 1, num5);
					// Comments are removed only from text between children, not from tagged spans
					// or the trailing text.
					text3 = StripComments(text3);
					if (text3.Length > 0)
					{
						Fragment value2 = new Fragment(text3, StringDecoder2.GetString(1580693705));
						Children.Add(value2);
					}
				}
				string text4 = string.Empty;
				// The span runs from TagStart to TagEnd inclusive; a TagEnd of -1 makes this
				// length non-positive, so no tag fragment is added.
				if (TagEnd - TagStart + 1 > 0)
				{
					text4 = Text.Substring(TagStart, TagEnd - TagStart + 1);
				}
				if (text4.Length > 0)
				{
					Fragment value3 = new Fragment(text4, TagName);
					Children.Add(value3);
				}
				// While characters remain after the span, the next call continues from TagEnd.
				if (TagEnd < Text.Length)
				{
					ParseBlocks();
				}
			}
			catch (Exception ex)
			{
				ErrorLog.codc(ex);
			}
		}

		/// <summary>
		/// Repeatedly removes from the first 1580636881 marker through two characters past the
		/// start of the first 1580636906 marker. The loop stops once either marker is missing or
		/// the end marker comes first, and each pass shortens the text so it ends. A removal
		/// running past the end throws, and the catch returns the text as stripped so far.
		/// </summary>
		private static string StripComments(string text)
		{
			try
			{
				if (text.IndexOf(StringDecoder2.GetString(1580636881)) == -1)
				{
					return text;
				}
				int num = text.IndexOf(StringDecoder2.GetString(1580636881));
				int num2 = text.IndexOf(StringDecoder2.GetString(1580636906));
				while (num != -1 && num2 != -1 && num < num2)
				{
					text = text.Remove(num, num2 - num + 3);
					num = text.IndexOf(StringDecoder2.GetString(1580636881));
					num2 = text.IndexOf(StringDecoder2.GetString(1580636906));
				}
				return text;
			}
			catch (Exception ex)
			{
				ErrorLog.codc(ex);
				return text;
			}
		}

		/// <summary>
		/// Sets TagEnd to the inclusive end of the child starting at TagStart. When a 1580690398
		/// marker follows with no delimiter of either kind before it, the span ends at that marker
		/// plus one. Otherwise the end sequence built from TagName is searched and checked against
		/// nesting, with the fallback described below. Exceptions are logged by message only and
		/// leave TagEnd as it was at the throw.
		/// </summary>
		private void FindClosingTag()
		{
			try
			{
				int num = Text.IndexOf(StringDecoder2.GetString(1580690398), TagStart);
				if (num != -1)
				{
					string text = Text.Substring(TagStart + 1, num - TagStart - 1);
					// Any delimiter between the tag start and the 1580690398 marker means that
					// marker belongs to some later tag, so the search for an end sequence runs
					// instead.
					if (text.IndexOf(StringDecoder2.GetString(1580706448)) == -1 && text.IndexOf(StringDecoder2.GetString(1580706472)) == -1)
					{
						TagEnd = num + 1;
						return;
					}
				}
				// If no end tag with this name exists, the span falls back to the next
				// self-closing sequence. When even that is missing, TagEnd stays -1 and no
				// further children are taken.
				TagEnd = Text.IndexOf(StringDecoder2.GetString(1580636924) + TagName + StringDecoder2.GetString(1580706472), TagStart);
				if (TagEnd == -1)
				{
					TagEnd = Text.IndexOf(StringDecoder2.GetString(1580690398), TagStart);
					if (TagEnd != -1)
					{
						TagEnd++;
					}
					return;
				}
				// CountCloseTags sees only the text before TagEnd, so it misses the candidate end
				// at TagEnd itself; the +1 adds it. The span is balanced once openings are no more
				// than ends.
				int num2 = CountOpenTags();
				int num3 = CountCloseTags() + 1;
				int num4 = 0;
				if (num2 > num3)
				{
					// Example: two openings of the name before the first end sequence give 2 > 0 +
					// 1, so the search moves to the second end sequence, where 2 > 1 + 1 is false
					// and the loop stops.
					do
					{
						num4++;
						// Searching from TagEnd + TagName.Length moves past the current candidate.
						// If no later one exists, TagEnd becomes -1, CountOpenTags returns -1 and
						// the close count becomes 0, so the loop ends with TagEnd -1.
						TagEnd = Text.IndexOf(StringDecoder2.GetString(1580636924) + TagName + StringDecoder2.GetString(1580706472), TagEnd + TagName.Length);
						num2 = CountOpenTags();
						num3 = CountCloseTags() + 1;
					}
					while (num4 <= 1024 && num2 > num3);
				}
				if (TagEnd != -1)
				{
					// Moves TagEnd from the start of the end sequence to its last character,
					// keeping TagEnd an inclusive index.
					TagEnd += (StringDecoder2.GetString(1580636924) + TagName + StringDecoder2.GetString(1580706472)).Length - 1;
				}
			}
			catch (Exception ex)
			{
				ErrorLog.codc(ex.Message);
			}
		}

		/// <summary>
		/// Counts opening occurrences of TagName in Text from TagStart up to but not including
		/// TagEnd, so the current child's own opening is counted. Two forms are summed: the name
		/// followed by a separator, counted subject to the test below, and the name followed
		/// directly by the 1580706472 delimiter, each counted. Each form stops after 80000 matches.
		/// It returns -1 when TagEnd precedes TagStart or on an exception.
		/// </summary>
		private int CountOpenTags()
		{
			try
			{
				if (TagEnd - TagStart < 0)
				{
					return -1;
				}
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(Text, TagStart, TagEnd - TagStart);
				int num = 0;
				int num2 = 0;
				string text = StringDecoder2.GetString(1580636892) + TagName + StringDecoder2.GetString(1580706615);
				while (true)
				{
					num = stringBuilder.ToString().IndexOf(text, num);
					int num3 = -1;
					if (num != -1)
					{
						num3 = stringBuilder.ToString().IndexOf(StringDecoder2.GetString(1580690398), num);
					}
					int num4 = -1;
					if (num != -1)
					{
						num4 = stringBuilder.ToString().IndexOf(StringDecoder2.GetString(1580706472), num);
					}
					// A match is counted unless its tag closes itself.
					if (num != -1 && (num4 == -1 || num3 == -1 || num4 < num3))
					{
						// A match missing either later marker is counted too.
						num2++;
					}
					if (num != -1)
					{
						// Advancing one character past the match lets the next search find the
						// following occurrence and keeps the loop from repeating a match.
						num++;
					}
					if (num2 > 80000 || num == -1)
					{
						break;
					}
				}
				text = StringDecoder2.GetString(1580636892) + TagName + StringDecoder2.GetString(1580706472);
				num = 0;
				int i = 0;
				while (num != -1)
				{
					num = stringBuilder.ToString().IndexOf(text, num);
					if (num != -1)
					{
						i++;
						num++;
					}
					if (i > 80000)
					{
						break;
					}
				}
				return num2 + i;
			}
			catch (Exception ex)
			{
				ErrorLog.codc(ex);
				return -1;
			}
		}

		/// <summary>
		/// Counts end sequences for TagName from TagStart up to but not including TagEnd, so an end
		/// sequence starting at TagEnd is left out. It returns -1 when TagEnd precedes TagStart or
		/// on an exception.
		/// </summary>
		private int CountCloseTags()
		{
			try
			{
				if (TagEnd - TagStart < 0)
				{
					return -1;
				}
				string text = Text.Substring(TagStart, TagEnd - TagStart);
				int num = 0;
				int num2 = 0;
				while (true)
				{
					num = text.ToString().IndexOf(StringDecoder2.GetString(1580636924) + TagName + StringDecoder2.GetString(1580706472), num);
					if (num != -1)
					{
						num2++;
						num++;
					}
					if (num2 > 80000 || num == -1)
					{
						break;
					}
				}
				return num2;
			}
			catch (Exception ex)
			{
				ErrorLog.codc(ex);
				return -1;
			}
		}
	}

	/// <summary>
	/// Set by InitializeNamespaces from an XPath query on Document and read by index in
	/// GetNodeValue; it stays null until that call succeeds.
	/// </summary>
	public XmlNodeList ParsedNodes;

	/// <summary>
	/// Queried by InitializeNamespaces; none of the build methods here load content into it.
	/// </summary>
	public XmlDocument Document = new XmlDocument();

	/// <summary>
	/// Set when ReadXml meets the root element or BuildElement builds a root-kind fragment;
	/// ResolveReferences, ApplyStyles, ProcessDocument and BuildCache start from it.
	/// </summary>
	public BindingTarget2 RootNode;

	/// <summary>
	/// Table-kind elements keyed 0, 1, 2 and so on by the count at insertion; GatherNodeText reads
	/// them.
	/// </summary>
	public Hashtable TableNodes = new Hashtable();

	/// <summary>
	/// Shared by all loaders. CopyEntries writes integer-keyed text runs into it, so a later copy
	/// overwrites entries with the same index.
	/// </summary>
	public static Hashtable CollectedNodes = new Hashtable();

	/// <summary>
	/// Text-kind elements with a non-empty Tag, appended in pre-order by CollectLinks.
	/// </summary>
	public Hashtable ValueNodes = new Hashtable();

	/// <summary>
	/// Maps an element's anchor attribute value to a TextPair of nesting level and heading text;
	/// the first element with a given value wins.
	/// </summary>
	public Hashtable Anchors = new Hashtable();

	/// <summary>
	/// Shared by all loaders and appended to by CollectSearchNodes.
	/// </summary>
	public static Hashtable PageNodes = new Hashtable();

	/// <summary>
	/// Image-kind elements keyed by insertion count. LinkNodeIdentifiers reads them by integer
	/// index 0 to Count - 1, which depends on those consecutive keys.
	/// </summary>
	public Hashtable ImageNodes = new Hashtable();

	/// <summary>
	/// Maps an image element's froy value to the element; filled by LinkNodeIdentifiers.
	/// </summary>
	public Hashtable NodesByKey = new Hashtable();

	public ChildHost Resources;

	public LayoutElement ActiveNode;

	public string TitleText = string.Empty;

	public string HeaderText = string.Empty;

	public string SubtitleText = string.Empty;

	public string NoteText = string.Empty;

	public string DefaultLabel = StringDecoder2.GetString(1580670590);

	public static string DefaultName = StringDecoder2.GetString(1580728209);

	/// <summary>
	/// Used as the font size fallback and, through DefaultWidth, as the base of the width fallback.
	/// </summary>
	public static int DefaultFontSize = 10;

	private static FontStyle DefaultFontStyle = FontStyle.Regular;

	public static string DefaultStyleName = StringDecoder2.GetString(1580725851);

	public static string DefaultLineHeight = StringDecoder2.GetString(1580639919);

	public static string DefaultCaption = StringDecoder2.GetString(1580642107);

	public static decimal PercentScale = 100m;

	private static string DefaultNodeLabel = StringDecoder2.GetString(1580719516);

	/// <summary>
	/// MeasureTextWidth multiplies the measured width by this before rounding.
	/// </summary>
	private static float MeasureScale = 1.2f;

	/// <summary>
	/// Static initializers run once in textual order, so this is 20 computed from the initial
	/// DefaultFontSize; a later change to DefaultFontSize does not update it.
	/// </summary>
	private static int DefaultWidth = DefaultFontSize * 2;

	public static Color DefaultColor = Color.Black;

	private static Color DefaultBackColor = Color.White;

	public static RoutingStep CurrentSource = null;

	/// <summary>
	/// The first element of root kind found by FindNodeByAttribute, FindNodeByText or
	/// FindNodeWithAttribute; no method here clears it. It only gates those searches and is not
	/// where they start.
	/// </summary>
	private static ReportElement CachedRoot = null;

	/// <summary>
	/// Builds a tree from markup through the Fragment path, starting at the first 1580636912 marker
	/// and treating all of it as one root-kind fragment. Unlike ParseXmlDocument and ParseXmlFile
	/// it does not flatten line breaks and tabs. A missing marker makes Substring throw, and the
	/// exception is logged with nothing built.
	/// </summary>
	public void LoadFragment(string markup, MarkupLoader loader)
	{
		try
		{
			ElementFactory9 factory = new ElementFactory9();
			Fragment fragment = new Fragment();
			fragment.Text = markup.Substring(markup.IndexOf(StringDecoder2.GetString(1580636912)));
			fragment.Kind = StringDecoder2.GetString(1580665988);
			fragment.StartIndex = 0;
			fragment.EndIndex = fragment.Text.Length - 1;
			BuildElement(fragment, factory, null, loader);
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Loads an XSLT stylesheet from the bytes of Defaults5.DefaultLabel in Encoding.Default, runs
	/// it over the markup and discards the output. It returns true whenever the transform
	/// completes; a failing load or transform throws to the caller, whose catch logs it so the
	/// build does not happen.
	/// </summary>
	private static bool ValidateMarkup(string markup, bool strict)
	{
		XmlTextReader stylesheet = new XmlTextReader(new MemoryStream(Encoding.Default.GetBytes(Defaults5.DefaultLabel)));
		XslTransform xslTransform = new XslTransform();
		xslTransform.Load(stylesheet);
		XPathDocument document = new XPathDocument(new StringReader(markup));
		XmlTextWriter writer = new XmlTextWriter(new StringWriter(new StringBuilder()));
		xslTransform.Transform(document, null, writer);
		return true;
	}

	/// <summary>
	/// Serializes the document to text and reuses the string overload.
	/// </summary>
	public void ReadXml(XmlDocument xml, MarkupLoader loader, bool strict)
	{
		ReadXml(xml.OuterXml, loader, strict);
	}

	/// <summary>
	/// Builds the tree by streaming the markup with XmlTextReader; source may be a file path or the
	/// markup itself, chosen by File.Exists. A stack holds open elements, and its top is the parent
	/// of each new node. Elements whose names lack the 1580655952 prefix are skipped, but their
	/// content still attaches to the nearest prefixed ancestor. Reading stops at the end of the
	/// root element, and any exception, including the one from ThrowError, is logged by the outer
	/// catch.
	/// </summary>
	public void ReadXml(string source, MarkupLoader loader, bool strict)
	{
		try
		{
			ElementFactory9 factory = new ElementFactory9();
			Stack stack = new Stack();
			string text = string.Empty;
			if (File.Exists(source))
			{
				text = Environment2.ReadTextFile(source);
			}
			else
			{
				text = source;
			}
			if (!UtilityHelpers.Contains(text, StringDecoder2.GetString(1580636912), true))
			{
				ThrowError(StringDecoder2.GetString(1580636801));
				return;
			}
			if (!ValidateMarkup(text, strict))
			{
				return;
			}
			XmlTextReader xmlTextReader = ((!File.Exists(source)) ? new XmlTextReader(new StringReader(source)) : new XmlTextReader(source));
			// With a null resolver the reader does not fetch external resources such as DTDs or
			// external entities.
			xmlTextReader.XmlResolver = null;
			// The null sentinel makes Peek return null as the parent of anything read before the
			// root is pushed.
			stack.Push(null);
			try
			{
			while (xmlTextReader.Read())
			{
				// A fresh table per node, so attributes never carry over from one node to the
				// next.
				StringTable10 attributes = new StringTable10();
				if (xmlTextReader.HasAttributes)
				{
					for (int i = 0; i < xmlTextReader.AttributeCount; i++)
					{
						xmlTextReader.MoveToAttribute(i);
						attributes.Add(xmlTextReader.Name, xmlTextReader.Value);
					}
					// Returns the reader from the last attribute to the element, so Name, NodeType
					// and IsEmptyElement below describe the element again.
					xmlTextReader.MoveToElement();
				}
				LayoutNode10 node;
				if (xmlTextReader.NodeType == XmlNodeType.Text || xmlTextReader.NodeType == XmlNodeType.Whitespace || xmlTextReader.NodeType == XmlNodeType.CDATA)
				{
					// Text, whitespace and CDATA all become text-kind elements whose Tag holds the
					// raw value.
					node = factory.CreateElement(StringDecoder2.GetString(1580693705), attributes, stack.Peek() as ReportElement);
					(node as ReportElement).Context = loader;
					node.Tag = xmlTextReader.Value;
					if (xmlTextReader.NodeType == XmlNodeType.CDATA)
					{
						node.Tag = node.Tag.Replace(StringDecoder2.GetString(1580706448), StringDecoder2.GetString(1580636858)).Replace(StringDecoder2.GetString(1580706472), StringDecoder2.GetString(1580655950));
					}
					// For text, whitespace and CDATA nodes the reader's Name is empty, so this
					// attaches the node whenever the stack top is an element and leaves it
					// unattached under the null sentinel.
					if (xmlTextReader.Name != null && !xmlTextReader.Name.Equals(StringDecoder2.GetString(1580655938)) && stack.Peek() is ReportElement)
					{
						(stack.Peek() as ReportElement).frox.Add(node);
					}
				}
				if (xmlTextReader.NodeType == XmlNodeType.Element)
				{
					if (!xmlTextReader.Name.StartsWith(StringDecoder2.GetString(1580655952)))
					{
						continue;
					}
					node = factory.CreateElement(xmlTextReader.Name.Replace(StringDecoder2.GetString(1580655952), string.Empty), attributes, stack.Peek() as ReportElement);
					// An unknown name is logged with the prefixed name and skipped; its content
					// still attaches to the current stack top.
					if (node == null)
					{
						ErrorLog.codc(StringDecoder2.GetString(1580655978) + xmlTextReader.Name);
						continue;
					}
					(node as ReportElement).Context = loader;
					ReportElement element = node as ReportElement;
					// Only the root goes unattached. A prefixed non-root element before the root
					// finds the null sentinel on top, and this line throws into the outer catch,
					// ending the read.
					if (!xmlTextReader.Name.Equals(StringDecoder2.GetString(1580655938)))
					{
						(stack.Peek() as ReportElement).frox.Add(node);
					}
					// An empty element has no EndElement to pop it, so pushing it would leave the
					// stack one level too deep.
					if (!xmlTextReader.IsEmptyElement)
					{
						stack.Push(node);
					}
					if (xmlTextReader.Name.Equals(StringDecoder2.GetString(1580655938)))
					{
						RootNode = (BindingTarget2)node;
					}
					if (element.ElementName().Equals(StringDecoder2.GetString(1580716590)))
					{
						loader.TableNodes.Add(loader.TableNodes.Count, node);
					}
					if (element.ElementName().Equals(StringDecoder2.GetString(1580716155)))
					{
						loader.ImageNodes.Add(loader.ImageNodes.Count, node);
					}
				}
				if (xmlTextReader.NodeType != XmlNodeType.EndElement)
				{
					continue;
				}
				// Pops only when the end tag matches the element on top, so end tags of skipped
				// unprefixed elements leave the stack unchanged.
				if (xmlTextReader.Name == string.Concat(StringDecoder2.GetString(1580655952), (stack.Peek() as ReportElement).ElementName()))
				{
					stack.Pop();
				}
				// Anything after the root's end tag is not read.
				if (xmlTextReader.Name.Equals(StringDecoder2.GetString(1580655938)))
				{
					break;
				}
			}
			}
			finally
			{
				// Closes the reader even when the loop throws, before the outer catch logs the
				// exception.
				xmlTextReader.Close();
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Builds through the Fragment path from the serialized document, with tabs and line breaks
	/// flattened to spaces first; a missing 1580636912 marker throws and is logged.
	/// </summary>
	public void ParseXmlDocument(XmlDocument xml, MarkupLoader loader)
	{
		try
		{
			ElementFactory9 factory = new ElementFactory9();
			Fragment fragment = new Fragment();
			string text = xml.OuterXml;
			fragment.Text = text.Substring(text.IndexOf(StringDecoder2.GetString(1580636912)));
			fragment.Kind = StringDecoder2.GetString(1580665988);
			fragment.Text = NormalizeWhitespace(fragment.Text);
			fragment.StartIndex = 0;
			fragment.EndIndex = fragment.Text.Length - 1;
			BuildElement(fragment, factory, null, loader);
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Reads the file, requires the 1580636912 marker and a completed stylesheet transform, then
	/// builds through the Fragment path with whitespace flattened. A missing marker goes to
	/// ThrowError, whose exception this method's own catch logs.
	/// </summary>
	public void ParseXmlFile(string path, MarkupLoader loader, bool strict)
	{
		try
		{
			ElementFactory9 factory = new ElementFactory9();
			Fragment fragment = new Fragment();
			string text = Environment2.ReadTextFile(path);
			if (!UtilityHelpers.Contains(text, StringDecoder2.GetString(1580636912), true))
			{
				ThrowError(StringDecoder2.GetString(1580636801));
				return;
			}
			if (!ValidateMarkup(text, strict))
			{
				return;
			}
			fragment.Text = text.Substring(text.IndexOf(StringDecoder2.GetString(1580636912)));
			fragment.Kind = StringDecoder2.GetString(1580665988);
			fragment.Text = NormalizeWhitespace(fragment.Text);
			fragment.StartIndex = 0;
			fragment.EndIndex = fragment.Text.Length - 1;
			BuildElement(fragment, factory, null, loader);
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Throws unconditionally; every caller here sits inside a try, so the message ends up in
	/// ErrorLog.
	/// </summary>
	public void ThrowError(string text)
	{
		string message = text;
		throw new Exception(message);
	}

	/// <summary>
	/// Swaps tab, carriage return and line feed one for one with a space, so the length and every
	/// index stay the same: a carriage return and line feed between two letters become two spaces.
	/// </summary>
	private static string NormalizeWhitespace(string text)
	{
		try
		{
			text = text.Replace('\t', ' ');
			text = text.Replace('\r', ' ');
			text = text.Replace('\n', ' ');
			return text;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return text;
		}
	}

	/// <summary>
	/// Returns the 1580726268 attribute of the element or its nearest ancestor holding it, or
	/// DefaultName when none does or the element is null.
	/// </summary>
	public static string GetNodeName(ReportElement element)
	{
		try
		{
			while (true)
			{
				if (element.dvit[(object)StringDecoder2.GetString(1580726268)] != null)
				{
					string name = element.dvit[(object)StringDecoder2.GetString(1580726268)] as string;
					return name;
				}
				element = element.context;
				if (element == null)
				{
					return DefaultName;
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return DefaultName;
		}
	}

	/// <summary>
	/// Returns the 1580716745 attribute from the element or its nearest ancestor, or
	/// DefaultNodeLabel when none has it.
	/// </summary>
	public static string GetNodeLabel(ReportElement element)
	{
		try
		{
			while (true)
			{
				if (element.dvit[(object)StringDecoder2.GetString(1580716745)] != null)
				{
					string label = element.dvit[(object)StringDecoder2.GetString(1580716745)] as string;
					return label;
				}
				element = element.context;
				if (element == null)
				{
					return DefaultNodeLabel;
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return DefaultNodeLabel;
		}
	}

	/// <summary>
	/// Pre-order depth-first search below the start element, excluding the start itself, for the
	/// first element with the given name whose attribute equals the value. A null value never
	/// matches because the attribute must be present. Returns null when no root-kind element was
	/// ever found.
	/// </summary>
	public static ReportElement FindNodeByAttribute(ReportElement element, string elementName, string attributeName, string attributeValue)
	{
		try
		{
			if (CachedRoot == null)
			{
				// This walk reuses element, so on the call that fills CachedRoot the search below
				// starts from the root it found; once CachedRoot is set, later calls search from
				// their argument.
				while (true)
				{
					if (element.ElementName().Equals(StringDecoder2.GetString(1580665988)))
					{
						CachedRoot = element;
						break;
					}
					element = element.context;
					if (element == null)
					{
						break;
					}
				}
			}
			if (CachedRoot == null)
			{
				return null;
			}
			foreach (ReportElement item in element.frox)
			{
				if (item.ElementName().Equals(elementName) && item.dvit[(object)attributeName] != null && item.dvit[(object)attributeName] as string == attributeValue)
				{
					return item;
				}
				if (item.frox.Count > 0)
				{
					ReportElement found = FindNodeByAttribute(item, elementName, attributeName, attributeValue);
					if (found != null)
					{
						return found;
					}
				}
			}
			return null;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return null;
		}
	}

	/// <summary>
	/// Pre-order search below the start for the first element whose Tag contains text, compared
	/// through UtilityHelpers.Contains with its third argument true. The root check and its effect
	/// on the start element are the same as in FindNodeByAttribute.
	/// </summary>
	public static ReportElement FindNodeByText(ReportElement element, string text)
	{
		try
		{
			if (CachedRoot == null)
			{
				while (true)
				{
					if (element.ElementName().Equals(StringDecoder2.GetString(1580665988)))
					{
						CachedRoot = element;
						break;
					}
					element = element.context;
					if (element == null)
					{
						break;
					}
				}
			}
			if (CachedRoot == null)
			{
				return null;
			}
			foreach (ReportElement item in element.frox)
			{
				if (item.Tag != null && UtilityHelpers.Contains(item.Tag, text, true))
				{
					return item;
				}
				if (item.frox.Count > 0)
				{
					ReportElement found = FindNodeByText(item, text);
					if (found != null)
					{
						return found;
					}
				}
			}
			return null;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return null;
		}
	}

	/// <summary>
	/// Like FindNodeByAttribute but matches any element name, comparing only the attribute value.
	/// </summary>
	public static ReportElement FindNodeWithAttribute(ReportElement element, string attributeName, string attributeValue)
	{
		try
		{
			if (CachedRoot == null)
			{
				while (true)
				{
					if (element.ElementName().Equals(StringDecoder2.GetString(1580665988)))
					{
						CachedRoot = element;
						break;
					}
					element = element.context;
					if (element == null)
					{
						break;
					}
				}
			}
			if (CachedRoot == null)
			{
				return null;
			}
			foreach (ReportElement item in element.frox)
			{
				if (item.dvit[(object)attributeName] != null && item.dvit[(object)attributeName] as string == attributeValue)
				{
					return item;
				}
				if (item.frox.Count > 0)
				{
					ReportElement found = FindNodeWithAttribute(item, attributeName, attributeValue);
					if (found != null)
					{
						return found;
					}
				}
			}
			return null;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return null;
		}
	}

	/// <summary>
	/// Returns the first descendant, in pre-order, whose dvit has a non-null value for key; the
	/// start element itself is not tested. The inner loop runs at most once per child.
	/// </summary>
	public static ReportElement FindFirstWithKey(ReportElement element, string key)
	{
		try
		{
			foreach (ReportElement item in element.frox)
			{
				while (true)
				{
					if (item.dvit[(object)key] == null)
					{
						if (item.frox.Count > 0)
						{
							ReportElement found = FindFirstWithKey(item, key);
							if (found != null)
							{
								return found;
							}
						}
						break;
					}
					return item;
				}
			}
			return null;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return null;
		}
	}

	/// <summary>
	/// Tests ancestors from the parent upward and returns the first with the given name. The loop
	/// ends after the topmost ancestor has been tested as a parent, leaving null. An element with
	/// no parent throws, and the catch also yields null.
	/// </summary>
	public static void FindParentOfType(ReportElement element, string elementName, out ReportElement parent)
	{
		try
		{
			while (true)
			{
				if (element.context.ElementName().Equals(elementName))
				{
					parent = element.context;
					return;
				}
				element = element.context;
				if (element.context == null)
				{
					break;
				}
			}
			parent = null;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			parent = null;
		}
	}

	/// <summary>
	/// Returns, as a ModelBase, the dviv value for the key from the nearest ancestor holding it;
	/// the element itself is not checked. It yields null when no ancestor has the key or the value
	/// is not a ModelBase.
	/// </summary>
	public static void FindParentProperty(ReportElement element, string propertyName, out ModelBase property)
	{
		try
		{
			while (true)
			{
				if (element.context.dviv.ContainsKey(propertyName))
				{
					property = element.context.dviv[propertyName] as ModelBase;
					return;
				}
				element = element.context;
				if (element.context == null)
				{
					break;
				}
			}
			property = null;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			property = null;
		}
	}

	/// <summary>
	/// Pre-order depth-first search for the first descendant with the given name; the start element
	/// itself is never returned.
	/// </summary>
	public static void FindChildOfType(ReportElement element, string elementName, out ReportElement child)
	{
		try
		{
			IEnumerator enumerator = element.frox.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ReportElement item = (ReportElement)enumerator.Current;
					if (item.ElementName().Equals(elementName))
					{
						child = item;
						return;
					}
					if (item.frox.Count <= 0)
					{
						continue;
					}
					FindChildOfType(item, elementName, out var found);
					if (found != null)
					{
						child = found;
						return;
					}
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			child = null;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			child = null;
		}
	}

	/// <summary>
	/// Gathers every descendant with the given name in pre-order, each item before the matches
	/// below it, into a new table keyed 0 to n-1. Each recursive call builds its own table, and the
	/// caller appends its entries at the next free keys.
	/// </summary>
	public static void CollectChildrenOfType(ReportElement element, string elementName, Hashtable collected, out Hashtable result)
	{
		try
		{
			result = new Hashtable();
			IEnumerator enumerator = element.frox.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ReportElement item = (ReportElement)enumerator.Current;
					if (item.ElementName().Equals(elementName))
					{
						result.Add(result.Count, item);
					}
					if (item.frox.Count <= 0)
					{
						continue;
					}
					CollectChildrenOfType(item, elementName, result, out var found);
					if (found.Count <= 0)
					{
						continue;
					}
					IDictionaryEnumerator enumerator2 = found.GetEnumerator();
					try
					{
						while (enumerator2.MoveNext())
						{
							DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator2.Current;
							result.Add(result.Count, dictionaryEntry.Value);
						}
					}
					finally
					{
						IDisposable disposable = enumerator2 as IDisposable;
						if (disposable != null)
						{
							disposable.Dispose();
						}
					}
				}
			}
			finally
			{
				IDisposable disposable2 = enumerator as IDisposable;
				if (disposable2 != null)
				{
					disposable2.Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			result = new Hashtable();
		}
	}

	/// <summary>
	/// Needs a 1580716958 attribute on the element or an ancestor, and a root-kind element above
	/// it; without either it returns DefaultWidth. It then takes the first descendant of the root
	/// named elementName and parses that element's 1580716174 attribute with
	/// UnitParser.ParseLength. When no such descendant exists, the null throws and DefaultWidth
	/// comes back.
	/// </summary>
	public static int ComputeIndent(string elementName, ReportElement element)
	{
		try
		{
			ReportElement node = element;
			string text = string.Empty;
			do
			{
				if (node.dvit[(object)StringDecoder2.GetString(1580716958)] != null)
				{
					text = node.dvit[(object)StringDecoder2.GetString(1580716958)] as string;
					break;
				}
				node = node.context;
			}
			while (node != null);
			if (!UtilityHelpers.HasLength(text))
			{
				return DefaultWidth;
			}
			ReportElement root = null;
			node = element;
			do
			{
				if (node.ElementName().Equals(StringDecoder2.GetString(1580665988)))
				{
					root = node;
					break;
				}
				node = node.context;
			}
			while (node != null);
			if (root == null)
			{
				return DefaultWidth;
			}
			FindChildOfType(root, elementName, out var child);
			if (child.dvit[(object)StringDecoder2.GetString(1580716174)] != null)
			{
				return UnitParser.ParseLength(StringDecoder2.GetString(1580716174), child.dvit[(object)StringDecoder2.GetString(1580716174)] as string);
			}
			return DefaultWidth;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return DefaultWidth;
		}
	}

	/// <summary>
	/// Deletes every occurrence of four decoded sequences, one after another; a null text throws
	/// and yields an empty string.
	/// </summary>
	public static string RemoveMarkup(string text)
	{
		try
		{
			text = text.Replace(StringDecoder2.GetString(1580706615), string.Empty);
			text = text.Replace(StringDecoder2.GetString(1580706482), string.Empty);
			text = text.Replace(StringDecoder2.GetString(1580706464), string.Empty);
			text = text.Replace(StringDecoder2.GetString(1580709212), string.Empty);
			return text;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return string.Empty;
		}
	}

	/// <summary>
	/// Concatenates the element's Tag with the text of every descendant in pre-order; a null Tag
	/// adds nothing, since string concatenation treats null as empty.
	/// </summary>
	public static string ExtractText(ReportElement element)
	{
		try
		{
			string text = element.Tag;
			if (element.frox.Count > 0)
			{
				IEnumerator enumerator = element.frox.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						ReportElement item = (ReportElement)enumerator.Current;
						text += ExtractText(item);
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			return text;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return string.Empty;
		}
	}

	/// <summary>
	/// Same concatenation as ExtractText, then removes the four sequences RemoveMarkup removes,
	/// applied once to the joined text.
	/// </summary>
	public static string ExtractPlainText(ReportElement element)
	{
		try
		{
			string text = element.Tag;
			if (element.frox.Count > 0)
			{
				IEnumerator enumerator = element.frox.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						ReportElement item = (ReportElement)enumerator.Current;
						text += ExtractText(item);
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			text = text.Replace(StringDecoder2.GetString(1580706615), string.Empty);
			text = text.Replace(StringDecoder2.GetString(1580706482), string.Empty);
			text = text.Replace(StringDecoder2.GetString(1580706464), string.Empty);
			text = text.Replace(StringDecoder2.GetString(1580709212), string.Empty);
			return text;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return string.Empty;
		}
	}

	/// <summary>
	/// Returns one table of text runs from all children, keyed 0 to n-1 in the order
	/// CollectTextRuns produces them, or an empty table when there are no children.
	/// </summary>
	public static Hashtable CollectTextNodes(ReportElement element)
	{
		try
		{
			Hashtable hashtable = new Hashtable();
			Hashtable hashtable2;
			if (element.frox.Count > 0)
			{
				IEnumerator enumerator = element.frox.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						ReportElement item = (ReportElement)enumerator.Current;
						// The same table collects the runs of every child, so each copy sends all
						// entries gathered so far. Keys already in CollectedNodes get the new
						// value.
						CollectTextRuns(hashtable, item);
						if (hashtable.Count > 0)
						{
							CopyEntries(hashtable, CollectedNodes);
						}
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				hashtable2 = hashtable;
			}
			else
			{
				hashtable2 = new Hashtable();
			}
			return hashtable2;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return new Hashtable();
		}
	}

	/// <summary>
	/// Font size plus twice the 1580725941 percentage from the nearest element holding it, or twice
	/// the font size when none is found before an element named 1580663181 or the top. Example:
	/// size 10 and a parsed 5 give 20, and size 10 with no attribute also gives 20. The walk checks
	/// the attribute before the name, so the stopping element's own attribute is still used.
	/// </summary>
	public static int ComputeWidth(ReportElement element)
	{
		try
		{
			int num = GetFontSize(element);
			while (true)
			{
				if (element.dvit[(object)StringDecoder2.GetString(1580725941)] != null)
				{
					int num3 = UnitParser.ParsePercentage(StringDecoder2.GetString(1580725941), element.dvit[(object)StringDecoder2.GetString(1580725941)] as string);
					return num + num3 * 2;
				}
				if (element.ElementName().Equals(StringDecoder2.GetString(1580663181)))
				{
					break;
				}
				element = element.context;
				if (element == null)
				{
					break;
				}
			}
			return num * 2;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return DefaultFontSize * 2;
		}
	}

	/// <summary>
	/// Returns Italic when the element or any ancestor has a 1580726174 value matching the decoded
	/// text case-insensitively. A nearer ancestor with a different value does not stop the walk.
	/// </summary>
	public static FontStyle GetFontStyle(ReportElement element)
	{
		try
		{
			while (true)
			{
				if (element.dvit[(object)StringDecoder2.GetString(1580726174)] != null && (element.dvit[(object)StringDecoder2.GetString(1580726174)].ToString()).ToLower() == StringDecoder2.GetString(1580697696))
				{
					return FontStyle.Italic;
				}
				element = element.context;
				if (element == null)
				{
					break;
				}
			}
			return DefaultFontStyle;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return DefaultFontStyle;
		}
	}

	/// <summary>
	/// Creates a throwaway bitmap only to obtain a Graphics, measures the text with one sequence
	/// removed, and scales the width by MeasureScale with Math.Round. Example: a measured 50
	/// becomes 60. Because Math.Round rounds to even by default, 52.5 becomes 52. fontSize sets
	/// only the bitmap size; a value of 0 makes the Bitmap constructor throw, and the fallback is
	/// text length times 10.
	/// </summary>
	public static int MeasureTextWidth(string text, int fontSize, Font font)
	{
		try
		{
			if (!UtilityHelpers.HasLength(text))
			{
				return 0;
			}
			SizeF size;
			using (Bitmap bitmap = new Bitmap(text.Length * fontSize, fontSize * 2, PixelFormat.Format24bppRgb))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				size = graphics.MeasureString(text.Replace(StringDecoder2.GetString(1580706464), string.Empty), font);
			}
			int result = Convert.ToInt32(System.Math.Round((double)(size.Width * MeasureScale)));
			return result;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return text.Length * DefaultFontSize;
		}
	}

	/// <summary>
	/// Maps the nearest 1580724533 value, lowercased, to one of four family names, and two alias
	/// values map to other names in the set. An unknown value does not end the search, so an
	/// ancestor's recognized value can still apply. DefaultStyleName is the fallback.
	/// </summary>
	public static string GetFontFamily(ReportElement element)
	{
		try
		{
			do
			{
				if (element.dvit[(object)StringDecoder2.GetString(1580724533)] != null)
				{
					string text = (element.dvit[(object)StringDecoder2.GetString(1580724533)].ToString()).ToLower();
					if (text == StringDecoder2.GetString(1580718322))
					{
						return StringDecoder2.GetString(1580718322);
					}
					if (text == StringDecoder2.GetString(1580725851))
					{
						return StringDecoder2.GetString(1580725851);
					}
					if (text == StringDecoder2.GetString(1580719903))
					{
						return StringDecoder2.GetString(1580719903);
					}
					if (text == StringDecoder2.GetString(1580718625))
					{
						return StringDecoder2.GetString(1580725851);
					}
					if (text == StringDecoder2.GetString(1580668665))
					{
						return StringDecoder2.GetString(1580719903);
					}
					if (text == StringDecoder2.GetString(1580700866))
					{
						return StringDecoder2.GetString(1580700866);
					}
				}
				element = element.context;
			}
			while (element != null);
			return DefaultStyleName;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return DefaultStyleName;
		}
	}

	/// <summary>
	/// Takes the nearest 1580726158 attribute. Without the 1580711229 marker it is parsed by
	/// UnitParser.ParsePercentage. With the marker, the number left after removing it scales the
	/// 1580726158 property text found from that same element upward. Example: 150 and a property of
	/// 12 give 12 × 1.5 = 18. An empty or non-numeric property throws, giving DefaultFontSize.
	/// </summary>
	public static int GetFontSize(ReportElement element)
	{
		try
		{
			string text = string.Empty;
			while (true)
			{
				if (element.dvit[(object)StringDecoder2.GetString(1580726158)] != null)
				{
					string value = element.dvit[(object)StringDecoder2.GetString(1580726158)] as string;
					text = value;
					if (UtilityHelpers.Contains(text, StringDecoder2.GetString(1580711229), true))
					{
						break;
					}
					return UnitParser.ParsePercentage(StringDecoder2.GetString(1580726158), element.dvit[(object)StringDecoder2.GetString(1580726158)] as string);
				}
				element = element.context;
				if (element == null)
				{
					return DefaultFontSize;
				}
			}
			int percent = Convert.ToInt32(text.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());
			int result = Convert.ToInt32(System.Math.Round(Convert.ToDecimal(GetPropertyText(element, StringDecoder2.GetString(1580726158))) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100))));
			return result;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return DefaultFontSize;
		}
	}

	/// <summary>
	/// True when the element or any ancestor is named 1580663370.
	/// </summary>
	public static bool IsEnabled(ReportElement element)
	{
		try
		{
			while (true)
			{
				if (element.ElementName().Equals(StringDecoder2.GetString(1580663370)))
				{
					return true;
				}
				element = element.context;
				if (element == null)
				{
					break;
				}
			}
			return false;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return false;
		}
	}

	/// <summary>
	/// Nearest value of the attribute on the element or its ancestors; a non-string value comes
	/// back as null, and string.Empty means none was found.
	/// </summary>
	public static string GetAttributeValue(ReportElement element, string attributeName)
	{
		try
		{
			while (true)
			{
				if (element.dvit[(object)attributeName] != null)
				{
					string value = element.dvit[(object)attributeName] as string;
					return value;
				}
				element = element.context;
				if (element == null)
				{
					break;
				}
			}
			return string.Empty;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return string.Empty;
		}
	}

	/// <summary>
	/// Nearest dviv entry with a non-null eqwe, searched upward. An entry that is not a ModelBase
	/// throws, and the catch returns an empty string.
	/// </summary>
	public static string GetPropertyText(ReportElement element, string propertyName)
	{
		try
		{
			while (true)
			{
				if (element.dviv[(object)propertyName] != null && (element.dviv[(object)propertyName] as ModelBase).eqwe != null)
				{
					string value = (element.dviv[(object)propertyName] as ModelBase).eqwe;
					return value;
				}
				element = element.context;
				if (element == null)
				{
					break;
				}
			}
			return string.Empty;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return string.Empty;
		}
	}

	/// <summary>
	/// Depth-first over children; the first child whose dvit contains the key returns that value,
	/// even a null one. Otherwise the child's subtree is searched, and an empty string means
	/// nothing was found.
	/// </summary>
	public static string FindTextInChildren(ReportElement element, string attributeName)
	{
		try
		{
			if (element.frox.Count == 0)
			{
				return string.Empty;
			}
			IEnumerator enumerator = element.frox.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ReportElement item = (ReportElement)enumerator.Current;
					if (item.dvit.Contains(attributeName))
					{
						string value = item.dvit[(object)attributeName] as string;
						return value;
					}
					// An empty result from one child's subtree goes on to the next child.
					if (element.frox.Count <= 0)
					{
						continue;
					}
					string found = FindTextInChildren(item, attributeName);
					if (UtilityHelpers.HasLength(found))
					{
						return found;
					}
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			return string.Empty;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return string.Empty;
		}
	}

	/// <summary>
	/// Returns red, green or blue for the nearest 1580696711 value matching one of three decoded
	/// names case-insensitively; other values keep the walk going, and DefaultColor is the
	/// fallback.
	/// </summary>
	public static Color GetColor(ReportElement element)
	{
		try
		{
			do
			{
				if (element.dvit[(object)StringDecoder2.GetString(1580696711)] != null)
				{
					string text = (element.dvit[(object)StringDecoder2.GetString(1580696711)].ToString()).ToLower();
					if (text == StringDecoder2.GetString(1580718384))
					{
						return Color.Red;
					}
					if (text == StringDecoder2.GetString(1580682037))
					{
						return Color.Green;
					}
					if (text == StringDecoder2.GetString(1580718341))
					{
						return Color.Blue;
					}
				}
				element = element.context;
			}
			while (element != null);
			return DefaultColor;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return DefaultColor;
		}
	}

	/// <summary>
	/// True when the element or any ancestor has a non-null value for the attribute.
	/// </summary>
	public static bool HasAttribute(ReportElement element, string attributeName)
	{
		try
		{
			while (true)
			{
				if (element.dvit[(object)attributeName] != null)
				{
					return true;
				}
				element = element.context;
				if (element == null)
				{
					break;
				}
			}
			return false;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return false;
		}
	}

	/// <summary>
	/// Parses the nearest value of attributeName through UnitParser.ParseColor, passing the decoded
	/// key and owner; DefaultBackColor is returned when no element has it or parsing throws.
	/// </summary>
	public static Color GetColorAttribute(ReportElement element, string attributeName, ReportElement owner)
	{
		try
		{
			while (true)
			{
				if (element.dvit[(object)attributeName] != null)
				{
					Color color = UnitParser.ParseColor(StringDecoder2.GetString(1580725482), element.dvit[(object)attributeName] as string, owner);
					return color;
				}
				element = element.context;
				if (element == null)
				{
					break;
				}
			}
			return DefaultBackColor;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return DefaultBackColor;
		}
	}

	/// <summary>
	/// Creates one element from a fragment, attaches it to parent, then builds its children before
	/// returning. Because the table and image registrations come after the recursion, inner tables
	/// are added to TableNodes before the table that contains them. A null from the factory throws
	/// on the Context assignment, and that fragment's subtree is skipped with a log entry.
	/// </summary>
	private void BuildElement(Fragment fragment, ElementFactory9 factory, ReportElement parent, MarkupLoader loader)
	{
		try
		{
			// Fragments without both delimiters, such as plain text runs, get no attribute
			// parsing, so the factory receives an empty table.
			if (fragment.HasDelimiters())
			{
				fragment.ParseAttributes();
			}
			ReportElement element = (ReportElement)factory.CreateElement(fragment.Kind, fragment.Attributes, parent);
			element.Context = loader;
			// Text-like kinds take their inner text as Tag; the 1580696413 kind does so only when
			// it holds no nested blocks.
			if (fragment.Kind.Equals(StringDecoder2.GetString(1580693705)) || fragment.Kind.Equals(StringDecoder2.GetString(1580698015)) || fragment.Kind.Equals(StringDecoder2.GetString(1580693739)) || fragment.Kind.Equals(StringDecoder2.GetString(1580679239)) || fragment.Kind.Equals(StringDecoder2.GetString(1580671521)) || fragment.Kind.Equals(StringDecoder2.GetString(1580717654)) || (fragment.Kind.Equals(StringDecoder2.GetString(1580696413)) && !fragment.HasBlocks()))
			{
				element.Tag = ExtractInnerText(fragment.Text);
			}
			parent?.AddChild(element);
			if (fragment.Kind.Equals(StringDecoder2.GetString(1580665988)))
			{
				RootNode = (BindingTarget2)element;
			}
			if (fragment.HasBlocks())
			{
				// Must come after the element exists, because each child is built with this
				// element as its parent.
				fragment.ParseBlocks();
				IEnumerator enumerator = fragment.Children.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						Fragment child = (Fragment)enumerator.Current;
						BuildElement(child, factory, element, loader);
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			if (element.ElementName().Equals(StringDecoder2.GetString(1580716590)))
			{
				loader.TableNodes.Add(loader.TableNodes.Count, element);
			}
			if (element.ElementName().Equals(StringDecoder2.GetString(1580716155)))
			{
				loader.ImageNodes.Add(loader.ImageNodes.Count, element);
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Returns the text between the first '&gt;' and the next '&lt;' when that '&lt;' is followed
	/// by '/', otherwise an empty string. Example: a bold tag around "hi" gives "hi", while the
	/// same tag wrapped around an italic tag gives "" because the next '&lt;' opens a tag. Text
	/// without '&gt;' comes back unchanged, and a '&lt;' in the last position throws and yields "".
	/// </summary>
	private static string ExtractInnerText(string text)
	{
		try
		{
			int num = text.IndexOf('>');
			if (num == -1)
			{
				return text;
			}
			int num2 = text.IndexOf('<', num);
			if (text[num2 + 1] == '/')
			{
				if (num < num2)
				{
					return text.Substring(num + 1, num2 - num - 1);
				}
				return string.Empty;
			}
			return string.Empty;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return string.Empty;
		}
	}

	/// <summary>
	/// Runs CollectTextRuns over the source step into a new table; no children gives an empty
	/// table, and the shared CollectedNodes is not touched.
	/// </summary>
	public Hashtable CollectFromSource(RoutingStep source)
	{
		try
		{
			Hashtable hashtable = new Hashtable();
			Hashtable hashtable2;
			if (source.frox.Count != 0)
			{
				CollectTextRuns(hashtable, source);
				hashtable2 = hashtable;
			}
			else
			{
				hashtable2 = new Hashtable();
			}
			return hashtable2;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return new Hashtable();
		}
	}

	/// <summary>
	/// Adds every descendant of the four text-like kinds with a non-empty Tag to ValueNodes, in
	/// pre-order. A null Tag throws, and the catch stops that level's remaining children.
	/// </summary>
	public void CollectLinks(ReportElement element)
	{
		try
		{
			if (element.frox.Count == 0)
			{
				return;
			}
			IEnumerator enumerator = element.frox.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ReportElement item = (ReportElement)enumerator.Current;
					if (item.ElementName().Equals(StringDecoder2.GetString(1580693705)) || item.ElementName().Equals(StringDecoder2.GetString(1580696413)) || item.ElementName().Equals(StringDecoder2.GetString(1580693739)) || item.ElementName().Equals(StringDecoder2.GetString(1580698015)))
					{
						if (item.Tag.Length > 0)
						{
							ValueNodes.Add(ValueNodes.Count, item);
						}
					}
					CollectLinks(item);
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Recursively returns the nearest ancestor with the given name, excluding the element itself,
	/// or null at the top.
	/// </summary>
	public static ReportElement FindAncestor(ReportElement element, string elementName)
	{
		try
		{
			if (element.context != null && element.context.ElementName().Equals(elementName))
			{
				return element.context;
			}
			if (element.context != null)
			{
				return FindAncestor(element.context, elementName);
			}
			return null;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return null;
		}
	}

	/// <summary>
	/// Key of the nearest table-kind ancestor: its 1580716958 attribute if present, else its
	/// 1580716034 attribute, else an empty string.
	/// </summary>
	private static string GetTableKey(ReportElement element)
	{
		try
		{
			ReportElement table = FindAncestor(element, StringDecoder2.GetString(1580716590));
			if (table == null)
			{
				return string.Empty;
			}
			if (table.dvit.Contains(StringDecoder2.GetString(1580716958)))
			{
				string key = table.dvit[(object)StringDecoder2.GetString(1580716958)] as string;
				return key;
			}
			if (table.dvit.Contains(StringDecoder2.GetString(1580716034)))
			{
				return table.dvit[(object)StringDecoder2.GetString(1580716034)] as string;
			}
			return string.Empty;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return string.Empty;
		}
	}

	/// <summary>
	/// Calls EmitEnd on every element from the root down, each before its children.
	/// </summary>
	public void ResolveReferences()
	{
		ResolveReferences(RootNode);
	}

	/// <summary>
	/// Lowercases every character except one that follows either decoded separator, which is
	/// uppercased; the first character is lowercased. Because previous holds one character, only a
	/// one-character separator can ever match. Example: "XY", the separator, then "zw" becomes
	/// "xy", the separator, then "Zw".
	/// </summary>
	public static string ToTitleCase(string text)
	{
		try
		{
			string previous;
			string current;
			string result = (previous = (current = string.Empty));
			string source = text;
			for (int i = 0; i < source.Length; i++)
			{
				char c = source[i];
				current = c.ToString();
				if (previous.Equals(StringDecoder2.GetString(1580706615)) || previous.Equals(StringDecoder2.GetString(1580704052)))
				{
					current = current.ToUpper();
				}
				else
				{
					current = current.ToLower();
				}
				result += current;
				previous = c.ToString();
			}
			text = result;
			return text;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return text;
		}
	}

	/// <summary>
	/// Collects anchors from the first 1580679250 descendant of the root, starting at level 0; a
	/// null RootNode throws into the catch.
	/// </summary>
	public void ProcessDocument()
	{
		try
		{
			FindChildOfType(RootNode, StringDecoder2.GetString(1580679250), out var body);
			if (body == null)
			{
				return;
			}
			CollectAnchors(body, 0);
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Each 1580679606 element raises the level for itself and its descendants. level is passed by
	/// value, so siblings share their parent's level: a section inside a section records "2", and
	/// the outer one and its siblings record "1". The heading text is the Tag of the first text
	/// node under the first 1580679239 descendant. The key is the 1580671536 attribute if present,
	/// else 1580679627.
	/// </summary>
	private void CollectAnchors(ReportElement element, int level)
	{
		try
		{
			if (element.ElementName().Equals(StringDecoder2.GetString(1580679606)))
			{
				level++;
				string text = string.Empty;
				FindChildOfType(element, StringDecoder2.GetString(1580679239), out var heading);
				if (heading != null && heading.frox.Count > 0)
				{
					FindChildOfType(heading, StringDecoder2.GetString(1580693705), out var textNode);
					if (textNode != null)
					{
						text = textNode.Tag;
					}
				}
				TextPair pair = new TextPair();
				pair.bcac = level.ToString();
				pair.bcad = text;
				if (element.dvit.Contains(StringDecoder2.GetString(1580671536)))
				{
					if (!Anchors.Contains(element.dvit[StringDecoder2.GetString(1580671536)] as string))
					{
						Anchors.Add(element.dvit[StringDecoder2.GetString(1580671536)] as string, pair);
					}
				}
				else if (element.dvit.Contains(StringDecoder2.GetString(1580679627)) && !Anchors.Contains(element.dvit[StringDecoder2.GetString(1580679627)] as string))
				{
					Anchors.Add(element.dvit[StringDecoder2.GetString(1580679627)] as string, pair);
				}
			}
			if (element.frox.Count <= 0)
			{
				return;
			}
			IEnumerator enumerator = element.frox.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ReportElement item = (ReportElement)enumerator.Current;
					CollectAnchors(item, level);
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Base value is the 1580671448 property of the first descendant named by element.froy, or
	/// DefaultLineHeight. Each of four keys is tried in order; the first that some descendant has
	/// returns that descendant's value, or 0 when its type is neither of the two handled ones. If
	/// no key is found, the base divided by 3 in integer division is returned: 50 gives 16.
	/// </summary>
	public static int GetSpacing(ReportElement element)
	{
		int num = Convert.ToInt32(DefaultLineHeight);
		FindChildOfType(element, element.froy, out var child);
		if (child != null && child.dviv.ContainsKey(StringDecoder2.GetString(1580671448)))
		{
			num = Convert.ToInt32((child.dviv[(object)StringDecoder2.GetString(1580671448)] as ValueFieldProcessor).eqwe);
		}
		string[] array = new string[4]
		{
			StringDecoder2.GetString(1580724628),
			StringDecoder2.GetString(1580671391),
			StringDecoder2.GetString(1580726010),
			StringDecoder2.GetString(1580718429)
		};
		foreach (string key in array)
		{
			ReportElement found = FindFirstWithKey(element, key);
			if (found != null)
			{
				if (found.dviv[(object)key] is ValueCalculator)
				{
					return Convert.ToInt32((found.dviv[(object)key] as ValueCalculator).eqwe);
				}
				if (found.dviv[(object)key] is FloatProperty)
				{
					return Convert.ToInt32((found.dviv[(object)key] as FloatProperty).eqwe);
				}
				return 0;
			}
		}
		return num / 3;
	}

	/// <summary>
	/// Same lookup as GetSpacing, but the base is returned undivided when none of the four keys is
	/// found.
	/// </summary>
	public static int GetLineCount(ReportElement element)
	{
		int num = Convert.ToInt32(DefaultLineHeight);
		FindChildOfType(element, element.froy, out var child);
		if (child != null && child.dviv.ContainsKey(StringDecoder2.GetString(1580671448)))
		{
			num = Convert.ToInt32((child.dviv[(object)StringDecoder2.GetString(1580671448)] as ValueFieldProcessor).eqwe);
		}
		string[] array = new string[4]
		{
			StringDecoder2.GetString(1580724628),
			StringDecoder2.GetString(1580671391),
			StringDecoder2.GetString(1580726010),
			StringDecoder2.GetString(1580718429)
		};
		foreach (string key in array)
		{
			ReportElement found = FindFirstWithKey(element, key);
			if (found != null)
			{
				// A FloatProperty is read as such. Any type other than it or a ValueCalculator
				// leaves null here, and the call throws.
				if (found.dviv[(object)key] is FloatProperty)
				{
					return Convert.ToInt32((found.dviv[(object)key] as FloatProperty).eqwe);
				}
				return Convert.ToInt32((found.dviv[(object)key] as ValueCalculator).eqwe);
			}
		}
		return num;
	}

	/// <summary>
	/// First returns the first of four properties found on the element or its ancestors. Otherwise
	/// it finds the element under the root whose 1580716034 attribute equals the table key, takes
	/// its 1580671448 property as the base and subtracts up to six properties. These come from that
	/// element itself when it is image kind, else from its first 1580716094 descendant. Example:
	/// base 500 with two of them present at 20 and 30 gives 450.
	/// </summary>
	public static int GetMarginOffset(ReportElement element)
	{
		int num = Convert.ToInt32(DefaultLineHeight);
		string[] array = new string[4]
		{
			StringDecoder2.GetString(1580724628),
			StringDecoder2.GetString(1580671391),
			StringDecoder2.GetString(1580726010),
			StringDecoder2.GetString(1580718429)
		};
		string text;
		foreach (string key in array)
		{
			text = GetPropertyText(element, key);
			if (UtilityHelpers.HasLength(text))
			{
				return Convert.ToInt32(text);
			}
		}
		string tableKey = GetTableKey(element);
		ReportElement target = FindNodeWithAttribute(element.Context.RootNode, StringDecoder2.GetString(1580716034), tableKey);
		if (target != null)
		{
			if (target.dviv.ContainsKey(StringDecoder2.GetString(1580671448)))
			{
				num = Convert.ToInt32((target.dviv[(object)StringDecoder2.GetString(1580671448)] as ValueFieldProcessor).eqwe);
			}
			if (target.ElementName().Equals(StringDecoder2.GetString(1580716155)))
			{
				if (target.dviv.ContainsKey(StringDecoder2.GetString(1580725964)))
				{
					num -= Convert.ToInt32((target.dviv[(object)StringDecoder2.GetString(1580725964)] as ElementNameProvider2).eqwe);
				}
				if (target.dviv.ContainsKey(StringDecoder2.GetString(1580725982)))
				{
					num -= Convert.ToInt32((target.dviv[(object)StringDecoder2.GetString(1580725982)] as NameProvider2).eqwe);
				}
				if (target.dviv.ContainsKey(StringDecoder2.GetString(1580724566)))
				{
					num -= Convert.ToInt32((target.dviv[(object)StringDecoder2.GetString(1580724566)] as CmykLabelProvider).eqwe);
				}
				if (target.dviv.ContainsKey(StringDecoder2.GetString(1580724579)))
				{
					num -= Convert.ToInt32((target.dviv[(object)StringDecoder2.GetString(1580724579)] as DisplayNameProvider3).eqwe);
				}
				if (target.dviv.ContainsKey(StringDecoder2.GetString(1580692177)))
				{
					num -= Convert.ToInt32((target.dviv[(object)StringDecoder2.GetString(1580692177)] as BodyTextElement).eqwe);
				}
				if (target.dviv.ContainsKey(StringDecoder2.GetString(1580692217)))
				{
					num -= Convert.ToInt32((target.dviv[(object)StringDecoder2.GetString(1580692217)] as UnitNameProvider).eqwe);
				}
			}
			else
			{
				FindChildOfType(target, StringDecoder2.GetString(1580716094), out var child);
				if (child != null)
				{
					if (child.dviv.ContainsKey(StringDecoder2.GetString(1580725964)))
					{
						num -= Convert.ToInt32((child.dviv[(object)StringDecoder2.GetString(1580725964)] as ElementNameProvider2).eqwe);
					}
					if (child.dviv.ContainsKey(StringDecoder2.GetString(1580725982)))
					{
						num -= Convert.ToInt32((child.dviv[(object)StringDecoder2.GetString(1580725982)] as NameProvider2).eqwe);
					}
					if (child.dviv.ContainsKey(StringDecoder2.GetString(1580724566)))
					{
						num -= Convert.ToInt32((child.dviv[(object)StringDecoder2.GetString(1580724566)] as CmykLabelProvider).eqwe);
					}
					if (child.dviv.ContainsKey(StringDecoder2.GetString(1580724579)))
					{
						num -= Convert.ToInt32((child.dviv[(object)StringDecoder2.GetString(1580724579)] as DisplayNameProvider3).eqwe);
					}
					if (child.dviv.ContainsKey(StringDecoder2.GetString(1580692177)))
					{
						num -= Convert.ToInt32((child.dviv[(object)StringDecoder2.GetString(1580692177)] as BodyTextElement).eqwe);
					}
					if (child.dviv.ContainsKey(StringDecoder2.GetString(1580692217)))
					{
						num -= Convert.ToInt32((child.dviv[(object)StringDecoder2.GetString(1580692217)] as UnitNameProvider).eqwe);
					}
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Pre-order over the subtree; an exception in EmitEnd is logged and skips that element's
	/// children, while its siblings still run.
	/// </summary>
	private void ResolveReferences(ReportElement element)
	{
		try
		{
			element.EmitEnd();
			if (element.frox.Count <= 0)
			{
				return;
			}
			IEnumerator enumerator = element.frox.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ReportElement item = (ReportElement)enumerator.Current;
					ResolveReferences(item);
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	public void ApplyStyles()
	{
		ApplyStyles(RootNode);
	}

	/// <summary>
	/// Sizes a LayoutNode6 from the image-kind element under the root whose 1580716034 attribute
	/// equals froy, using its 1580671448 and 1580671467 properties in that order. Without both
	/// properties, it uses DefaultLineHeight and DefaultWidth.
	/// </summary>
	private static LayoutNode6 CreatePainter(ReportElement element)
	{
		try
		{
			if (UtilityHelpers.HasLength(element.froy))
			{
				ReportElement image = FindNodeByAttribute(element.Context.RootNode, StringDecoder2.GetString(1580716155), StringDecoder2.GetString(1580716034), element.froy);
				if (image != null && image.dviv.Contains(StringDecoder2.GetString(1580671467)) && image.dviv.Contains(StringDecoder2.GetString(1580671448)))
				{
					LayoutNode6 result = new LayoutNode6(Convert.ToInt32((image.dviv[(object)StringDecoder2.GetString(1580671448)] as ValueFieldProcessor).eqwe), Convert.ToInt32((image.dviv[(object)StringDecoder2.GetString(1580671467)] as TextValueBinding).eqwe));
					return result;
				}
			}
			LayoutNode6 result2 = new LayoutNode6(Convert.ToInt32(DefaultLineHeight), Convert.ToInt32(DefaultWidth));
			return result2;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return new LayoutNode6();
		}
	}

	/// <summary>
	/// An element gets a painter only when its parent has none, and parents run first, so a painter
	/// assigned to an element stops its children from getting one here; the root, having no parent,
	/// gets none. Each dviv entry then applies itself to the element. An entry that is not a
	/// ModelBase throws, skipping the rest of that element and its subtree.
	/// </summary>
	private void ApplyStyles(ReportElement element)
	{
		try
		{
			if (element.context != null && element.context.Painter == null)
			{
				element.Painter = CreatePainter(element);
			}
			if (element.dviv.Count > 0)
			{
				IDictionaryEnumerator enumerator = element.dviv.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
						(dictionaryEntry.Value as ModelBase).__nf63639a1497252807e5ada94(element);
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			if (element.frox.Count <= 0)
			{
				return;
			}
			IEnumerator enumerator2 = element.frox.GetEnumerator();
			try
			{
				while (enumerator2.MoveNext())
				{
					ReportElement item = (ReportElement)enumerator2.Current;
					ApplyStyles(item);
				}
			}
			finally
			{
				IDisposable disposable2 = enumerator2 as IDisposable;
				if (disposable2 != null)
				{
					disposable2.Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Appends elements of eight kinds to the shared PageNodes. A 1580663181 element is added but
	/// its subtree is not walked.
	/// </summary>
	public void CollectSearchNodes(ReportElement element)
	{
		try
		{
			if (element.frox.Count == 0)
			{
				return;
			}
			IEnumerator enumerator = element.frox.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ReportElement item = (ReportElement)enumerator.Current;
					if (item.ElementName().Equals(StringDecoder2.GetString(1580693705)) || item.ElementName().Equals(StringDecoder2.GetString(1580696413)) || item.ElementName().Equals(StringDecoder2.GetString(1580693739)) || item.ElementName().Equals(StringDecoder2.GetString(1580698015)) || item.ElementName().Equals(StringDecoder2.GetString(1580719473)) || item.ElementName().Equals(StringDecoder2.GetString(1580663181)) || item.ElementName().Equals(StringDecoder2.GetString(1580671076)) || item.ElementName().Equals(StringDecoder2.GetString(1580672117)))
					{
						PageNodes.Add(PageNodes.Count, item);
					}
					if (!item.ElementName().Equals(StringDecoder2.GetString(1580663181)))
					{
						CollectSearchNodes(item);
					}
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Gathers the leaves under RootNode into a local table; it returns early when there is no root
	/// or it has no children.
	/// </summary>
	public void BuildCache()
	{
		try
		{
			if (RootNode == null)
			{
				return;
			}
			if (RootNode.frox.Count <= 0)
			{
				return;
			}
			Hashtable hashtable = new Hashtable();
			CollectLeaves(RootNode, hashtable);
			IDictionaryEnumerator enumerator = hashtable.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
					ReportElement item = dictionaryEntry.Value as ReportElement;
					if (!item.ElementName().Equals(StringDecoder2.GetString(1580693705)) && !item.ElementName().Equals(StringDecoder2.GetString(1580696413)) && !item.ElementName().Equals(StringDecoder2.GetString(1580693739)))
					{
						item.ElementName().Equals(StringDecoder2.GetString(1580698015));
					}
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Adds every descendant without children, in pre-order, keyed by count; the start element is
	/// never added, even when it is a leaf itself.
	/// </summary>
	private void CollectLeaves(ReportElement element, Hashtable leaves)
	{
		try
		{
			if (element.frox.Count == 0)
			{
				return;
			}
			IEnumerator enumerator = element.frox.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ReportElement item = (ReportElement)enumerator.Current;
					if (item.frox.Count == 0)
					{
						leaves.Add(leaves.Count, item);
					}
					if (item.frox.Count > 0)
					{
						CollectLeaves(item, leaves);
					}
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Adds text-like descendants with a non-empty Tag, and every 1580663181 element whatever its
	/// Tag, without walking below the latter. Keys are nodes.Count, so a table passed in whose keys
	/// are not 0 to Count - 1 can collide, making Add throw into the catch.
	/// </summary>
	public static void CollectVisibleNodes(ReportElement element, Hashtable nodes)
	{
		try
		{
			if (element.frox.Count == 0)
			{
				return;
			}
			IEnumerator enumerator = element.frox.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ReportElement item = (ReportElement)enumerator.Current;
					if (item.ElementName().Equals(StringDecoder2.GetString(1580693705)) || item.ElementName().Equals(StringDecoder2.GetString(1580696413)) || item.ElementName().Equals(StringDecoder2.GetString(1580693739)) || item.ElementName().Equals(StringDecoder2.GetString(1580698015)) || item.ElementName().Equals(StringDecoder2.GetString(1580663181)))
					{
						if (item.Tag.Length > 0 || item.ElementName().Equals(StringDecoder2.GetString(1580663181)))
						{
							nodes.Add(nodes.Count, item);
						}
					}
					if (!item.ElementName().Equals(StringDecoder2.GetString(1580663181)))
					{
						CollectVisibleNodes(item, nodes);
					}
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Same walk and kinds as CollectVisibleNodes, but an element is added only when its 1580716745
	/// value equals one of four decoded labels. That value may be inherited from an ancestor
	/// through GetAttributeValue.
	/// </summary>
	public static void CollectMatchingText(ReportElement element, Hashtable nodes)
	{
		try
		{
			if (element.frox.Count == 0)
			{
				return;
			}
			string text = string.Empty;
			IEnumerator enumerator = element.frox.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ReportElement item = (ReportElement)enumerator.Current;
					if (item.ElementName().Equals(StringDecoder2.GetString(1580693705)) || item.ElementName().Equals(StringDecoder2.GetString(1580696413)) || item.ElementName().Equals(StringDecoder2.GetString(1580693739)) || item.ElementName().Equals(StringDecoder2.GetString(1580698015)) || item.ElementName().Equals(StringDecoder2.GetString(1580663181)))
					{
						text = GetAttributeValue(item, StringDecoder2.GetString(1580716745));
						if ((text.Equals(StringDecoder2.GetString(1580655987)) || text.Equals(StringDecoder2.GetString(1580655899)) || text.Equals(StringDecoder2.GetString(1580694841)) || text.Equals(StringDecoder2.GetString(1580694982))) && (item.Tag.Length > 0 || item.ElementName().Equals(StringDecoder2.GetString(1580663181))))
						{
							nodes.Add(nodes.Count, item);
						}
					}
					if (!item.ElementName().Equals(StringDecoder2.GetString(1580663181)))
					{
						CollectMatchingText(item, nodes);
					}
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Joins the Tags of consecutive text-like children into runs; a 1580696413 child flushes the
	/// run before it and starts a new one. The recursion into each child adds that child's runs
	/// before this level flushes its own. Example: a text child "a" then a 1580696413 child "b"
	/// holding text "c" give keys 0 "a", 1 "c", 2 "b". Every 1580665401 sequence is replaced until
	/// none remains.
	/// </summary>
	public static void CollectTextRuns(Hashtable runs, ReportElement element)
	{
		try
		{
			if (element.frox.Count == 0)
			{
				return;
			}
			string text = string.Empty;
			IEnumerator enumerator = element.frox.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ReportElement item = (ReportElement)enumerator.Current;
					if (item.ElementName().Equals(StringDecoder2.GetString(1580693705)) || item.ElementName().Equals(StringDecoder2.GetString(1580696413)) || item.ElementName().Equals(StringDecoder2.GetString(1580693739)) || item.ElementName().Equals(StringDecoder2.GetString(1580698015)))
					{
						if (item.ElementName().Equals(StringDecoder2.GetString(1580696413)) && text.Length > 0)
						{
							runs.Add(runs.Count, text);
							text = string.Empty;
						}
						text += item.Tag;
						while (text.IndexOf(StringDecoder2.GetString(1580665401)) > -1)
						{
							text = text.Replace(StringDecoder2.GetString(1580665401), StringDecoder2.GetString(1580706615));
						}
					}
					CollectTextRuns(runs, item);
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			if (text.Length > 0)
			{
				runs.Add(runs.Count, text);
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Registers one prefix and namespace on Document's name table, then stores the XPath selection
	/// in ParsedNodes; on failure ParsedNodes keeps its previous value.
	/// </summary>
	public void InitializeNamespaces()
	{
		try
		{
			XmlNamespaceManager namespaceManager = new XmlNamespaceManager(Document.NameTable);
			namespaceManager.AddNamespace(StringDecoder2.GetString(1580666665), StringDecoder2.GetString(1580666737));
			ParsedNodes = Document.SelectNodes(StringDecoder2.GetString(1580655904), namespaceManager);
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Returns the 1580718051 attribute of the node at index. Any failure, including a null
	/// ParsedNodes, an index with no node or a missing attribute, logs and returns an empty string.
	/// </summary>
	public string GetNodeValue(int index)
	{
		string result;
		try
		{
			string value = ParsedNodes[index].Attributes[StringDecoder2.GetString(1580718051)].Value;
			result = value;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			result = string.Empty;
		}
		return result;
	}

	/// <summary>
	/// Returns a three-slot array: the prefix or whole text, the hyphen string, then the rest;
	/// unused slots stay null, and the catch returns a one-slot array. The minimums default to 2
	/// and may come from element properties. Example: length 10, position 5 and a passing pattern
	/// test give the first 5 characters, text4 and the last 5. Positions 1 and 9 return the whole
	/// text. A split happens only when mode equals DefaultLabel's decoded value.
	/// </summary>
	public static string[] SplitAtPosition(int position, ReportElement element, string text, string mode)
	{
		try
		{
			string[] array = new string[3];
			string text2 = StringDecoder2.GetString(1580656075);
			string text3 = StringDecoder2.GetString(1580656086);
			string text4 = StringDecoder2.GetString(1580698598);
			int minPrefix = 2;
			int minSuffix = 2;
			if (element.dviv.Contains(StringDecoder2.GetString(1580656004)))
			{
				minPrefix = Convert.ToInt32((element.dviv[(object)StringDecoder2.GetString(1580656004)] as IndentProperty).eqwe);
			}
			if (element.dviv.Contains(StringDecoder2.GetString(1580656061)))
			{
				minSuffix = Convert.ToInt32((element.dviv[(object)StringDecoder2.GetString(1580656061)] as NumericCell).eqwe);
			}
			// A property minimum below 2 lets position - 2 below go negative, which throws into
			// the catch.
			if (position < minPrefix || text.Length - position < minSuffix)
			{
				array[0] = text;
				return array;
			}
			if (position >= text.Length - 1)
			{
				array[0] = text;
				return array;
			}
			if (element.dviv.Contains(StringDecoder2.GetString(1580655700)))
			{
				text4 = (element.dviv[(object)StringDecoder2.GetString(1580655700)] as HyphenFallbackRun).eqwe;
			}
			Match match = Regex.Match(text[position - 2].ToString(), text2);
			Match match2 = Regex.Match(text[position - 1].ToString(), text2);
			Match match3 = Regex.Match(text[position].ToString(), text2);
			Match match4 = Regex.Match(text[position - 2].ToString(), text3);
			Match match5 = Regex.Match(text[position - 1].ToString(), text3);
			Match match6 = Regex.Match(text[position].ToString(), text3);
			Match match7 = Regex.Match(text.Substring(0, position), text2);
			Match match8 = Regex.Match(text.Substring(position, text.Length - position), text2);
			if ((match2.Success && match3.Success && match4.Success && position > text.Length) || (match5.Success && match6.Success && match.Success && match8.Success) || (match2.Success && match8.Success) || (match5.Success && match.Success && match6.Success && match8.Success) || (match5.Success && match6.Success && match7.Success && match8.Success))
			{
				if (mode.Equals(StringDecoder2.GetString(1580670590)))
				{
					if (position < minPrefix)
					{
						position = minPrefix;
					}
					if (text.Length < position + minSuffix)
					{
						array[0] = text;
					}
					else
					{
						array[0] = text.Substring(0, position);
						array[1] = text4;
						array[2] = text.Substring(array[0].Length, text.Length - array[0].Length);
					}
				}
				return array;
			}
			array[0] = text;
			return array;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			return new string[1] { text };
		}
	}

	/// <summary>
	/// Uses the indexer rather than Add, so an existing key in target is overwritten instead of
	/// throwing.
	/// </summary>
	private static void CopyEntries(Hashtable source, Hashtable target)
	{
		try
		{
			IEnumerator enumerator = source.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
					target[dictionaryEntry.Key] = dictionaryEntry.Value;
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// One local table collects the runs of every table node, keyed 0 upward. Each copy therefore
	/// rewrites CollectedNodes keys from 0, replacing what earlier loads stored under those
	/// indexes.
	/// </summary>
	public void GatherNodeText()
	{
		try
		{
			Hashtable hashtable = new Hashtable();
			if (TableNodes.Count > 0)
			{
				IDictionaryEnumerator enumerator = TableNodes.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
						CollectTextRuns(hashtable, dictionaryEntry.Value as ReportElement);
						if (hashtable.Count <= 0)
						{
							continue;
						}
						CopyEntries(hashtable, CollectedNodes);
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// Indexes ImageNodes by the integers 0 to Count - 1; a missing key returns null, which throws
	/// and ends the loop in the catch. An image with children takes its froy from its 1580716958
	/// attribute before registration.
	/// </summary>
	public void LinkNodeIdentifiers()
	{
		try
		{
			for (int i = 0; i < ImageNodes.Count; i++)
			{
				if ((ImageNodes[i] as ReportElement).frox.Count > 0 && (ImageNodes[i] as LayoutElement).dvit.ContainsKey(StringDecoder2.GetString(1580716958)))
				{
					(ImageNodes[i] as LayoutElement).froy = (ImageNodes[i] as LayoutElement).dvit[(object)StringDecoder2.GetString(1580716958)] as string;
				}
				if ((ImageNodes[i] as LayoutElement).froy != null && !NodesByKey.Contains((ImageNodes[i] as LayoutElement).froy))
				{
					// The first image with a given key is registered; later ones with the same key
					// are skipped.
					NodesByKey.Add((ImageNodes[i] as LayoutElement).froy, ImageNodes[i] as IndexedNode);
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
		}
	}

	/// <summary>
	/// When source contains the 1580681076 marker, the path is source without its first four
	/// characters and its last one. It is tried as given, then under baseDirectory. Otherwise, or
	/// on any exception such as a non-bitmap image failing the cast, a new 1×1 white bitmap is
	/// returned. Image.FromFile keeps the file open until the returned bitmap is disposed.
	/// </summary>
	public Bitmap LoadImage(string name, string source, string baseDirectory)
	{
		try
		{
			if (source.IndexOf(StringDecoder2.GetString(1580681076)) != -1)
			{
				string path = source.Remove(0, 4);
				string path2 = path.Remove(path.Length - 1, 1);
				if (File.Exists(path2))
				{
					Bitmap result2 = (Bitmap)Image.FromFile(path2);
					return result2;
				}
				if (File.Exists(baseDirectory + StringDecoder2.GetString(1580711810) + path2))
				{
					Bitmap result3 = (Bitmap)Image.FromFile(baseDirectory + StringDecoder2.GetString(1580711810) + path2);
					return result3;
				}
			}
			Bitmap result = new Bitmap(1, 1);
			result.SetPixel(0, 0, Color.White);
			return result;
		}
		catch (Exception ex)
		{
			ErrorLog.codc(ex);
			Bitmap result4 = new Bitmap(1, 1);
			result4.SetPixel(0, 0, Color.White);
			return result4;
		}
	}

	/// <summary>
	/// Null is false. A value ending in one of seven suffixes is accepted when its single character
	/// three from the end parses as an integer. Otherwise the whole value must parse through
	/// ValueConverter5, where int.MinValue marks failure, or through Convert.ToDecimal under the
	/// current culture. A suffixed value shorter than three characters throws, and the value is
	/// logged and false returned.
	/// </summary>
	public static bool IsNumeric(string value)
	{
		try
		{
			if (value == null)
			{
				return false;
			}
			if (value.EndsWith(StringDecoder2.GetString(1580709982)) || value.EndsWith(StringDecoder2.GetString(1580723008)) || value.EndsWith(StringDecoder2.GetString(1580723068)) || value.EndsWith(StringDecoder2.GetString(1580723035)) || value.EndsWith(StringDecoder2.GetString(1580723026)) || value.EndsWith(StringDecoder2.GetString(1580723045)) || value.EndsWith(StringDecoder2.GetString(1580722358)))
			{
				if (ValueConverter5.ParseIntegerRounded(value.Substring(value.Length - 3, 1)) != int.MinValue)
				{
					return true;
				}
			}
			if (ValueConverter5.ParseIntegerRounded(value) != int.MinValue)
			{
				return true;
			}
			try
			{
				Convert.ToDecimal(value);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		catch (Exception ex)
		{
			ErrorLog.codc(StringDecoder2.GetString(1580655736) + value);
			ErrorLog.codc(ex);
			return false;
		}
	}
}
