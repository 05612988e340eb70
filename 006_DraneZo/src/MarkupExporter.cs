/*
 * Converts a loaded document tree into one markup string, section by section, with inline style
 * text built from each node's attributes. Export installs a fixed thread culture and runs the
 * document's four preparation passes. For each section it resolves a page style through
 * GetPageStyle and renders the body through RenderNode, which dispatches on the node kind and
 * recurses through RenderChildren. RenderText turns text runs into styled fragments with character
 * references, and the static Get*Style helpers read only a node's own attribute table. RenderState
 * objects are chained through Parent and carry list counters, pending items and break markers down
 * the recursion. Instance fields such as _rowCount, MergeCellPosition, Blocks and Texts change
 * during Export, so concurrent calls on one instance would share them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

internal sealed class MarkupExporter
{
	#region internal member

	/// <summary>
	/// Source tree for Export, which reads its Sections and runs its preparation passes before
	/// rendering anything.
	/// </summary>
	public DocumentLoader2 Document;

	private object s_ImageObject;
	/// <summary>
	/// Reset to zero at the start of each Export and incremented once at the top of every
	/// RenderNode call, including calls that return early, so it counts the nodes visited.
	/// </summary>
	private long _rowCount;
	private string _outDir = string.Empty;

	/// <summary>
	/// RenderText appends each node's text here before any case or whitespace transform is applied.
	/// Export never resets it, so it grows across successive exports on the same instance.
	/// </summary>
	private string XMLReporterString = string.Empty;

	/// <summary>
	/// RenderText records paragraph-level facts on this object, namely whether character references
	/// were produced and the border of a ruled leader.
	/// </summary>
	private StyleInfo _lastStyleOfParagraph = new StyleInfo();

	/// <summary>
	/// Cleared, together with Texts, each time RenderNode reaches a table node.
	/// </summary>
	public ArrayList Blocks = new ArrayList();
	public ArrayList Texts = new ArrayList();

	/// <summary>
	/// Replaced with a new table for every section. RenderNode adds one entry for each resolved
	/// bound frame, keyed by the current count, so the keys run 0, 1, 2 and so on within a section.
	/// </summary>
	private Hashtable MergeCellPosition = new Hashtable();
	#endregion

	#region Constructor
	/// <summary>
	/// The directory argument is stored as given and is not checked.
	/// </summary>
	public MarkupExporter(DocumentLoader2 d, string outpudir)
	{
		_outDir = outpudir;
		Document = d;
	}
	#endregion

	#region Public Method

	/// <summary>
	/// Returns the full markup, or an empty string when the document has no sections. On an
	/// exception it returns whatever output had been assembled from the sections completed so far.
	/// </summary>
	public string Export()
	{
		string result;
		// The caller's culture is saved so every exit path can restore it: the early empty return,
		// the normal end and the catch block.
		CultureInfo oldinfo = Thread.CurrentThread.CurrentCulture;
		string output = StringTable5.Lookup(-844706164);
		try
		{
			// A fixed culture is installed for the whole render, so number-to-text conversions,
			// Convert.ToInt32 and the ToUpper/ToLower calls in RenderText behave the same whatever
			// the caller's culture is.
			Thread.CurrentThread.CurrentCulture = new CultureInfo(StringTable5.Lookup(-844749351));
			if (Document.Sections.Count < 1)
			{
				// The culture is restored before the early return, and the prefix already placed
				// in output is dropped, so an empty document gives an empty string.
				Thread.CurrentThread.CurrentCulture = oldinfo;
				return string.Empty;
			}

			_rowCount = 0;
			// The four preparation passes run once per export, in this order, before any section
			// is walked.
			Document.NormalizeTree();
			Document.ResolveStyles();
			Document.LoadNodeList();
			Document.ProcessEntries();
			// Always zero here. RenderNode increments depth on entry, so a section's children are
			// indented one level.
			int index = 0;
			for (int indexSection = 0; indexSection < Document.Sections.Count; indexSection++)
			{
				ActionBase3 aSection = Document.Sections[indexSection] as DataNode;
				// Bound-frame positions are tracked per section, so the table starts empty for
				// each section.
				MergeCellPosition = new Hashtable();
				RenderState sectionState = new RenderState();
				// The section's source attribute value, when present, is copied into the root
				// state of that section's render.
				if (aSection.Attributes.ContainsKey(StringTable5.Lookup(-844728622)))
					sectionState.Source = (aSection.Attributes[StringTable5.Lookup(-844728622)] as FactoryProduct126).RawValue;
				// The state name is a fixed prefix followed by the section index, so the third
				// section gets the prefix followed by "2".
				sectionState.Name = StringTable5.Lookup(-844706152) + indexSection.ToString();

				// The page style is computed even for sections whose body turns out empty.
				// GetPageStyle also writes Link and LinkTarget into sectionState.
				string pageStyle = GetPageStyle(sectionState, aSection);
				string body = string.Empty;
				if (aSection.Children.Count > 0)
					body += RenderNode(aSection, sectionState, index);

				// A section whose rendering is empty adds nothing at all, not even its wrapper.
				if (body.Length > 0)
				{
					// With a page style, the wrapper opener carries the style text between two
					// fixed pieces. Without one, a plain opener is used.
					if (pageStyle.Length > 0)
						output = output + StringTable5.Lookup(-844706125) + pageStyle + StringTable5.Lookup(-844754352);
					else
						output += StringTable5.Lookup(-844705969);
					output += body;
					output += StringTable5.Lookup(-844705966);
				}
			}
			// The closing text is appended once, after the last section.
			output += StringTable5.Lookup(-844705948);
			Thread.CurrentThread.CurrentCulture = oldinfo;
			result = output;
		}
		catch (Exception ex)
		{
			// RenderNode and RenderChildren catch their own exceptions, so this handler mainly
			// covers the preparation passes and the section loop itself. The partial output is
			// returned rather than rethrown.
			Thread.CurrentThread.CurrentCulture = oldinfo;
			ErrorLogger2.Log(ex);
			result = output;
		}
		return result;
	}
	#endregion

	#region Style

	/// <summary>
	/// Looks up the section's layout by name and, when that layout is of the sequence-holding kind,
	/// follows its references to a concrete page node. It returns the page's own style followed by
	/// the style of its properties child. Any failure is logged and returns the style built so far,
	/// which is empty unless the failure came after the two GetStyle calls.
	/// </summary>
	private static string GetPageStyle(RenderState state, ActionBase3 section)
	{
		string style = string.Empty;
		try
		{
			string layoutName = string.Empty;
			// Two raw attributes can name the layout. When both are present, the second one
			// checked overrides the first.
			if (section.RawAttributes.Contains(StringTable5.Lookup(-844729603)))
				layoutName = section.RawAttributes[StringTable5.Lookup(-844729603)] as string;
			if (section.RawAttributes.Contains(StringTable5.Lookup(-844729999)))
				layoutName = section.RawAttributes[StringTable5.Lookup(-844729999)] as string;
			if (string.IsNullOrEmpty(layoutName))
				return string.Empty;

			// The name is first matched against nodes of the page kind, and only when none is
			// found against the other kind, the one that is then redirected below.
			ActionBase3 layout = DocumentLoader2.FindNodeByAttribute(section.Document.RootNode, StringTable5.Lookup(-844730022), StringTable5.Lookup(-844729999), layoutName);
			if (layout == null)
				layout = DocumentLoader2.FindNodeByAttribute(section.Document.RootNode, StringTable5.Lookup(-844729797), StringTable5.Lookup(-844729999), layoutName);

			if (layout != null)
			{
				// Link and LinkTarget keep the name and node found before any redirection below.
				state.Link = layoutName;
				state.LinkTarget = layout;
				// Only this layout kind is redirected. Each of the three redirections below
				// replaces layout, and a later one wins when several apply.
				if (layout.GetKind().Equals(StringTable5.Lookup(-844729797)))
				{
					ActionBase3 first;
					DocumentLoader2.FindDescendantOfKind(layout, StringTable5.Lookup(-844705923), out first);
					if (first != null)
					{
						KeywordToken41 firstToken = first as KeywordToken41;
						// The conditional lookup here and the unconditional one after it read the
						// same name attribute and search for the same page kind, so when both run
						// they resolve the same page.
						if (firstToken.Attributes.Contains(StringTable5.Lookup(-844706010)))
						{
							string kind = firstToken.Attributes[StringTable5.Lookup(-844706010)] as string;
							if (kind != null && kind.Equals(StringTable5.Lookup(-844706000)))
							{
								string pageName = (firstToken.Attributes[StringTable5.Lookup(-844729603)] as FactoryProduct164).RawValue;
								layout = DocumentLoader2.FindNodeByAttribute(section.Document.RootNode, StringTable5.Lookup(-844730022), StringTable5.Lookup(-844729999), pageName);
							}
						}
						if (firstToken.Attributes.Contains(StringTable5.Lookup(-844729603)))
						{
							string pageName = (firstToken.Attributes[StringTable5.Lookup(-844729603)] as FactoryProduct164).RawValue;
							layout = DocumentLoader2.FindNodeByAttribute(section.Document.RootNode, StringTable5.Lookup(-844730022), StringTable5.Lookup(-844729999), pageName);
						}
					}

					ActionBase3 sequence;
					// The search runs inside the layout as it stands now, which may already be the
					// page chosen by the first-page reference.
					DocumentLoader2.FindDescendantOfKind(layout, StringTable5.Lookup(-844729706), out sequence);
					if (sequence != null)
					{
						ActionBase3 entry;
						DocumentLoader2.FindDescendantOfKind(sequence, StringTable5.Lookup(-844729668), out entry);
						// Only the first entry of the sequence is used. If the entry or its
						// attribute is missing, the cast chain throws and the catch returns an
						// empty style.
						string pageName = ((entry as KeywordToken07).Attributes[StringTable5.Lookup(-844729603)] as FactoryProduct164).RawValue;
						layout = DocumentLoader2.FindNodeByAttribute(section.Document.RootNode, StringTable5.Lookup(-844730022), StringTable5.Lookup(-844729999), pageName);
					}

					ActionBase3 alternative;
					DocumentLoader2.FindDescendantOfKind(layout, StringTable5.Lookup(-844729648), out alternative);
					if (alternative != null)
					{
						string pageName = ((alternative as KeywordToken45).Attributes[StringTable5.Lookup(-844729603)] as FactoryProduct164).RawValue;
						layout = DocumentLoader2.FindNodeByAttribute(section.Document.RootNode, StringTable5.Lookup(-844730022), StringTable5.Lookup(-844729999), pageName);
					}
				}
			}

			if (layout != null)
			{
				ActionBase3 properties;
				DocumentLoader2.FindDescendantOfKind(layout, StringTable5.Lookup(-844730083), out properties);
				// A layout without a properties child gives no page style, even when the layout
				// itself has styling attributes.
				if (properties == null)
					return string.Empty;
				// The layout's own declarations come first, then those of its properties child.
				style += GetStyle(layout);
				style += GetStyle(properties);
			}
			return style;
		}
		catch (Exception ex)
		{
			ErrorLogger2.Log(ex);
			return style;
		}
	}

	/// <summary>
	/// Matches keys by substring, so a single call covers a whole family of keys that share a
	/// common part, such as side-specific variants of one attribute. A key that is not a string
	/// makes the cast throw, and the method then logs and reports false.
	/// </summary>
	private static bool HasKeyContaining(Hashtable table, string text)
	{
		try
		{
			foreach (DictionaryEntry entry in table)
			{
				if (StringUtil.ContainsText((string)entry.Key, text))
					return true;
			}
			return false;
		}
		catch (Exception ex)
		{
			ErrorLogger2.Log(ex);
			return false;
		}
	}

	/// <summary>
	/// The first attribute adds one declaration. The second and third write under the same prefix,
	/// and the second takes precedence when both are present because of the else-if.
	/// </summary>
	private static string GetIndentStyle(ActionBase3 node)
	{
		string style = string.Empty;
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844736841)))
			style = style + StringTable5.Lookup(-844705855) + (node.Attributes[StringTable5.Lookup(-844736841)] as PercentageNode).Value;
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844738425)))
			style = style + StringTable5.Lookup(-844705838) + (node.Attributes[StringTable5.Lookup(-844738425)] as PercentageResolver).Value;
		else if (node.Attributes.ContainsKey(StringTable5.Lookup(-844726213)))
			style = style + StringTable5.Lookup(-844705838) + (node.Attributes[StringTable5.Lookup(-844726213)] as FactoryProduct196).Value;
		return style;
	}

	/// <summary>
	/// Starts from a fresh StyleInfo, so nothing carries over from parent nodes or from earlier
	/// calls. The declarations always come out in this fixed order: color, background, italic,
	/// underline, family, size, letter spacing, line height, transform, bold, vertical alignment,
	/// text alignment. Overline, line-through, subscript and superscript are read but not emitted
	/// here.
	/// </summary>
	private static string GetFontStyle(ActionBase3 node)
	{
		string style = string.Empty;
		StyleInfo info = new StyleInfo();
		info = ReadStyle(info, node);
		if (info.Color.Length > 0)
			style = style + StringTable5.Lookup(-844705820) + info.Color;
		if (info.BackgroundColor.Length > 0)
			style = style + StringTable5.Lookup(-844705802) + info.BackgroundColor;
		if (info.IsItalic)
			style += StringTable5.Lookup(-844705907);
		if (info.Underline)
			style += StringTable5.Lookup(-844705883);
		if (info.FontFamily.Length > 0)
			style = style + StringTable5.Lookup(-844707772) + info.FontFamily;
		if (info.FontSize.Length > 0)
			style = style + StringTable5.Lookup(-844707760) + info.FontSize;
		if (info.LetterSpacing.Length > 0)
			style = style + StringTable5.Lookup(-844707730) + info.LetterSpacing;
		if (info.LineHeight.Length > 0)
			style = style + StringTable5.Lookup(-844707835) + info.LineHeight;
		if (info.TextTransform.Length > 0)
			style = style + StringTable5.Lookup(-844707824) + info.TextTransform;
		if (info.IsBold)
			style += StringTable5.Lookup(-844707799);
		// Two specific vertical-alignment values map to fixed declarations. Any other value is
		// emitted verbatim after the generic prefix.
		if (info.VerticalAlign.Length > 0)
		{
			if (info.VerticalAlign == StringTable5.Lookup(-844707648))
				style += StringTable5.Lookup(-844707629);
			else if (info.VerticalAlign == StringTable5.Lookup(-844707605))
				style += StringTable5.Lookup(-844707587);
			else
				style = style + StringTable5.Lookup(-844707689) + info.VerticalAlign;
		}
		if (info.TextAlign.Length > 0)
			style = style + StringTable5.Lookup(-844707676) + info.TextAlign;
		return style;
	}

	/// <summary>
	/// The branch is chosen on the raw value but the output uses the resolved Value. Two of the
	/// three recognised raw values produce the same fixed snippet. Any other value is substituted
	/// four times into one template.
	/// </summary>
	private static string GetFillStyle(ActionBase3 node)
	{
		string style = string.Empty;
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844717384)))
		{
			FactoryProduct207 fill = node.Attributes[StringTable5.Lookup(-844717384)] as FactoryProduct207;
			if (fill.RawValue.Equals(StringTable5.Lookup(-844717220)))
				style += StringTable5.Lookup(-844707651);
			else if (fill.RawValue.Equals(StringTable5.Lookup(-844717213)))
				style += StringTable5.Lookup(-844707522);
			else if (fill.RawValue.Equals(StringTable5.Lookup(-844707405)))
				style += StringTable5.Lookup(-844707522);
			else
			{
				string value = fill.Value;
				style = style + StringTable5.Lookup(-844707399) + value + StringTable5.Lookup(-844707240) + value
					+ StringTable5.Lookup(-844707322) + value + StringTable5.Lookup(-844707290) + value + StringTable5.Lookup(-844707131);
			}
		}
		return style;
	}

	/// <summary>
	/// A shorthand attribute first writes the same value to all four side prefixes. The per-side
	/// attributes then append their own declarations after it, so a side set both ways appears
	/// twice, with the specific value last.
	/// </summary>
	private static string GetMarginStyle(ActionBase3 node)
	{
		string style = string.Empty;
		if (node.Attributes.Contains(StringTable5.Lookup(-844736768)))
		{
			string margin = (node.Attributes[StringTable5.Lookup(-844736768)] as FactoryProduct157).Value;
			style = style + StringTable5.Lookup(-844707126) + margin;
			style = style + StringTable5.Lookup(-844707100) + margin;
			style = style + StringTable5.Lookup(-844707087) + margin;
			style = style + StringTable5.Lookup(-844707187) + margin;
		}
		if (node.Attributes.Contains(StringTable5.Lookup(-844736749)))
			style = style + StringTable5.Lookup(-844707126) + (node.Attributes[StringTable5.Lookup(-844736749)] as FactoryProduct158).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844736566)))
			style = style + StringTable5.Lookup(-844707100) + (node.Attributes[StringTable5.Lookup(-844736566)] as TextSource).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844736721)))
			style = style + StringTable5.Lookup(-844707087) + (node.Attributes[StringTable5.Lookup(-844736721)] as FactoryProduct159).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844736707)))
			style = style + StringTable5.Lookup(-844707187) + (node.Attributes[StringTable5.Lookup(-844736707)] as DefaultNameProvider5).Value;
		// The six remaining attributes write only under the first two side prefixes.
		if (node.Attributes.Contains(StringTable5.Lookup(-844707176)))
			style = style + StringTable5.Lookup(-844707126) + (node.Attributes[StringTable5.Lookup(-844707176)] as FactoryProduct235).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844707138)))
			style = style + StringTable5.Lookup(-844707100) + (node.Attributes[StringTable5.Lookup(-844707138)] as FactoryProduct240).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844722442)))
			style = style + StringTable5.Lookup(-844707100) + (node.Attributes[StringTable5.Lookup(-844722442)] as FactoryProduct238).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844722361)))
			style = style + StringTable5.Lookup(-844707126) + (node.Attributes[StringTable5.Lookup(-844722361)] as FactoryProduct233).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844706989)))
			style = style + StringTable5.Lookup(-844707100) + (node.Attributes[StringTable5.Lookup(-844706989)] as FactoryProduct244).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844706975)))
			style = style + StringTable5.Lookup(-844707126) + (node.Attributes[StringTable5.Lookup(-844706975)] as FactoryProduct243).Value;
		return style;
	}

	/// <summary>
	/// Four independent attributes, each adding one declaration. Absent attributes add nothing, so
	/// a node with none of them gives an empty string.
	/// </summary>
	private static string GetSizeStyle(ActionBase3 node)
	{
		string style = string.Empty;
		if (node.Attributes.Contains(StringTable5.Lookup(-844738450)))
			style = style + StringTable5.Lookup(-844706959) + (node.Attributes[StringTable5.Lookup(-844738450)] as FactoryProduct188).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844736598)))
			style = style + StringTable5.Lookup(-844707059) + (node.Attributes[StringTable5.Lookup(-844736598)] as BoolEntry).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844738491)))
			style = style + StringTable5.Lookup(-844707034) + (node.Attributes[StringTable5.Lookup(-844738491)] as FactoryProduct185).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844738478)))
			style = style + StringTable5.Lookup(-844707023) + (node.Attributes[StringTable5.Lookup(-844738478)] as FactoryProduct186).Value;
		return style;
	}

	/// <summary>
	/// Each of the three attributes is written under three different prefixes with the same value,
	/// so one attribute yields three declarations.
	/// </summary>
	private static string GetSpacingStyle(ActionBase3 node)
	{
		string style = string.Empty;
		if (node.Attributes.Contains(StringTable5.Lookup(-844727005)))
		{
			style = style + StringTable5.Lookup(-844706869) + (node.Attributes[StringTable5.Lookup(-844727005)] as FactoryProduct78).Value;
			style = style + StringTable5.Lookup(-844706847) + (node.Attributes[StringTable5.Lookup(-844727005)] as FactoryProduct78).Value;
			style = style + StringTable5.Lookup(-844706940) + (node.Attributes[StringTable5.Lookup(-844727005)] as FactoryProduct78).Value;
		}
		if (node.Attributes.Contains(StringTable5.Lookup(-844726352)))
		{
			style = style + StringTable5.Lookup(-844706913) + (node.Attributes[StringTable5.Lookup(-844726352)] as FactoryProduct81).Value;
			style = style + StringTable5.Lookup(-844706891) + (node.Attributes[StringTable5.Lookup(-844726352)] as FactoryProduct81).Value;
			style = style + StringTable5.Lookup(-844704696) + (node.Attributes[StringTable5.Lookup(-844726352)] as FactoryProduct81).Value;
		}
		if (node.Attributes.Contains(StringTable5.Lookup(-844726992)))
		{
			style = style + StringTable5.Lookup(-844704669) + (node.Attributes[StringTable5.Lookup(-844726992)] as ValueResolver2).Value;
			style = style + StringTable5.Lookup(-844704645) + (node.Attributes[StringTable5.Lookup(-844726992)] as ValueResolver2).Value;
			style = style + StringTable5.Lookup(-844704752) + (node.Attributes[StringTable5.Lookup(-844726992)] as ValueResolver2).Value;
		}
		return style;
	}

	/// <summary>
	/// Mutates and returns the StyleInfo it is given. The flags are only ever set to true here and
	/// never cleared, so a reused object keeps flags from earlier nodes.
	/// </summary>
	private static StyleInfo ReadStyle(StyleInfo info, ActionBase3 node)
	{
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844749415)))
			info.Color = (node.Attributes[StringTable5.Lookup(-844749415)] as FactoryProduct76).Value;
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844737079)))
			info.BackgroundColor = (node.Attributes[StringTable5.Lookup(-844737079)] as ElementNode9).Value;
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844738505)))
		{
			// The attribute can hold several matched values, and each recognised value sets its
			// own flag independently.
			foreach (string decoration in (node.Attributes[StringTable5.Lookup(-844738505)] as FactoryProduct267).Matches)
			{
				if (decoration.Equals(StringTable5.Lookup(-844748523)))
					info.Underline = true;
				if (decoration.Equals(StringTable5.Lookup(-844704723)))
					info.Overline = true;
				if (decoration.Equals(StringTable5.Lookup(-844748507)))
					info.LineThrough = true;
			}
		}
		// Two alignment-like attributes clear IsBaseline when their raw value is any one of the
		// same five listed values.
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844704706)))
		{
			string value = (node.Attributes[StringTable5.Lookup(-844704706)] as FactoryProduct2).RawValue;
			if (value.Equals(StringTable5.Lookup(-844704553)) || value.Equals(StringTable5.Lookup(-844704539)) || value.Equals(StringTable5.Lookup(-844704514))
				|| value.Equals(StringTable5.Lookup(-844728025)) || value.Equals(StringTable5.Lookup(-844704639)))
				info.IsBaseline = false;
		}
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844704610)))
		{
			string value = (node.Attributes[StringTable5.Lookup(-844704610)] as FactoryProduct3).RawValue;
			if (value.Equals(StringTable5.Lookup(-844704553)) || value.Equals(StringTable5.Lookup(-844704539)) || value.Equals(StringTable5.Lookup(-844704514))
				|| value.Equals(StringTable5.Lookup(-844728025)) || value.Equals(StringTable5.Lookup(-844704639)))
				info.IsBaseline = false;
		}
		// The presence of this attribute alone clears IsBaseline. Its two recognised values then
		// select subscript or superscript, and each choice switches the other off.
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844725610)))
		{
			info.IsBaseline = false;
			if ((node.Attributes[StringTable5.Lookup(-844725610)] as FactoryProduct16).RawValue.Equals(StringTable5.Lookup(-844714791)))
			{
				info.IsSubscript = true;
				info.IsSuperscript = false;
			}
			if ((node.Attributes[StringTable5.Lookup(-844725610)] as FactoryProduct16).RawValue.Equals(StringTable5.Lookup(-844714816)))
			{
				info.IsSuperscript = true;
				info.IsSubscript = false;
			}
		}
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844736787)))
			info.FontSize = (node.Attributes[StringTable5.Lookup(-844736787)] as FactoryProduct107).Value;
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844738536)))
			info.VerticalAlign = (node.Attributes[StringTable5.Lookup(-844738536)] as NameResolver2).Value;
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844738339)))
			info.TextAlign = (node.Attributes[StringTable5.Lookup(-844738339)] as FactoryProduct275).Value;
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844736801)))
			info.FontFamily = (node.Attributes[StringTable5.Lookup(-844736801)] as FactoryProduct105).Value;
		// Italic and bold are set only when the raw value equals one specific value. Any other
		// value leaves the flag unchanged.
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844736871)) && (node.Attributes[StringTable5.Lookup(-844736871)] as FactoryProduct112).RawValue.Equals(StringTable5.Lookup(-844748619)))
			info.IsItalic = true;
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844736884)))
			info.LineHeight = (node.Attributes[StringTable5.Lookup(-844736884)] as FactoryProduct111).Value;
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844725540)))
			info.TextTransform = (node.Attributes[StringTable5.Lookup(-844725540)] as FactoryProduct271).Value;
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844736771)) && (node.Attributes[StringTable5.Lookup(-844736771)] as FactoryProduct110).RawValue.Equals(StringTable5.Lookup(-844748461)))
			info.IsBold = true;
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844704587)))
			info.LetterSpacing = (node.Attributes[StringTable5.Lookup(-844704587)] as FactoryProduct108).Value;
		return info;
	}

	/// <summary>
	/// Fills the given border set in three passes: colors, then widths and scales, then styles. In
	/// each pass the all-sides attribute is applied first and the side-specific ones afterwards, so
	/// they override it. Null sides are skipped, so a caller can supply only the sides it wants
	/// filled.
	/// </summary>
	private static void ReadBorders(ref BorderSet borders, ActionBase3 node)
	{
		if (node.Attributes.Contains(StringTable5.Lookup(-844737131)))
		{
			if (borders.Bottom != null)
				borders.Bottom.Color = (node.Attributes[StringTable5.Lookup(-844737131)] as NamedSource2).Value;
			if (borders.Top != null)
				borders.Top.Color = (node.Attributes[StringTable5.Lookup(-844737131)] as NamedSource2).Value;
			if (borders.Left != null)
				borders.Left.Color = (node.Attributes[StringTable5.Lookup(-844737131)] as NamedSource2).Value;
			if (borders.Right != null)
				borders.Right.Color = (node.Attributes[StringTable5.Lookup(-844737131)] as NamedSource2).Value;
		}
		if (node.Attributes.Contains(StringTable5.Lookup(-844704434)) && borders.Bottom != null)
			borders.Bottom.Color = (node.Attributes[StringTable5.Lookup(-844704434)] as DefaultLabelProvider).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844704411)) && borders.Top != null)
			borders.Top.Color = (node.Attributes[StringTable5.Lookup(-844704411)] as LabelProvider2).Value;
		// Two different attributes target the bottom color. This later one wins when both are
		// present.
		if (node.Attributes.Contains(StringTable5.Lookup(-844704389)) && borders.Bottom != null)
			borders.Bottom.Color = (node.Attributes[StringTable5.Lookup(-844704389)] as FactoryProduct32).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844704495)) && borders.Right != null)
			borders.Right.Color = (node.Attributes[StringTable5.Lookup(-844704495)] as FactoryProduct37).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844704470)) && borders.Left != null)
			borders.Left.Color = (node.Attributes[StringTable5.Lookup(-844704470)] as FactoryProduct42).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844704318)) && borders.Right != null)
			borders.Right.Color = (node.Attributes[StringTable5.Lookup(-844704318)] as FactoryProduct46).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844704295)) && borders.Left != null)
			borders.Left.Color = (node.Attributes[StringTable5.Lookup(-844704295)] as TypeNameProvider).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844704272)) && borders.Top != null)
			borders.Top.Color = (node.Attributes[StringTable5.Lookup(-844704272)] as ExternRule).Value;

		// The all-sides width and scales apply only when the raw value differs from one excluded
		// value.
		if (node.Attributes.Contains(StringTable5.Lookup(-844737118)) && (node.Attributes[StringTable5.Lookup(-844737118)] as FactoryProduct55).RawValue != StringTable5.Lookup(-844747028))
		{
			FactoryProduct55 all = node.Attributes[StringTable5.Lookup(-844737118)] as FactoryProduct55;
			if (borders.Top != null)
			{
				borders.Top.OuterScale = all.OuterScale;
				borders.Top.InnerScale = all.InnerScale;
				borders.Top.Width = all.Value;
			}
			if (borders.Bottom != null)
			{
				borders.Bottom.OuterScale = all.OuterScale;
				borders.Bottom.InnerScale = all.InnerScale;
				borders.Bottom.Width = all.Value;
			}
			if (borders.Left != null)
			{
				borders.Left.OuterScale = all.OuterScale;
				borders.Left.InnerScale = all.InnerScale;
				borders.Left.Width = all.Value;
			}
			if (borders.Right != null)
			{
				borders.Right.OuterScale = all.OuterScale;
				borders.Right.InnerScale = all.InnerScale;
				borders.Right.Width = all.Value;
			}
		}
		// This bottom attribute sets only the two scales and leaves the width as it was.
		if (node.Attributes.Contains(StringTable5.Lookup(-844704375)) && borders.Bottom != null)
		{
			borders.Bottom.OuterScale = (node.Attributes[StringTable5.Lookup(-844704375)] as FactoryProduct25).OuterScale;
			borders.Bottom.InnerScale = (node.Attributes[StringTable5.Lookup(-844704375)] as FactoryProduct25).InnerScale;
		}
		if (node.Attributes.Contains(StringTable5.Lookup(-844704352)) && borders.Top != null)
		{
			borders.Top.OuterScale = (node.Attributes[StringTable5.Lookup(-844704352)] as FactoryProduct29).OuterScale;
			borders.Top.InnerScale = (node.Attributes[StringTable5.Lookup(-844704352)] as FactoryProduct29).InnerScale;
			borders.Top.Width = (node.Attributes[StringTable5.Lookup(-844704352)] as FactoryProduct29).Value;
		}
		if (node.Attributes.Contains(StringTable5.Lookup(-844704186)) && borders.Bottom != null)
		{
			borders.Bottom.OuterScale = (node.Attributes[StringTable5.Lookup(-844704186)] as FontKeyProvider).OuterScale;
			borders.Bottom.InnerScale = (node.Attributes[StringTable5.Lookup(-844704186)] as FontKeyProvider).InnerScale;
			borders.Bottom.Width = (node.Attributes[StringTable5.Lookup(-844704186)] as FontKeyProvider).Value;
		}
		if (node.Attributes.Contains(StringTable5.Lookup(-844704164)) && borders.Right != null)
		{
			borders.Right.OuterScale = (node.Attributes[StringTable5.Lookup(-844704164)] as FactoryProduct39).OuterScale;
			borders.Right.InnerScale = (node.Attributes[StringTable5.Lookup(-844704164)] as FactoryProduct39).InnerScale;
			borders.Right.Width = (node.Attributes[StringTable5.Lookup(-844704164)] as FactoryProduct39).Value;
		}
		if (node.Attributes.Contains(StringTable5.Lookup(-844704139)) && borders.Left != null)
		{
			borders.Left.OuterScale = (node.Attributes[StringTable5.Lookup(-844704139)] as LabelledItem).OuterScale;
			borders.Left.InnerScale = (node.Attributes[StringTable5.Lookup(-844704139)] as LabelledItem).InnerScale;
			borders.Left.Width = (node.Attributes[StringTable5.Lookup(-844704139)] as LabelledItem).Value;
		}
		if (node.Attributes.Contains(StringTable5.Lookup(-844704243)) && borders.Right != null)
		{
			borders.Right.OuterScale = (node.Attributes[StringTable5.Lookup(-844704243)] as FactoryProduct47).OuterScale;
			borders.Right.InnerScale = (node.Attributes[StringTable5.Lookup(-844704243)] as FactoryProduct47).InnerScale;
			borders.Right.Width = (node.Attributes[StringTable5.Lookup(-844704243)] as FactoryProduct47).Value;
		}
		if (node.Attributes.Contains(StringTable5.Lookup(-844704220)) && borders.Left != null)
		{
			borders.Left.OuterScale = (node.Attributes[StringTable5.Lookup(-844704220)] as FactoryProduct53).OuterScale;
			borders.Left.InnerScale = (node.Attributes[StringTable5.Lookup(-844704220)] as FactoryProduct53).InnerScale;
			borders.Left.Width = (node.Attributes[StringTable5.Lookup(-844704220)] as FactoryProduct53).Value;
		}
		if (node.Attributes.Contains(StringTable5.Lookup(-844704197)) && borders.Top != null)
		{
			borders.Top.OuterScale = (node.Attributes[StringTable5.Lookup(-844704197)] as FactoryProduct58).OuterScale;
			borders.Top.InnerScale = (node.Attributes[StringTable5.Lookup(-844704197)] as FactoryProduct58).InnerScale;
			borders.Top.Width = (node.Attributes[StringTable5.Lookup(-844704197)] as FactoryProduct58).Value;
		}

		if (node.Attributes.Contains(StringTable5.Lookup(-844737089)))
		{
			if (borders.Bottom != null)
				borders.Bottom.Style = (node.Attributes[StringTable5.Lookup(-844737089)] as NamePathParser).Value;
			if (borders.Top != null)
				borders.Top.Style = (node.Attributes[StringTable5.Lookup(-844737089)] as NamePathParser).Value;
			if (borders.Left != null)
				borders.Left.Style = (node.Attributes[StringTable5.Lookup(-844737089)] as NamePathParser).Value;
			if (borders.Right != null)
				borders.Right.Style = (node.Attributes[StringTable5.Lookup(-844737089)] as NamePathParser).Value;
		}
		if (node.Attributes.Contains(StringTable5.Lookup(-844704044)) && borders.Bottom != null)
			borders.Bottom.Style = (node.Attributes[StringTable5.Lookup(-844704044)] as FactoryProduct26).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844704021)) && borders.Top != null)
			borders.Top.Style = (node.Attributes[StringTable5.Lookup(-844704021)] as FactoryProduct30).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844704127)) && borders.Bottom != null)
			borders.Bottom.Style = (node.Attributes[StringTable5.Lookup(-844704127)] as OperatorDescriptor).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844704089)) && borders.Right != null)
			borders.Right.Style = (node.Attributes[StringTable5.Lookup(-844704089)] as TitleProvider).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844704080)) && borders.Left != null)
			borders.Left.Style = (node.Attributes[StringTable5.Lookup(-844704080)] as FactoryProduct44).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844703928)) && borders.Right != null)
			borders.Right.Style = (node.Attributes[StringTable5.Lookup(-844703928)] as FactoryProduct48).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844703889)) && borders.Left != null)
			borders.Left.Style = (node.Attributes[StringTable5.Lookup(-844703889)] as FactoryProduct54).Value;
		if (node.Attributes.Contains(StringTable5.Lookup(-844703994)) && borders.Top != null)
			borders.Top.Style = (node.Attributes[StringTable5.Lookup(-844703994)] as FactoryProduct59).Value;

		// Runs last, so when the all-sides value equals this value every present side loses its
		// style, including styles set by side-specific attributes above. FormatBorders then omits
		// those style declarations.
		if (node.Attributes.Contains(StringTable5.Lookup(-844737118)) && (node.Attributes[StringTable5.Lookup(-844737118)] as FactoryProduct55).Value.Equals(StringTable5.Lookup(-844716053)))
		{
			if (borders.Top != null)
				borders.Top.Style = string.Empty;
			if (borders.Bottom != null)
				borders.Bottom.Style = string.Empty;
			if (borders.Left != null)
				borders.Left.Style = string.Empty;
			if (borders.Right != null)
				borders.Right.Style = string.Empty;
		}
	}

	/// <summary>
	/// Concatenates seven helpers in a fixed order: border, margin, size, fill, indent, font,
	/// spacing. Each helper reads only the node's own attributes, so nothing is inherited from
	/// ancestors.
	/// </summary>
	private static string GetStyle(ActionBase3 node)
	{
		string style = string.Empty;
		style += GetBorderStyle(node);
		style += GetMarginStyle(node);
		style += GetSizeStyle(node);
		style += GetFillStyle(node);
		style += GetIndentStyle(node);
		style += GetFontStyle(node);
		style += GetSpacingStyle(node);
		return style;
	}

	private static string GetBorderStyle(ActionBase3 node)
	{
		// All four sides are created so that every side-specific attribute in ReadBorders can
		// apply.
		BorderSet borders = new BorderSet();
		borders.Top = new BorderSide2();
		borders.Bottom = new BorderSide2();
		borders.Left = new BorderSide2();
		borders.Right = new BorderSide2();
		ReadBorders(ref borders, node);
		return FormatBorders(borders);
	}

	/// <summary>
	/// Returns true for any table without reading it. RenderNode ignores the result.
	/// </summary>
	private static bool CheckRegions(Hashtable regions)
	{
		return true;
	}

	/// <summary>
	/// Builds the style used for block wrappers: margin and border always, fill only when the fill
	/// attribute is present, and size only when some key contains the size-family text. Background
	/// color is added unless the node is of the kind RenderNode sends to RenderImage. The local
	/// state and margins do not contribute to the returned string. Unlike GetStyle, margin comes
	/// before border, and no font, indent or spacing declarations are included.
	/// </summary>
	private static string GetBlockStyle(RenderState state, ActionBase3 node, int depth)
	{
		string style = string.Empty;
		RenderState blockState = new RenderState();
		if (state != null)
			blockState.Context = state.Context;
		blockState.Parent = state;
		object blockLock = new object();
		Margins2 margins = new Margins2();
		margins.Left = 2f;
		margins.Top = 2f;
		margins.Bottom = 2f;
		margins.Right = 2f;
		style += GetMarginStyle(node);
		style += GetBorderStyle(node);
		blockState.Lock = blockLock;
		blockState.Host = node as ContainerNode2;
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844717384)))
			style += GetFillStyle(node);
		if (HasKeyContaining(node.Attributes, StringTable5.Lookup(-844736616)))
			style += GetSizeStyle(node);
		if (!node.GetKind().Equals(StringTable5.Lookup(-844725929)) && node.Attributes.Contains(StringTable5.Lookup(-844737079)))
			style = style + StringTable5.Lookup(-844705802) + (node.Attributes[StringTable5.Lookup(-844737079)] as ElementNode9).Value;
		blockState.Output = null;
		return style;
	}

	/// <summary>
	/// Emits sides in the order top, bottom, left, right, and within each side color, style, width.
	/// Only non-empty fields are written, each with its own side-specific prefix.
	/// </summary>
	private static string FormatBorders(BorderSet borders)
	{
		string style = string.Empty;
		if (borders.Top != null)
		{
			if (borders.Top.Color.Length > 0)
				style = style + StringTable5.Lookup(-844703812) + borders.Top.Color;
			if (borders.Top.Style.Length > 0)
				style = style + StringTable5.Lookup(-844705709) + borders.Top.Style;
			if (borders.Top.Width.Length > 0)
				style = style + StringTable5.Lookup(-844705686) + borders.Top.Width;
		}
		if (borders.Bottom != null)
		{
			if (borders.Bottom.Color.Length > 0)
				style = style + StringTable5.Lookup(-844705791) + borders.Bottom.Color;
			if (borders.Bottom.Style.Length > 0)
				style = style + StringTable5.Lookup(-844705755) + borders.Bottom.Style;
			if (borders.Bottom.Width.Length > 0)
				style = style + StringTable5.Lookup(-844705735) + borders.Bottom.Width;
		}
		if (borders.Left != null)
		{
			if (borders.Left.Color.Length > 0)
				style = style + StringTable5.Lookup(-844705571) + borders.Left.Color;
			if (borders.Left.Style.Length > 0)
				style = style + StringTable5.Lookup(-844705549) + borders.Left.Style;
			if (borders.Left.Width.Length > 0)
				style = style + StringTable5.Lookup(-844705655) + borders.Left.Width;
		}
		if (borders.Right != null)
		{
			if (borders.Right.Color.Length > 0)
				style = style + StringTable5.Lookup(-844705617) + borders.Right.Color;
			if (borders.Right.Style.Length > 0)
				style = style + StringTable5.Lookup(-844705468) + borders.Right.Style;
			if (borders.Right.Width.Length > 0)
				style = style + StringTable5.Lookup(-844705447) + borders.Right.Width;
		}
		return style;
	}
	#endregion

	#region Frames

	/// <summary>
	/// Renders a node's content through the frames of the page layout named on its nearest owner
	/// ancestor. Returns empty when there is no owner, when the owner has no layout name, or when
	/// the node has no frame name. When the layout node exists, every named sequence entry is tried
	/// in child order, followed by the first-page reference. Otherwise a page with the same name is
	/// searched directly. The two frame kinds checked are sent to RenderSpecialFrame and every
	/// other frame to RenderFrame.
	/// </summary>
	private string RenderLinkedContent(ActionBase3 node, RenderState state, int depth)
	{
		string result = string.Empty;
		ActionBase3 owner = null;
		DocumentLoader2.FindAncestor(node, StringTable5.Lookup(-844729587), out owner);
		if (owner == null)
			return string.Empty;
		if (!((DataNode)owner).Attributes.ContainsKey(StringTable5.Lookup(-844729603)))
			return string.Empty;
		// The casts are not guarded. A node of another type throws here, and this method does not
		// catch it.
		if (!((KeywordToken46)node).Attributes.ContainsKey(StringTable5.Lookup(-844729556)))
			return string.Empty;

		string frameName = ((FactoryProduct102)((KeywordToken46)node).Attributes[StringTable5.Lookup(-844729556)]).RawValue;
		string layoutName = ((FactoryProduct164)((DataNode)owner).Attributes[StringTable5.Lookup(-844729603)]).RawValue;
		ActionBase3 layout = DocumentLoader2.FindNodeByAttribute(node.Document.RootNode, StringTable5.Lookup(-844729797), StringTable5.Lookup(-844729999), layoutName);
		ActionBase3 page = DocumentLoader2.FindNodeByAttribute(node.Document.RootNode, StringTable5.Lookup(-844730022), StringTable5.Lookup(-844729999), layoutName);
		if (layout != null)
		{
			ActionBase3 sequence = null;
			DocumentLoader2.FindDescendantOfKind(layout, StringTable5.Lookup(-844729706), out sequence);
			if (sequence != null)
			{
				// Entries of other kinds, entries without a page name, missing pages and pages
				// without the frame are all skipped. Every match found contributes to the result.
				foreach (ActionBase3 entry in sequence.Children)
				{
					if (entry.GetKind() != StringTable5.Lookup(-844729668))
						continue;
					if (!entry.Attributes.ContainsKey(StringTable5.Lookup(-844729603)))
						continue;
					string pageName = (entry.Attributes[StringTable5.Lookup(-844729603)] as FactoryProduct164).RawValue;
					ActionBase3 entryPage = DocumentLoader2.FindNodeByAttribute(node.Document.RootNode, StringTable5.Lookup(-844730022), StringTable5.Lookup(-844729999), pageName);
					if (entryPage == null)
						continue;
					ActionBase3 frame = DocumentLoader2.FindDescendant(entryPage, StringTable5.Lookup(-844729913), frameName);
					if (frame == null)
						continue;
					if (frame.GetKind().Equals(StringTable5.Lookup(-844703969)) || frame.GetKind().Equals(StringTable5.Lookup(-844703956)))
						result += RenderSpecialFrame(frame, state, node, entry, depth);
					else
						result += RenderFrame(node, frame, state, entry, depth);
				}
			}

			ActionBase3 first = null;
			DocumentLoader2.FindDescendantOfKind(layout, StringTable5.Lookup(-844705923), out first);
			if (first != null && first.Attributes.ContainsKey(StringTable5.Lookup(-844729603)))
			{
				string pageName = (first.Attributes[StringTable5.Lookup(-844729603)] as FactoryProduct164).RawValue;
				ActionBase3 firstPage = DocumentLoader2.FindNodeByAttribute(node.Document.RootNode, StringTable5.Lookup(-844730022), StringTable5.Lookup(-844729999), pageName);
				if (firstPage != null)
				{
					ActionBase3 frame = DocumentLoader2.FindDescendant(firstPage, StringTable5.Lookup(-844729913), frameName);
					if (frame != null)
					{
						if (frame.GetKind().Equals(StringTable5.Lookup(-844703969)) || frame.GetKind().Equals(StringTable5.Lookup(-844703956)))
							result += RenderSpecialFrame(frame, state, node, first, depth);
						else
							result += RenderFrame(node, frame, state, first, depth);
					}
				}
			}
		}
		else if (page != null)
		{
			ActionBase3 frame = DocumentLoader2.FindDescendant(page, StringTable5.Lookup(-844729913), frameName);
			if (frame != null)
			{
				if (frame.GetKind().Equals(StringTable5.Lookup(-844703969)) || frame.GetKind().Equals(StringTable5.Lookup(-844703956)))
					result += RenderSpecialFrame(frame, state, node, null, depth);
				else
					result += RenderFrame(node, frame, state, null, depth);
			}
		}
		return result;
	}

	/// <summary>
	/// Returns empty when the entry carries the skip attribute. Otherwise it copies the frame's
	/// attributes into the node for keys the node lacks, so the node's own values win and the node
	/// stays changed afterwards. It then renders the node's children under a child state. The
	/// computed frameStyle is not part of the returned text.
	/// </summary>
	private string RenderFrame(ActionBase3 node, ActionBase3 frame, RenderState state, ActionBase3 entry, int depth)
	{
		string result = string.Empty;
		bool firstPages = false;
		bool otherPages = false;
		bool atStart = false;
		bool inMiddle = false;
		bool atEnd = false;
		if (entry != null)
		{
			// This check runs only for a non-null entry. A null entry, as passed for a page found
			// without a layout, always renders.
			if (entry.Attributes.Contains(StringTable5.Lookup(-844703941)))
				return string.Empty;
			if (entry.Attributes.Contains(StringTable5.Lookup(-844729500)))
			{
				// The page-usage value selects first-pages or other-pages. The position value
				// selects start, end or middle. Unmatched values leave every flag false.
				if ((entry.Attributes[StringTable5.Lookup(-844729500)] as FactoryProduct177).RawValue.Equals(StringTable5.Lookup(-844729486)))
					firstPages = true;
				if ((entry.Attributes[StringTable5.Lookup(-844729500)] as FactoryProduct177).RawValue.Equals(StringTable5.Lookup(-844729480)))
					otherPages = true;
			}
			if (entry.Attributes.Contains(StringTable5.Lookup(-844703790)))
			{
				if ((entry.Attributes[StringTable5.Lookup(-844703790)] as FactoryProduct195).RawValue.Equals(StringTable5.Lookup(-844736165)))
					atStart = true;
				if ((entry.Attributes[StringTable5.Lookup(-844703790)] as FactoryProduct195).RawValue.Equals(StringTable5.Lookup(-844736145)))
					atEnd = true;
				if ((entry.Attributes[StringTable5.Lookup(-844703790)] as FactoryProduct195).RawValue.Equals(StringTable5.Lookup(-844703762)))
					inMiddle = true;
			}
		}

		RenderState frameState = new RenderState();
		// state must not be null here, because its Context is read without a check.
		frameState.Context = state.Context;
		frameState.Name = StringTable5.Lookup(-844703757);
		frameState.Parent = state;
		string frameStyle = string.Empty;
		foreach (DictionaryEntry attribute in frame.Attributes)
		{
			if (!node.Attributes.Contains(attribute.Key as string))
				node.Attributes.Add(attribute.Key, attribute.Value);
		}

		bool positioned = atStart || atEnd || inMiddle;
		if (!firstPages && !otherPages)
		{
			frameStyle += GetBlockStyle(frameState, frame, depth);
			result += RenderChildren(node, frameState, depth);
			return result;
		}
		if (firstPages)
		{
			frameStyle += GetBlockStyle(frameState, frame, depth);
			result += RenderChildren(node, frameState, depth);
			return result;
		}
		// For other-pages entries with a position, the children are still rendered but the text is
		// thrown away, so the frame contributes nothing to the output.
		if (otherPages)
		{
			frameStyle += GetBlockStyle(frameState, frame, depth);
			if (positioned)
				RenderChildren(node, frameState, depth);
			else
				result += RenderChildren(node, frameState, depth);
			return result;
		}
		return result;
	}

	/// <summary>
	/// Returns empty when the entry carries the skip attribute. Otherwise it always returns the
	/// node's children rendered under a child state named after the frame kind; the name stays null
	/// when the kind is neither of the two. The header and footer flags and the fill string do not
	/// change the returned text.
	/// </summary>
	private string RenderSpecialFrame(ActionBase3 frame, RenderState state, ActionBase3 node, ActionBase3 entry, int depth)
	{
		string result = string.Empty;
		string fill = string.Empty;
		bool isHeader = false;
		bool isFooter = false;
		if (entry != null && entry.Attributes.Contains(StringTable5.Lookup(-844703941)))
			return string.Empty;

		RenderState frameState = new RenderState();
		frameState.Context = state.Context;
		frameState.Parent = state;
		if (frame != null)
		{
			if (frame.GetKind().Equals(StringTable5.Lookup(-844703969)))
			{
				frameState.Name = StringTable5.Lookup(-844703969);
				isHeader = true;
			}
			if (frame.GetKind().Equals(StringTable5.Lookup(-844703956)))
			{
				frameState.Name = StringTable5.Lookup(-844703956);
				isFooter = true;
			}
		}
		if (!isHeader && !isFooter)
		{
			// When the frame kind decides nothing, the node's frame-name raw value is compared
			// against two fixed names instead.
			if (node.Attributes.ContainsKey(StringTable5.Lookup(-844729556)) && (node.Attributes[StringTable5.Lookup(-844729556)] as FactoryProduct102).RawValue.Equals(StringTable5.Lookup(-844703864)))
				isHeader = true;
			if (node.Attributes.ContainsKey(StringTable5.Lookup(-844729556)) && (node.Attributes[StringTable5.Lookup(-844729556)] as FactoryProduct102).RawValue.Equals(StringTable5.Lookup(-844703839)))
				isFooter = true;
		}
		s_ImageObject = new object();
		if (frame != null && frame.Attributes.ContainsKey(StringTable5.Lookup(-844717384)))
			fill += GetFillStyle(frame);
		result += RenderChildren(node, frameState, depth);
		return result;
	}
	#endregion

	#region Render

	/// <summary>
	/// Central dispatcher. It tests node kinds in a fixed order, and most branches build a wrapper
	/// around the node's text or children and return at once. Kinds that match no returning branch
	/// fall through to the end, where their children are rendered after any text of their own. Any
	/// exception is logged and the result built so far for this node is returned, which is usually
	/// empty.
	/// </summary>
	private string RenderNode(ActionBase3 node, RenderState state, int depth)
	{
		string result = string.Empty;
		try
		{
			// Incremented before anything else, so every level of recursion indents one step
			// further than its parent.
			depth = depth + 1;
			_rowCount = _rowCount + 1;
			// When this attribute has one specific raw value, the node's color attributes are
			// rebuilt as freshly resolved handlers. This changes the node itself, so later renders
			// of the same node see the new handlers.
			if (node.Attributes.ContainsKey(StringTable5.Lookup(-844738328)))
			{
				if ((node.Attributes[StringTable5.Lookup(-844738328)] as FactoryProduct276).RawValue.Equals(StringTable5.Lookup(-844716053)))
				{
					HandlerFactory3 factory = new HandlerFactory3();
					ArrayList colorKeys = new ArrayList();
					// Matching keys are gathered first because a Hashtable cannot be changed while
					// it is being enumerated. Every key containing the color text is matched, so
					// both plain and side-specific color keys are rebuilt.
					foreach (DictionaryEntry attribute in node.Attributes)
					{
						if (StringUtil.ContainsText(attribute.Key as string, StringTable5.Lookup(-844749415)))
							colorKeys.Add(attribute.Key);
					}
					foreach (string key in colorKeys)
					{
						node.Attributes.Remove(key);
						ResourceBase handler = factory.CreateHandler(key, StringTable5.Lookup(-844728144), node);
						handler.Resolve();
						node.Attributes.Add(key, handler);
					}
					// A node with no color key at all gets two new handlers, one for color and one
					// for background color.
					if (colorKeys.Count == 0)
					{
						ResourceBase handler = factory.CreateHandler(StringTable5.Lookup(-844749415), StringTable5.Lookup(-844728144), node);
						handler.Resolve();
						node.Attributes.Add(StringTable5.Lookup(-844749415), handler);
						handler = factory.CreateHandler(StringTable5.Lookup(-844737079), StringTable5.Lookup(-844728144), node);
						handler.Resolve();
						node.Attributes.Add(StringTable5.Lookup(-844737079), handler);
					}
				}
			}

			// A node of this kind that carries a frame-name raw attribute renders nothing, not
			// even its children.
			if (node.GetKind().Equals(StringTable5.Lookup(-844729979)) && node.RawAttributes[StringTable5.Lookup(-844729556)] != null)
				return result;

			// For a bound reference, the chain runs binding name, binding, item with the frame
			// name, container parent, reference child, frame key, page, and finally the frame with
			// that key inside the page. Only when every link resolves are the children rendered
			// under a child state. A missing link falls through to the kind checks below.
			if (node.GetKind().Equals(StringTable5.Lookup(-844727062)))
			{
				string pageName = string.Empty;
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844729603)))
					pageName = (node.Attributes[StringTable5.Lookup(-844729603)] as FactoryProduct164).RawValue;
				string frameName = string.Empty;
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844729556)))
					frameName = (node.Attributes[StringTable5.Lookup(-844729556)] as FactoryProduct102).RawValue;
				string bindingName = string.Empty;
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844705410)))
					bindingName = (node.Attributes[StringTable5.Lookup(-844705410)] as PendingBinding).RawValue;

				ActionBase3 binding = DocumentLoader2.FindNodeByAttribute(node.Document.RootNode, StringTable5.Lookup(-844705515), StringTable5.Lookup(-844705498), bindingName);
				if (binding != null)
				{
					ActionBase3 item = DocumentLoader2.FindNodeByAttribute(binding, StringTable5.Lookup(-844705486), StringTable5.Lookup(-844705336), frameName);
					if (item != null)
					{
						ActionBase3 container = DocumentLoader2.FindParentOfKind(item, StringTable5.Lookup(-844705298));
						if (container != null)
						{
							string frameKey = string.Empty;
							ActionBase3 reference;
							DocumentLoader2.FindDescendantOfKind(container, StringTable5.Lookup(-844705288), out reference);
							if (reference != null)
							{
								frameKey = (reference.Attributes[StringTable5.Lookup(-844705380)] as FactoryProduct211).RawValue;
								ActionBase3 page = DocumentLoader2.FindNodeByAttribute(node.Document.RootNode, StringTable5.Lookup(-844730022), StringTable5.Lookup(-844729999), pageName);
								if (page != null)
								{
									ActionBase3 frame = DocumentLoader2.FindNodeByAttribute(page, StringTable5.Lookup(-844730083), StringTable5.Lookup(-844729913), frameKey);
									if (frame != null)
									{
										RenderState frameState = new RenderState();
										frameState.Context = state.Context;
										frameState.Parent = state;
										Rectangle bounds = default(Rectangle);
										frame.Attributes.ContainsKey(StringTable5.Lookup(-844736721));
										// An empty rectangle is recorded under the next integer
										// key. Neither the ContainsKey call on the line above nor
										// the CheckRegions call below affects what is rendered.
										MergeCellPosition.Add(MergeCellPosition.Count, bounds);
										CheckRegions(MergeCellPosition);
										frameState.Output = null;
										result += RenderChildren(node, frameState, depth);
										return result;
									}
								}
							}
						}
					}
				}
			}

			// This kind is transparent: its children are rendered under a fresh child state with
			// no wrapper of its own.
			if (node.GetKind().Equals(StringTable5.Lookup(-844705360)))
			{
				RenderState childState = new RenderState();
				childState.Context = state.Context;
				childState.Parent = state;
				childState.Output = null;
				result += RenderChildren(node, childState, depth);
				return result;
			}

			// A node of this kind with a fill attribute is wrapped in the block opener with its
			// full GetStyle text. MarkBreak sets the break marker on the parent state, but only
			// when the node has visible plain text.
			if (node.GetKind().Equals(StringTable5.Lookup(-844724904)) && node.Attributes.ContainsKey(StringTable5.Lookup(-844717384)))
			{
				string style = GetStyle(node);
				RenderState childState = new RenderState();
				childState.Context = state.Context;
				childState.Parent = state;
				MarkBreak(state, node);
				childState.Output = null;
				result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844705183) + style + StringTable5.Lookup(-844754352);
				result += RenderChildren(node, childState, depth);
				result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844705154);
				return result;
			}

			// The wrapper is taken either by a node of the paragraph-like kind whose attribute has
			// the matched raw value, or by any node whose other attribute has that same raw value.
			// The style starts with a fixed prefix, followed by the node's full style and up to
			// four extra declarations. The node's own text is rendered before its children.
			if ((node.Attributes.ContainsKey(StringTable5.Lookup(-844709216)) && node.GetKind().Equals(StringTable5.Lookup(-844724904)) && (node.Attributes[StringTable5.Lookup(-844709216)] as ResolverOverride).RawValue.Equals(StringTable5.Lookup(-844747502)))
				|| (node.Attributes.ContainsKey(StringTable5.Lookup(-844738537)) && (node.Attributes[StringTable5.Lookup(-844738537)] as FactoryProduct203).RawValue.Equals(StringTable5.Lookup(-844747502))))
			{
				string style = StringTable5.Lookup(-844705279);
				style += GetStyle(node);
				RenderState childState = new RenderState();
				childState.Context = state.Context;
				childState.Parent = state;
				ActionBase3 ancestor = null;
				DocumentLoader2.FindAncestor(node, StringTable5.Lookup(-844729979), out ancestor);
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844736838)))
					style = style + StringTable5.Lookup(-844705256) + (node.Attributes[StringTable5.Lookup(-844736838)] as FactoryProduct150).Value;
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844726658)))
					style = style + StringTable5.Lookup(-844705237) + (node.Attributes[StringTable5.Lookup(-844726658)] as FactoryProduct221).Value;
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844726677)))
					style = style + StringTable5.Lookup(-844705219) + (node.Attributes[StringTable5.Lookup(-844726677)] as ResourceTitle).Value;
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844748791)))
					style = style + StringTable5.Lookup(-844705074) + (node.Attributes[StringTable5.Lookup(-844748791)] as TextOperator2).Value;
				childState.Output = null;
				result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844705183) + style + StringTable5.Lookup(-844754352);
				result += RenderText(node, false, childState, depth);
				result += RenderChildren(node, childState, depth);
				result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844705154);
				return result;
			}

			// The label comes from RenderLabel, and the mode comes from an attribute or else the
			// RenderState default. Mode decides where the label goes. In the default mode it
			// precedes the block. In the second-tested mode the opener goes before the block, and
			// the label plus a closer go after it. In the first-tested mode the label is wrapped
			// in opener and closer before the block, and a closer follows it. In the fourth mode
			// the label follows the block. The mode texts are the same lookups used as attribute
			// keys in the branch above.
			if (node.GetKind().Equals(StringTable5.Lookup(-844705070)))
			{
				string style = StringTable5.Lookup(-844705046);
				style += GetStyle(node);
				RenderState childState = new RenderState();
				childState.Context = state.Context;
				childState.Parent = state;
				// The label is rendered with the parent state, while the body uses childState.
				string label = RenderLabel(node, state, depth);
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844705142)))
					childState.Mode = (node.Attributes[StringTable5.Lookup(-844705142)] as FactoryProduct64).RawValue;
				string content = RenderChildren(node, childState, depth);
				if (childState.Mode == StringTable5.Lookup(-844736838))
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844705113) + label + StringTable5.Lookup(-844704929);
				if (childState.Mode == StringTable5.Lookup(-844726658))
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844705113);
				if (childState.Mode == StringTable5.Lookup(-844748791))
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + label;
				result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844704913);
				if (style.Length > 0)
					result = result + StringTable5.Lookup(-844706193) + style + StringTable5.Lookup(-844754352);
				else
					result += StringTable5.Lookup(-844753855);
				result += content;
				result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844705154);
				if (childState.Mode == StringTable5.Lookup(-844736838))
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844704908);
				if (childState.Mode == StringTable5.Lookup(-844726658))
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844704929) + label + StringTable5.Lookup(-844704908);
				if (childState.Mode == StringTable5.Lookup(-844726677))
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + label;
				return result;
			}

			// Nodes of this kind render nothing when reached as ordinary children. Their content
			// appears only through RenderLabel, at the place chosen by the mode.
			if (node.GetKind().Equals(StringTable5.Lookup(-844705013)))
				return result;

			// A node is a styled paragraph only when it has the paragraph kind and carries at
			// least one key from this list. Some keys are matched by substring, so side-specific
			// variants count.
			bool styledParagraph = (HasKeyContaining(node.Attributes, StringTable5.Lookup(-844704985))
					|| HasKeyContaining(node.Attributes, StringTable5.Lookup(-844736768))
					|| HasKeyContaining(node.Attributes, StringTable5.Lookup(-844737079))
					|| HasKeyContaining(node.Attributes, StringTable5.Lookup(-844736616))
					|| HasKeyContaining(node.Attributes, StringTable5.Lookup(-844722442))
					|| HasKeyContaining(node.Attributes, StringTable5.Lookup(-844722361))
					|| HasKeyContaining(node.Attributes, StringTable5.Lookup(-844706989))
					|| HasKeyContaining(node.Attributes, StringTable5.Lookup(-844706975))
					|| node.Attributes.ContainsKey(StringTable5.Lookup(-844748791))
					|| node.Attributes.ContainsKey(StringTable5.Lookup(-844736838))
					|| node.Attributes.ContainsKey(StringTable5.Lookup(-844726658))
					|| node.Attributes.ContainsKey(StringTable5.Lookup(-844726677))
					|| node.Attributes.ContainsKey(StringTable5.Lookup(-844705212))
					|| node.Attributes.ContainsKey(StringTable5.Lookup(-844729787))
					|| node.Attributes.ContainsKey(StringTable5.Lookup(-844704982))
					|| node.Attributes.ContainsKey(StringTable5.Lookup(-844736841))
					|| HasKeyContaining(node.Attributes, StringTable5.Lookup(-844704824))
					|| node.Attributes.ContainsKey(StringTable5.Lookup(-844704805))
					|| node.Attributes.ContainsKey(StringTable5.Lookup(-844704777))
					|| node.Attributes.ContainsKey(StringTable5.Lookup(-844704894)))
				&& node.GetKind().Equals(StringTable5.Lookup(-844750416));
			// An image counts as a block element only when its parent is not of the kind whose
			// text RenderText borders.
			bool blockElement = node.GetKind().Equals(StringTable5.Lookup(-844724878))
				|| node.GetKind().Equals(StringTable5.Lookup(-844724904))
				|| (node.GetKind().Equals(StringTable5.Lookup(-844725929)) && !node.GetParentNode().GetKind().Equals(StringTable5.Lookup(-844748546)));
			if (styledParagraph || blockElement)
			{
				RenderState blockState = new RenderState();
				if (state != null)
					blockState.Context = state.Context;
				blockState.Parent = state;
				// The image kind is tested twice and the table kind once, so only styled
				// paragraphs and the paragraph-like kind are wrapped here. Images and tables fall
				// through to their own branches below. The wrapper uses GetBlockStyle, so font and
				// spacing declarations are left to the text spans.
				if (!node.GetKind().Equals(StringTable5.Lookup(-844725929)) && !node.GetKind().Equals(StringTable5.Lookup(-844724878)) && !node.GetKind().Equals(StringTable5.Lookup(-844725929)))
				{
					string style = GetBlockStyle(state, node, depth);
					if (style.Length > 0)
						result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844705183) + style + StringTable5.Lookup(-844754352);
					else
						result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844704871);
					result += RenderText(node, false, blockState, depth);
					result += RenderChildren(node, blockState, depth);
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844705154);
					return result;
				}
			}

			// RenderImage produces no markup. After the call the node continues through the kind
			// checks below and finally reaches the children loop.
			if (node.GetKind().Equals(StringTable5.Lookup(-844725929)))
				RenderImage(node, state, false);

			if (node.GetKind().Equals(StringTable5.Lookup(-844724878)))
			{
				RenderState tableState = new RenderState();
				if (state != null)
					tableState.Context = state.Context;
				tableState.Parent = state;
				// The shared Blocks and Texts lists start empty for every table, including nested
				// tables.
				Blocks.Clear();
				Texts.Clear();
				object tableLock = new object();
				tableState.Lock = tableLock;
				string style = GetStyle(node);
				string content = RenderChildren(node, tableState, depth);
				// A table whose children render to nothing is dropped completely, style included.
				if (content.Length > 0)
				{
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844704851);
					if (style.Length > 0)
						result = result + StringTable5.Lookup(-844706193) + style + StringTable5.Lookup(-844754352);
					else
						result += StringTable5.Lookup(-844753855);
					result += content;
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844704848);
				}
				return result;
			}

			// The wrapper uses the node's own style, and its children reuse the caller's state
			// rather than a child state. An empty body drops the wrapper.
			if (node.GetKind().Equals(StringTable5.Lookup(-844724991)))
			{
				string style = GetStyle(node);
				string content = RenderChildren(node, state, depth);
				if (content.Length > 0)
				{
					if (style.Length > 0)
						result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844702655) + style + StringTable5.Lookup(-844754352);
					else
						result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844702625);
					result += content;
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844702620);
				}
				return result;
			}

			if (node.GetKind().Equals(StringTable5.Lookup(-844727666)))
			{
				// This clears Output on the caller's own state, not on a copy, so the change is
				// also visible to the node's siblings.
				state.Output = null;
				string style = GetStyle(node);
				// When the style does not already contain the key that ReadStyle reads into
				// TextAlign, a default alignment declaration is appended.
				if (style.IndexOf(StringTable5.Lookup(-844738339)) == -1)
					style += StringTable5.Lookup(-844702616);
				string content = RenderChildren(node, state, depth);
				if (content.Length > 0)
				{
					if (style.Length > 0)
						result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844702706) + style + StringTable5.Lookup(-844754352);
					else
						result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844702692);
					result += content;
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844702687);
				}
				return result;
			}

			// Same as the previous branch, but without the default alignment.
			if (node.GetKind().Equals(StringTable5.Lookup(-844724975)))
			{
				state.Output = null;
				string style = GetStyle(node);
				string content = RenderChildren(node, state, depth);
				if (content.Length > 0)
				{
					if (style.Length > 0)
						result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844702706) + style + StringTable5.Lookup(-844754352);
					else
						result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844702692);
					result += content;
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844702687);
				}
				return result;
			}

			// The list gets its own state whose Context stays null. A child of the pending kind
			// stores itself in listState.Pending. That child's children are then rendered after
			// the list's other content, inside the same wrapper.
			if (node.GetKind().Equals(StringTable5.Lookup(-844717856)))
			{
				RenderState listState = new RenderState();
				listState.Parent = state;
				string style = StringTable5.Lookup(-844705046);
				style += GetStyle(node);
				string content = RenderChildren(node, listState, depth);
				if (content.Length > 0)
				{
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844704851);
					if (style.Length > 0)
						result = result + StringTable5.Lookup(-844706193) + style + StringTable5.Lookup(-844754352);
					else
						result += StringTable5.Lookup(-844753855);
					result += content;
					if (listState.Pending != null)
						result += RenderChildren(listState.Pending, listState, depth);
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844704848);
				}
				return result;
			}

			// This only records the node on the state it was given. For a direct child of a list
			// that state is the list's listState, which renders it later.
			if (node.GetKind().Equals(StringTable5.Lookup(-844702667)))
			{
				state.Pending = node as KeywordToken53;
				return result;
			}

			// Both container kinds set Owner on the shared state so that their items will render.
			// The counter is reset, and the container's own style applied, only when at least one
			// direct child is an item. Otherwise a plain wrapper is used.
			if (node.GetKind().Equals(StringTable5.Lookup(-844714937)) || node.GetKind().Equals(StringTable5.Lookup(-844717951)))
			{
				string style = string.Empty;
				bool hasItems = false;
				foreach (object child in node.Children)
				{
					if ((child as ActionBase3).GetKind().Equals(StringTable5.Lookup(-844717399)))
					{
						hasItems = true;
						break;
					}
				}
				state.Owner = node;
				if (node.Children.Count > 0 && hasItems)
				{
					state.Counter = 0;
					style += GetStyle(node);
				}
				string content = RenderChildren(node, state, depth);
				if (content.Length > 0)
				{
					if (style.Length > 0)
						result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844702655) + style + StringTable5.Lookup(-844754352);
					else
						result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844702625);
					result += content;
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844702620);
				}
				return result;
			}

			// An item renders nothing unless a container has set Owner on the state. Example with
			// the counter at 2: a restart-before item resets it to 0 and then increments it to 1.
			// A restart-after item increments and then resets to 0, so the next item becomes 1.
			if (node.GetKind().Equals(StringTable5.Lookup(-844717399)))
			{
				bool restartBefore = false;
				bool restartAfter = false;
				string style = string.Empty;
				style += GetStyle(node);
				if (state.Owner == null)
					return result;
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844702526)) && (node.Attributes[StringTable5.Lookup(-844702526)] as FactoryProduct254).RawValue.Equals(StringTable5.Lookup(-844711448)) && state.Counter > 0)
				{
					state.Counter = 0;
					restartBefore = true;
				}
				state.Output = null;
				state.Counter++;
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844702511)) && (node.Attributes[StringTable5.Lookup(-844702511)] as PathMatchedItem).RawValue.Equals(StringTable5.Lookup(-844711448)))
				{
					state.Counter = 0;
					restartAfter = true;
				}
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844736841)))
					style = style + StringTable5.Lookup(-844705855) + (node.Attributes[StringTable5.Lookup(-844736841)] as PercentageNode).RawValue;
				// Three alignment raw values map to three fixed declarations. Any other value adds
				// nothing.
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844729787)))
				{
					if ((node.Attributes[StringTable5.Lookup(-844729787)] as FactoryProduct91).RawValue.Equals(StringTable5.Lookup(-844722508)))
						style += StringTable5.Lookup(-844702616);
					if ((node.Attributes[StringTable5.Lookup(-844729787)] as FactoryProduct91).RawValue.Equals(StringTable5.Lookup(-844727839)))
						style += StringTable5.Lookup(-844702494);
					if ((node.Attributes[StringTable5.Lookup(-844729787)] as FactoryProduct91).RawValue.Equals(StringTable5.Lookup(-844729775)))
						style += StringTable5.Lookup(-844702587);
				}
				ActionBase3 list = null;
				DocumentLoader2.FindAncestor(node, StringTable5.Lookup(-844714937), out list);
				string content = RenderChildren(node, state, depth);
				// A restart closes and reopens the container wrapper one level out. At depth 1
				// this uses no indentation, because Indent(0) is empty.
				if (restartBefore)
				{
					result = result + StringTable5.Lookup(-844753847) + Indent(depth - 1) + StringTable5.Lookup(-844702620);
					result = result + StringTable5.Lookup(-844753847) + Indent(depth - 1) + StringTable5.Lookup(-844702625);
				}
				if (style.Length > 0)
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844702706) + style + StringTable5.Lookup(-844754352);
				else
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844702692);
				result += content;
				result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844702687);
				if (restartAfter)
				{
					result = result + StringTable5.Lookup(-844753847) + Indent(depth - 1) + StringTable5.Lookup(-844702620);
					result = result + StringTable5.Lookup(-844753847) + Indent(depth - 1) + StringTable5.Lookup(-844702625);
				}
				return result;
			}

			// A text run renders its own text unless its parent is of the excluded kind. Either
			// way it falls through, so its children follow.
			if (node.GetKind().Equals(StringTable5.Lookup(-844702568)) && !node.Parent.GetKind().Equals(StringTable5.Lookup(-844702541)))
				result += RenderText(node, false, state, depth);

			// Only the children of a paragraph are rendered here; its own Text is not, and an
			// empty body drops the wrapper.
			if (node.GetKind().Equals(StringTable5.Lookup(-844750416)))
			{
				string style = GetStyle(node);
				string content = RenderChildren(node, state, depth);
				if (content.Length > 0)
				{
					if (style.Length > 0)
						result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844705183) + style + StringTable5.Lookup(-844754352);
					else
						result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844704871);
					result += content;
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844705154);
				}
				return result;
			}

			// These four kinds emit their own text and then fall through, so their children follow
			// it.
			if (node.GetKind().Equals(StringTable5.Lookup(-844728507)))
				result += RenderText(node, false, state, depth);
			if (node.GetKind().Equals(StringTable5.Lookup(-844702394)))
				result += RenderText(node, false, state, depth);
			if (node.GetKind().Equals(StringTable5.Lookup(-844748546)))
				result += RenderText(node, false, state, depth);
			if (node.GetKind().Equals(StringTable5.Lookup(-844702392)))
				result += RenderText(node, false, state, depth);

			if (node.GetKind().Equals(StringTable5.Lookup(-844724904)))
			{
				string text = RenderText(node, false, state, depth);
				if (text.Length > 0)
				{
					string style = GetStyle(node);
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844705183) + style + StringTable5.Lookup(-844754352);
					result += text;
					result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844705154);
				}
			}

			if (node.GetKind().Equals(StringTable5.Lookup(-844727196)))
				result += RenderText(node, false, state, depth);

			// The node's Text is overwritten with a fixed string before rendering. The change
			// stays on the node.
			if (node.GetKind().Equals(StringTable5.Lookup(-844725433)))
			{
				node.Text = StringTable5.Lookup(-844702376);
				result += RenderText(node, false, state, depth);
			}

			// The text becomes a prefix, the count's raw value, then a suffix; a count of "3" puts
			// "3" between the two fixed pieces. Like the branch above, this overwrites the node's
			// Text.
			if (node.GetKind().Equals(StringTable5.Lookup(-844725402)) && node.Attributes.ContainsKey(StringTable5.Lookup(-844725381)))
			{
				string count = (node.Attributes[StringTable5.Lookup(-844725381)] as FactoryProduct208).RawValue;
				node.Text = StringTable5.Lookup(-844702353) + count + StringTable5.Lookup(-844758521);
				result += RenderText(node, false, state, depth);
			}

			// Every node that no branch above returned for ends here. Its children are appended
			// after any text it produced.
			result += RenderChildren(node, state, depth);
			return result;
		}
		catch (Exception ex)
		{
			ErrorLogger2.Log(ex);
			return result;
		}
	}

	/// <summary>
	/// Renders each child in order and wraps outputs that do not start with a tag. It also sets
	/// break markers from neighbouring kinds. Any exception is logged and the children rendered so
	/// far are returned.
	/// </summary>
	private string RenderChildren(ActionBase3 node, RenderState state, int depth)
	{
		string result = string.Empty;
		try
		{
			DocumentLoader2.GetCleanText(node);
			if (node.Children.Count > 0)
			{
				int index = 0;
				string keepEmptyNames = StringTable5.Lookup(-844702338);
				string breakAfterNames = StringTable5.Lookup(-844702455);
				string breakBeforeNames = StringTable5.Lookup(-844702414);
				foreach (ActionBase3 child in node.Children)
				{
					ActionBase3 next = null;
					ActionBase3 previous = null;
					// A whitespace-only text run is skipped unless the parent's kind is on the
					// keep list. The kind is wrapped in delimiters before the search, so a kind
					// that is only the beginning of a listed kind does not match it. The index is
					// advanced on the skip path too, so it stays equal to the child's position.
					if (!StringUtil.ContainsText(keepEmptyNames, StringTable5.Lookup(-844753871) + node.GetKind() + StringTable5.Lookup(-844753871))
						&& (node.Children[index] as ActionBase3).GetKind().Equals(StringTable5.Lookup(-844702568))
						&& string.IsNullOrEmpty(child.Text.Trim()))
					{
						index++;
						continue;
					}

					string content = RenderNode(child, state, depth);
					if (content.Length > 0)
					{
						// Output that, after leading whitespace is trimmed, does not begin with
						// the tag-opening text, such as an unstyled text run, is wrapped in the
						// plain paragraph opener and closer.
						string trimmed = content.TrimStart();
						if (!trimmed.StartsWith(StringTable5.Lookup(-844756039)))
							result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844704871);
						result = result + StringTable5.Lookup(-844753847) + Indent(depth) + content;
						if (!trimmed.StartsWith(StringTable5.Lookup(-844756039)))
							result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844705154);
					}

					// The lookahead runs only when a next sibling exists. With three children,
					// indexes 0 and 1 look ahead and index 2 does not.
					if (index <= node.Children.Count - 2)
					{
						next = node.Children[index + 1] as ActionBase3;
						if (index >= 1)
							previous = node.Children[index - 1] as ActionBase3;
						// A paragraph followed by a text run with non-empty stripped text marks a
						// break on the state.
						if (next.GetKind().Equals(StringTable5.Lookup(-844702568)) && child.GetKind().Equals(StringTable5.Lookup(-844750416)))
						{
							if (!string.IsNullOrEmpty(DocumentLoader2.StripMarkup(next.Text)))
								MarkBreak(state);
						}
						else if (!child.GetKind().Equals(StringTable5.Lookup(-844750416)) || index >= node.Children.Count)
						{
							// A child whose kind is on the before-list, preceded by a sibling
							// whose kind is on the after-list and whose text is not blank, also
							// marks a break.
							if (StringUtil.ContainsText(breakBeforeNames, StringTable5.Lookup(-844753871) + child.GetKind() + StringTable5.Lookup(-844753871))
								&& previous != null
								&& StringUtil.ContainsText(breakAfterNames, StringTable5.Lookup(-844753871) + previous.GetKind() + StringTable5.Lookup(-844753871))
								&& !string.IsNullOrEmpty(previous.Text.Trim()))
								MarkBreak(state);
						}
					}
					index++;
				}
			}
			return result;
		}
		catch (Exception ex)
		{
			ErrorLogger2.Log(ex);
			return result;
		}
	}

	/// <summary>
	/// Marks a break only when the node's plain text still has characters left after four
	/// whitespace-like texts are removed. A node made only of those texts marks nothing.
	/// </summary>
	private static void MarkBreak(RenderState state, ActionBase3 node)
	{
		try
		{
			string text = DocumentLoader2.GetPlainText(node);
			text = text.Replace(StringTable5.Lookup(-844756260), string.Empty);
			text = text.Replace(StringTable5.Lookup(-844753817), string.Empty);
			text = text.Replace(StringTable5.Lookup(-844753847), string.Empty);
			text = text.Replace(StringTable5.Lookup(-844753803), string.Empty);
			if (string.IsNullOrEmpty(text))
				return;
			MarkBreak(state);
		}
		catch (Exception ex)
		{
			ErrorLogger2.Log(ex);
		}
	}

	/// <summary>
	/// Sets the marker once. Later calls leave the existing object in place, so repeated breaks on
	/// one state are idempotent.
	/// </summary>
	private static void MarkBreak(RenderState state)
	{
		try
		{
			if (state.BreakMarker == null)
				state.BreakMarker = new object();
		}
		catch (Exception ex)
		{
			ErrorLogger2.Log(ex);
		}
	}

	/// <summary>
	/// Decodes numeric character references in two passes: first the decimal prefix, then the hex
	/// prefix, whose values are rewritten into the decimal form. Each loop is capped at 8001 passes
	/// by the guard; a reference that is written back unchanged or is too long moves the search
	/// position past its terminator. On an exception the text is returned as far as it had been rewritten.
	/// </summary>
	private static string DecodeNumericEntities(string text)
	{
		int start = 0;
		int end = 0;
		int guard = 0;
		string code = string.Empty;
		string entity = string.Empty;
		try
		{
			while (text.IndexOf(StringTable5.Lookup(-844702248), start) > -1)
			{
				// The guard bounds the pass even when a replacement leaves the search position
				// where it was.
				if (guard++ > 8000)
					break;
				start = text.IndexOf(StringTable5.Lookup(-844702248), start);
				if (start == -1)
					break;
				end = text.IndexOf(StringTable5.Lookup(-844749501), start);
				// When no terminator follows, IndexOf returns -1, the difference is negative, and
				// the pass stops.
				if (end - start < 1)
					break;
				if (end - start <= 8)
				{
					// The code is the text between the two-character prefix and the terminator.
					// With the prefix at 10 and the terminator at 16, the substring starts at 12
					// and is 6 + 2 - 4 = 4 characters long, covering positions 12 to 15.
					code = text.Substring(start + 2, end - start + 2 - 4);
					if (CharEntityMap.IsEntity(code))
					{
						// A mapped code replaces the whole reference, terminator included. The
						// search then resumes from the same position.
						text = text.Remove(start, end - start + 1);
						text = text.Insert(start, CharEntityMap.ToEntity(code));
					}
					else
					{
						text = text.Remove(start, end - start + 1);
						text = text.Insert(start, StringTable5.Lookup(-844702248) + code + StringTable5.Lookup(-844749501));
						start = end;
					}
				}
				else
					start = end;
			}

			start = 0;
			end = 0;
			code = string.Empty;
			entity = string.Empty;
			guard = 0;
			while (text.IndexOf(StringTable5.Lookup(-844702225), start) > -1)
			{
				if (guard++ > 8000)
					break;
				start = text.IndexOf(StringTable5.Lookup(-844702225), start);
				if (start == -1)
					break;
				end = text.IndexOf(StringTable5.Lookup(-844749501), start);
				if (end - start < 1)
					break;
				if (end - start <= 8)
				{
					// The hex prefix is one character longer, so the code starts three characters
					// in. With the prefix at 0 and the terminator at 7, it covers positions 3 to
					// 6.
					code = text.Substring(start + 3, end - start + 3 - 6);
					if (CharEntityMap.IsEntity(code))
					{
						text = text.Remove(start, end - start + 1);
						text = text.Insert(start, CharEntityMap.ToEntity(code));
					}
					else
					{
						// Unmapped hex codes are parsed and written back in decimal reference
						// form. A code that is not valid hex throws, and the catch returns the
						// text as rewritten so far.
						int value = int.Parse(code, NumberStyles.HexNumber);
						text = text.Remove(start, end - start + 1);
						text = text.Insert(start, StringTable5.Lookup(-844702248) + value.ToString() + StringTable5.Lookup(-844749501));
					}
				}
				else
					start = end;
			}
			return text;
		}
		catch (Exception ex)
		{
			ErrorLogger2.Log(ex);
			return text;
		}
	}

	/// <summary>
	/// Replaces named references of at most 12 characters, from the start text through the
	/// terminator inclusive, that CharEntityMap recognises. Unrecognised or longer ones move the
	/// search position to their terminator. The loop is capped at 8001 passes, and on an exception
	/// the text is returned as rewritten so far.
	/// </summary>
	private static string DecodeNamedEntities(string text)
	{
		int start = 0;
		try
		{
			int end = 0;
			int guard = 0;
			string name = string.Empty;
			while (text.IndexOf(StringTable5.Lookup(-844755696), start) > -1)
			{
				if (guard++ > 8000)
					break;
				start = text.IndexOf(StringTable5.Lookup(-844755696), start);
				end = text.IndexOf(StringTable5.Lookup(-844749501), start);
				if (end - start < 1)
					break;
				if (end - start <= 12)
				{
					// The candidate name includes both the start text and the terminator, unlike
					// the numeric pass, which strips them.
					name = text.Substring(start, end - start + 1);
					if (CharEntityMap.IsEntity(name))
					{
						text = text.Remove(start, end - start + 1);
						text = text.Insert(start, CharEntityMap.ToEntity(name));
					}
					else
						start = end;
				}
				else
					start = end;
			}
			return text;
		}
		catch (Exception ex)
		{
			ErrorLogger2.Log(ex);
			return text;
		}
	}

	/// <summary>
	/// Produces one styled text span for the node, or an empty string when nothing visible remains.
	/// It applies the case transform, default font declarations, whitespace handling, character
	/// references and leader filling, and it records paragraph flags on _lastStyleOfParagraph.
	/// </summary>
	private string RenderText(ActionBase3 node, bool isBreak, RenderState state, int depth)
	{
		string result = string.Empty;
		try
		{
			// A paragraph that is the second child, after a first sibling whose stripped text is
			// empty, renders nothing unless it carries the exempting attribute.
			if (node.GetKind().Equals(StringTable5.Lookup(-844750416))
				&& node.Parent.Children.Count >= 2
				&& node.Parent.Children.IndexOf(node) == 1
				&& string.IsNullOrEmpty(DocumentLoader2.StripMarkup((node.Parent.Children[0] as ActionBase3).Text))
				&& !node.Attributes.ContainsKey(StringTable5.Lookup(-844737054)))
				return string.Empty;

			// Inside an ancestor of this kind the break path is never taken, so text there is
			// always emitted.
			if (DocumentLoader2.FindParentOfKind(node, StringTable5.Lookup(-844727666)) != null)
				isBreak = false;

			string style = string.Empty;
			string text = node.Text;
			// This kind takes its text from its own attribute of the same name rather than from
			// Text, and the node must be a DefaultElement for the cast.
			if (node.GetKind().Equals(StringTable5.Lookup(-844702392)))
				text = ((node as DefaultElement).Attributes[StringTable5.Lookup(-844702392)] as NamedEntry2).RawValue;
			XMLReporterString = XMLReporterString + text;

			if (node.Attributes.ContainsKey(StringTable5.Lookup(-844725540)))
			{
				// ToTitleCase, ToUpper and ToLower run under the culture that Export installed.
				if ((node.Attributes[StringTable5.Lookup(-844725540)] as FactoryProduct271).RawValue == StringTable5.Lookup(-844702219))
					text = DocumentLoader2.ToTitleCase(text);
				if ((node.Attributes[StringTable5.Lookup(-844725540)] as FactoryProduct271).RawValue == StringTable5.Lookup(-844725513))
					text = text.ToUpper();
				if ((node.Attributes[StringTable5.Lookup(-844725540)] as FactoryProduct271).RawValue == StringTable5.Lookup(-844702332))
					text = text.ToLower();
			}

			style += GetFontStyle(node);
			// Defaults are added only when the style text does not already contain the
			// corresponding key, first size, then family, then color. A node with no font
			// attributes still gets all three.
			if (style.IndexOf(StringTable5.Lookup(-844736787)) == -1)
				style = style + StringTable5.Lookup(-844707760) + DocumentLoader2.DefaultFontSize;
			if (style.IndexOf(StringTable5.Lookup(-844702316)) == -1)
				style = style + StringTable5.Lookup(-844702300) + DocumentLoader2.DefaultFontFamily;
			if (style.IndexOf(StringTable5.Lookup(-844749415)) == -1)
				style += StringTable5.Lookup(-844702286);
			// When the parent is of the bordered-text kind and has border-family keys, the
			// parent's border declarations are added to this span.
			if (node.Parent.GetKind().Equals(StringTable5.Lookup(-844748546)) && HasKeyContaining(node.Parent.Attributes, StringTable5.Lookup(-844704985)))
				style += GetBorderStyle(node.Parent);

			// The whitespace mode is honoured only when the text actually contains one of the two
			// line texts. One mode removes them. One turns them and a third text into a single
			// replacement. One blanks the third text and turns CR and LF into spaces. One turns
			// them into an entity form and sets HasEntities. Without the attribute, the two line
			// texts are removed.
			if (node.Attributes.ContainsKey(StringTable5.Lookup(-844702129))
				&& (StringUtil.ContainsText(text, StringTable5.Lookup(-844753817)) || StringUtil.ContainsText(text, StringTable5.Lookup(-844753847))))
			{
				FactoryProduct153 spacing = node.Attributes[StringTable5.Lookup(-844702129)] as FactoryProduct153;
				if (spacing.RawValue.Equals(StringTable5.Lookup(-844702106)))
				{
					text = text.Replace(StringTable5.Lookup(-844753817), string.Empty);
					text = text.Replace(StringTable5.Lookup(-844753847), string.Empty);
				}
				if (spacing.RawValue.Equals(StringTable5.Lookup(-844736011)))
				{
					text = text.Replace(StringTable5.Lookup(-844702103), StringTable5.Lookup(-844702096));
					text = text.Replace(StringTable5.Lookup(-844753817), StringTable5.Lookup(-844702096));
					text = text.Replace(StringTable5.Lookup(-844753847), StringTable5.Lookup(-844702096));
				}
				if (spacing.RawValue.Equals(StringTable5.Lookup(-844702203)))
				{
					text = text.Replace(StringTable5.Lookup(-844702103), StringTable5.Lookup(-844756260));
					text = text.Replace('\r', ' ');
					text = text.Replace('\n', ' ');
				}
				if (spacing.RawValue.Equals(StringTable5.Lookup(-844702192)))
				{
					_lastStyleOfParagraph.HasEntities = true;
					text = text.Replace(StringTable5.Lookup(-844702103), StringTable5.Lookup(-844702160));
					text = text.Replace(StringTable5.Lookup(-844753817), StringTable5.Lookup(-844702160));
					text = text.Replace(StringTable5.Lookup(-844753847), StringTable5.Lookup(-844702160));
					text = text.Replace(StringTable5.Lookup(-844753803), string.Empty);
				}
			}
			else
			{
				text = text.Replace(StringTable5.Lookup(-844753817), string.Empty);
				text = text.Replace(StringTable5.Lookup(-844753847), string.Empty);
			}

			// The collapsing pattern is applied unless an attribute keeps the text as it is. If
			// the first attribute has its matched value the text is collapsed, and a value of the
			// second other than the keep value collapses again. When neither exists, a third
			// attribute is checked. With none of the three the text is always collapsed.
			if (node.Attributes.ContainsKey(StringTable5.Lookup(-844714603)) || node.Attributes.ContainsKey(StringTable5.Lookup(-844702014)))
			{
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844714603)) && (node.Attributes[StringTable5.Lookup(-844714603)] as FactoryProduct280).RawValue.Equals(StringTable5.Lookup(-844711448)))
					text = Regex.Replace(text, StringTable5.Lookup(-844701978), StringTable5.Lookup(-844756260));
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844702014)))
				{
					if ((node.Attributes[StringTable5.Lookup(-844702014)] as RuleResolver).RawValue.Equals(StringTable5.Lookup(-844702106)))
					{
						text = Regex.Replace(text, StringTable5.Lookup(-844701978), StringTable5.Lookup(-844756260));
					}
					else if (!(node.Attributes[StringTable5.Lookup(-844702014)] as RuleResolver).RawValue.Equals(StringTable5.Lookup(-844736011)))
					{
						text = Regex.Replace(text, StringTable5.Lookup(-844701978), StringTable5.Lookup(-844756260));
						text = text.Replace(StringTable5.Lookup(-844753803), string.Empty);
					}
				}
			}
			else if (node.Attributes.ContainsKey(StringTable5.Lookup(-844738421)))
			{
				if (!(node.Attributes[StringTable5.Lookup(-844738421)] as FactoryProduct279).RawValue.Equals(StringTable5.Lookup(-844701972)))
					text = Regex.Replace(text, StringTable5.Lookup(-844701978), StringTable5.Lookup(-844756260));
			}
			else
			{
				text = Regex.Replace(text, StringTable5.Lookup(-844701978), StringTable5.Lookup(-844756260));
			}

			// Text reduced to exactly the single replacement text is treated as empty.
			if (text.Equals(StringTable5.Lookup(-844756260)))
				return string.Empty;

			string source = text;
			text = string.Empty;
			for (int k = 0; k < source.Length; k++)
			{
				// Characters whose code is above 256 become decimal references; the euro sign,
				// code 8364, becomes the prefix, "8364" and the terminator. Code 256 itself stays
				// literal because the test is strictly greater.
				if (source[k] > 256)
					text = text + StringTable5.Lookup(-844702248) + (int)source[k] + StringTable5.Lookup(-844749501);
				else
					text = text + source[k];
			}
			if (text.IndexOf(StringTable5.Lookup(-844702248)) > -1)
			{
				// HasEntities is set whenever the reference prefix appears, including prefixes
				// already present in the source text.
				text = DecodeNumericEntities(text);
				_lastStyleOfParagraph.HasEntities = true;
			}
			if (text.IndexOf(StringTable5.Lookup(-844755696)) > -1)
				text = DecodeNamedEntities(text);

			if (node.GetKind().Equals(StringTable5.Lookup(-844727196)))
			{
				// For this leader kind with the ruled value, a bottom-only border is built and
				// stored as the paragraph border. A dash attribute equal to the excluded value
				// clears that border's style.
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844727177)) && (node.Attributes[StringTable5.Lookup(-844727177)] as FactoryProduct148).RawValue.Equals(StringTable5.Lookup(-844727294)))
				{
					BorderSet rule = new BorderSet();
					rule.Bottom = new BorderSide2();
					if (node.Attributes.ContainsKey(StringTable5.Lookup(-844727273)))
						rule.Bottom.Style = (node.Attributes[StringTable5.Lookup(-844727273)] as ParseIntTask).Value;
					if (node.Attributes.ContainsKey(StringTable5.Lookup(-844749415)))
						rule.Bottom.Color = (node.Attributes[StringTable5.Lookup(-844749415)] as FactoryProduct76).Value;
					if (node.Attributes.Contains(StringTable5.Lookup(-844727082)))
					{
						rule.Bottom.OuterScale = (node.Attributes[StringTable5.Lookup(-844727082)] as DashStyleSetting).OuterScale;
						rule.Bottom.InnerScale = (node.Attributes[StringTable5.Lookup(-844727082)] as DashStyleSetting).InnerScale;
						if ((node.Attributes[StringTable5.Lookup(-844727082)] as DashStyleSetting).Value.Equals(StringTable5.Lookup(-844747028)))
							rule.Bottom.Style = string.Empty;
					}
					_lastStyleOfParagraph.Border = rule;
				}

				// The leader starts as the single replacement text. Two raw values pick fixed
				// leaders, and a third uses the node's plain text, collapsed, with the replacement
				// as fallback when that text is empty.
				string leader = StringTable5.Lookup(-844756260);
				if (node.Attributes.ContainsKey(StringTable5.Lookup(-844727177)))
				{
					if ((node.Attributes[StringTable5.Lookup(-844727177)] as FactoryProduct148).RawValue.Equals(StringTable5.Lookup(-844701966)))
						leader = StringTable5.Lookup(-844702073);
					if ((node.Attributes[StringTable5.Lookup(-844727177)] as FactoryProduct148).RawValue.Equals(StringTable5.Lookup(-844727106)))
						leader = StringTable5.Lookup(-844715257);
					if ((node.Attributes[StringTable5.Lookup(-844727177)] as FactoryProduct148).RawValue.Equals(StringTable5.Lookup(-844725304)))
					{
						leader = DocumentLoader2.GetPlainText(node);
						if (StringUtil.ContainsText(leader, StringTable5.Lookup(-844753847)) || StringUtil.ContainsText(leader, StringTable5.Lookup(-844753817)) || StringUtil.ContainsText(leader, StringTable5.Lookup(-844753803)))
							leader = Regex.Replace(leader, StringTable5.Lookup(-844701978), StringTable5.Lookup(-844756260));
						if (string.IsNullOrEmpty(leader))
							leader = StringTable5.Lookup(-844756260);
					}
				}

				if (HasKeyContaining(node.Attributes, StringTable5.Lookup(-844727242)))
				{
					float filled = 0f;
					string fill = string.Empty;
					int width = 0;
					// When both width attributes exist, the second overrides the first. A
					// non-numeric raw value makes Convert.ToInt32 throw, and the catch returns an
					// empty result.
					if (node.Attributes.ContainsKey(StringTable5.Lookup(-844727242)))
						width = Convert.ToInt32((node.Attributes[StringTable5.Lookup(-844727242)] as PercentageValueHandler).RawValue);
					if (node.Attributes.ContainsKey(StringTable5.Lookup(-844702066)))
						width = Convert.ToInt32((node.Attributes[StringTable5.Lookup(-844702066)] as ValueAssignment).RawValue);
					// One copy of the leader is added per 10 width units, rounded up. Width 25
					// gives filled values 0, 10 and 20, so three copies, while width 0 gives none
					// and the span is then dropped as empty.
					int step = 10;
					while (filled < width)
					{
						fill += leader;
						filled += step;
					}
					text = fill;
				}
				else
				{
					if (!leader.EndsWith(StringTable5.Lookup(-844756260)))
						leader += StringTable5.Lookup(-844756260);
					// Without a width attribute the leader span's text becomes empty, so the check
					// below returns nothing for it.
					text = string.Empty;
				}
			}

			if (node.Attributes.ContainsKey(StringTable5.Lookup(-844738389)))
				style = style + StringTable5.Lookup(-844702046) + (node.Attributes[StringTable5.Lookup(-844738389)] as FactoryProduct284).Value;
			if (node.Attributes.ContainsKey(StringTable5.Lookup(-844738376)))
				style = style + StringTable5.Lookup(-844702019) + (node.Attributes[StringTable5.Lookup(-844738376)] as FieldValueNode).Value;
			if (node.Attributes.ContainsKey(StringTable5.Lookup(-844736689)))
				style = style + StringTable5.Lookup(-844701866) + (node.Attributes[StringTable5.Lookup(-844736689)] as FactoryProduct154).Value;
			if (node.Attributes.ContainsKey(StringTable5.Lookup(-844727958)))
				style = style + StringTable5.Lookup(-844701854) + (node.Attributes[StringTable5.Lookup(-844727958)] as FactoryProduct269).Value;

			// Whitespace-only text yields no span, so no empty wrapper is emitted.
			if (text.Trim().Length == 0)
				return string.Empty;

			// The alternative tag is used when the style contains the key that ReadStyle reads
			// into VerticalAlign.
			string tag = StringTable5.Lookup(-844701826);
			if (style.IndexOf(StringTable5.Lookup(-844738536)) > -1)
				tag = StringTable5.Lookup(-844726782);

			// Every caller in this class passes false, and the ancestor check above also forces
			// false, so this branch only clears Output on the state.
			if (isBreak)
			{
				state.Output = null;
			}
			else if (style.Length > 0)
			{
				result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844756039) + tag + StringTable5.Lookup(-844706193) + style + StringTable5.Lookup(-844745277);
				result += StringTable5.Lookup(-844753855);
				result += text;
				result = result + StringTable5.Lookup(-844753847) + Indent(depth) + StringTable5.Lookup(-844701949) + tag + StringTable5.Lookup(-844753855);
			}
			else
			{
				// Unstyled text is returned bare. RenderChildren then wraps it in a paragraph
				// pair, because it does not start with a tag.
				result += text;
			}
			return result;
		}
		catch (Exception ex)
		{
			ErrorLogger2.Log(ex);
			return result;
		}
	}

	/// <summary>
	/// Produces no markup. It returns early without the source attribute or without a Context on
	/// the state. With border or background keys it works on a child state, and for sources not
	/// starting with the checked prefix it encodes the node's image as PNG into memory. Exceptions,
	/// including a failed cast to ImageEditor, are logged.
	/// </summary>
	private static void RenderImage(ActionBase3 node, RenderState state, bool isBreak)
	{
		try
		{
			if (!node.Attributes.Contains(StringTable5.Lookup(-844728649)))
				return;
			if (state.Context == null)
				return;
			if (HasKeyContaining(node.Attributes, StringTable5.Lookup(-844704985)) || HasKeyContaining(node.Attributes, StringTable5.Lookup(-844737079)))
			{
				RenderState imageState = new RenderState();
				imageState.Context = state.Context;
				imageState.Parent = state;
				Margins2 margins = new Margins2();
				margins.Left = 2f;
				margins.Top = 2f;
				margins.Bottom = 2f;
				margins.Right = 2f;
				imageState.Host = node as ContainerNode2;
				state = imageState;
			}

			string source = string.Empty;
			if ((node.Attributes[StringTable5.Lookup(-844728649)] as ImageLoader).RawValue != null)
				source = (node.Attributes[StringTable5.Lookup(-844728649)] as ImageLoader).RawValue;
			if (!source.StartsWith(StringTable5.Lookup(-844701942)))
			{
				MemoryStream stream = new MemoryStream();
				((ImageEditor)node).Image.Save(stream, ImageFormat.Png);
			}
			if (isBreak)
				state.Output = null;
		}
		catch (Exception ex)
		{
			ErrorLogger2.Log(ex);
		}
	}

	/// <summary>
	/// Returns depth copies of the indent unit; depth 3 gives three copies. Zero or a negative
	/// depth gives an empty string.
	/// </summary>
	private static string Indent(int depth)
	{
		string indent = string.Empty;
		for (int i = 0; i < depth; i++)
			indent += StringTable5.Lookup(-844736347);
		return indent;
	}

	/// <summary>
	/// Each child of the label kind overwrites the result, so with two label children only the last
	/// one's rendering is kept. With none the label is empty.
	/// </summary>
	private string RenderLabel(ActionBase3 node, RenderState state, int depth)
	{
		string result = string.Empty;
		foreach (ActionBase3 child in node.Children)
		{
			if (child.GetKind() == StringTable5.Lookup(-844705013))
				result = RenderChildren(child, state, depth);
		}
		return result;
	}
	#endregion

	/// <summary>
	/// Per-level rendering state. Child states are created with Parent pointing at the caller's
	/// state and usually copy Context from it. The list fields Owner, Counter and Pending are
	/// shared between a container and its items because those branches pass the same state object
	/// down.
	/// </summary>
	private sealed class RenderState
	{
		public string Name;
		/// <summary>
		/// GetPageStyle sets this to the layout name it found, before any redirection to a page.
		/// </summary>
		public string Link;
		public ActionBase3 LinkTarget;
		public object Lock;
		/// <summary>
		/// Set by a list container. Items render nothing while it is null.
		/// </summary>
		public object Owner;
		public object Cache;
		public object Output;
		/// <summary>
		/// Created once by MarkBreak and left in place by later calls.
		/// </summary>
		public object BreakMarker;
		/// <summary>
		/// Copied from the parent into each child state. RenderImage does nothing while it is null.
		/// </summary>
		public object Context;
		/// <summary>
		/// List item counter. It is reset by containers that have items and by items with a restart
		/// attribute.
		/// </summary>
		public int Counter;
		public ContainerNode2 Host;
		/// <summary>
		/// Set by a child of the pending kind; the list that owns this state renders its children
		/// after the list content.
		/// </summary>
		public KeywordToken53 Pending;
		public bool Handled;
		public RenderState Parent;
		public string Source = string.Empty;
		/// <summary>
		/// Defaults to the same looked-up text that RenderNode's label branch treats as its
		/// label-before mode.
		/// </summary>
		public string Mode = StringTable5.Lookup(-844748791);

		public RenderState()
		{
		}
	}
}
