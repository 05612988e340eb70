/*
 * Implements a scriptable DOM element whose string properties read and write stored attributes
 * through AttributeAccessor, and whose innerText setter rebuilds its children as text nodes
 * separated by line-break elements. Size queries resolve the element's computed style through its
 * style context. For width, a positive pixel value for the relevant property is used as is;
 * otherwise width is estimated from text length and font size for one tag, or summed recursively
 * over box properties and text for every other tag. Height is estimated only for that one tag.
 * Property names, keywords and event names all come from StringTable5 lookups, so results depend
 * on that table. The rest is tree-search helpers and add/remove pairs that attach handlers to
 * named events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

[ComVisible(true)]
[Scriptable]
[DomName("HTMLElement")]
[Priority(PriorityLevel.High)]
internal partial class HtmlElement : Element6, IStyledElement, IEventSource
{
	internal HtmlElement(ElementContext2 context, DocumentContext document) : base(context, document)
	{
		// Registers the new element with AttributeAccessor under SortedNameSet.Primary as soon as
		// the base constructor returns; the attribute and style members below reach this element
		// through AttributeAccessor.
		AttributeAccessor.Register(this, SortedNameSet.Primary);
	}

	[DomName("id")]
	public string Id
	{
		get
		{
			// When no attribute is stored, the getter returns string.Empty, so it never returns
			// null. Title, Lang, Dir and ClassName below take the same get/set path, each with its
			// own key.
			return this.GetStyleValue(AttributeNames.Html.Id, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.Html.Id, value);
		}
	}

	[DomName("title")]
	[Reflected]
	public string Title
	{
		get
		{
			return this.GetStyleValue(AttributeNames.Html.Title, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.Html.Title, value);
		}
	}

	[DomName("lang")]
	[Reflected]
	public string Lang
	{
		get
		{
			return this.GetStyleValue(AttributeNames.Html.Lang, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.Html.Lang, value);
		}
	}

	[DomName("dir")]
	[Reflected]
	public string Dir
	{
		get
		{
			return this.GetStyleValue(AttributeNames.Html.Dir, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.Html.Dir, value);
		}
	}

	[DomName("className")]
	[Reflected]
	public string ClassName
	{
		get
		{
			return this.GetStyleValue(AttributeNames.Html.ClassName, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.Html.ClassName, value);
		}
	}

	[DomName("innerText")]
	internal string InnerText
	{
		set
		{
			// Write-only. BuildTextFragment splits the value into text nodes and line-break
			// elements, and the resulting fragment is passed with this element to
			// Node3.ReplaceChildren. A null value throws when BuildTextFragment reads its length,
			// and an empty value yields an empty fragment.
			Node3.ReplaceChildren(this.BuildTextFragment(this.OwnerDocument, value), this);
		}
	}

	public int OffsetWidth
	{
		get
		{
			// GetPixelStyleValue returns 0 for absent or unconvertible values. Any result that is
			// not positive therefore falls through to EstimateWidth, which can itself return 0.
			int num = this.GetPixelStyleValue(StringTable5.Lookup(-844738425));
			if (num > 0)
			{
				return num;
			}
			return this.EstimateWidth();
		}
	}

	[DomName("offsetHeight")]
	public int OffsetHeight
	{
		get
		{
			// Follows the same rule as OffsetWidth with a different property. The fallback
			// EstimateHeight gives a nonzero result only for the single tag it checks.
			int num = this.GetPixelStyleValue(StringTable5.Lookup(-844736841));
			if (num > 0)
			{
				return num;
			}
			return this.EstimateHeight();
		}
	}

	private int EstimateWidth()
	{
		// Empty or null text gives 0 before any style is resolved.
		string textContent = this.TextContent;
		if (string.IsNullOrEmpty(textContent))
		{
			return 0;
		}
		ICssStyleDeclaration style = this.GetOwnComputedStyle();
		// Both estimates require this computed property to equal the looked-up keyword, ignoring
		// case; any other value, including null, gives 0.
		if (!string.Equals(style.GetPropertyValue(StringTable5.Lookup(-844738421)), StringTable5.Lookup(-844747485), StringComparison.OrdinalIgnoreCase))
		{
			return 0;
		}
		// The tag test is an exact, case-sensitive comparison, unlike the case-insensitive style
		// checks.
		if (this.TagName == StringTable5.Lookup(-844941220))
		{
			double num = HtmlElement.GetFontSizeInPixels(style);
			// The estimate is length times font size times 0.45, rounded up. For example, 10
			// characters at 16 px give ceil(72.0) = 72.
			return (int)Math.Ceiling((double)textContent.Length * num * 0.45);
		}
		// Exceptions from the recursive measurement are swallowed, so OffsetWidth still returns a
		// number. A total of zero or below also ends at 0.
		try
		{
			double num2 = this.MeasureWidth(this);
			if (num2 > 0.0)
			{
				return (int)Math.Ceiling(num2);
			}
		}
		catch (Exception)
		{
		}
		return 0;
	}

	private double MeasureWidth(Element6 element)
	{
		// Recursively sums widths over the subtree, using each element's own computed style. A
		// style context that is not an ITagScope makes this cast throw, which EstimateWidth
		// catches.
		ICssStyleDeclaration style = ((ITagScope)AttributeAccessor.GetStyleContext(element)).GetComputedStyle();
		// An element that matches this keyword contributes 0, and its children are never visited.
		if (string.Equals(style.GetPropertyValue(StringTable5.Lookup(-844736966)), StringTable5.Lookup(-844747028), StringComparison.OrdinalIgnoreCase))
		{
			return 0.0;
		}
		string value = style.GetPropertyValue(StringTable5.Lookup(-844738537));
		// Likewise, either of two keywords on a second property removes the element and its whole
		// subtree from the total.
		if (string.Equals(value, StringTable5.Lookup(-844747502), StringComparison.OrdinalIgnoreCase) || string.Equals(value, StringTable5.Lookup(-844992250), StringComparison.OrdinalIgnoreCase))
		{
			return 0.0;
		}
		// Starts from the element's horizontal box properties, then adds each child. For example,
		// box 8 plus text 40 plus a child element measuring 20 gives 68. Nodes that are neither
		// type 3 nor an Element6 add nothing.
		double num = HtmlElement.SumHorizontalBoxWidths(style);
		foreach (Node3 child in element.ChildNodes)
		{
			if (child.NodeType == 3)
			{
				// A null TextContent becomes empty before the table-supplied regex replacement and
				// Trim. The text is measured with the containing element's style, not a style of
				// its own.
				num += this.MeasureTextWidth(Regex.Replace(child.TextContent ?? string.Empty, StringTable5.Lookup(-844701978), StringTable5.Lookup(-844756260)).Trim(), style);
			}
			else if (child is Element6)
			{
				num += this.MeasureWidth((Element6)child);
			}
		}
		return num;
	}

	private static double SumHorizontalBoxWidths(ICssStyleDeclaration style)
	{
		// Adds six table-named properties. Only PrimitiveValue results of types 5 through 9 count,
		// each read with GetFloatValue(5). Type 3 values, other types and non-primitive values add
		// 0, so values of 4 and 10 with the rest unset total 14.
		double result = 0.0;
		string[] array = new string[]
		{
			StringTable5.Lookup(-844736721),
			StringTable5.Lookup(-844736707),
			StringTable5.Lookup(-844704080),
			StringTable5.Lookup(-844703928),
			StringTable5.Lookup(-844738491),
			StringTable5.Lookup(-844738478)
		};
		foreach (string text in array)
		{
			PrimitiveValue value = style.GetPropertyCssValue(text) as PrimitiveValue;
			if (value != null)
			{
				ushort primitiveType = value.PrimitiveType;
				if (primitiveType == 5 || primitiveType == 6 || primitiveType == 7 || primitiveType == 8 || primitiveType == 9)
				{
					result += value.GetFloatValue(5);
				}
			}
		}
		return result;
	}

	private static int GetFontWeight(ICssStyleDeclaration style)
	{
		// Either of two looked-up keywords, compared ignoring case, gives 700.
		string text = style.GetPropertyValue(StringTable5.Lookup(-844736871));
		if (string.Equals(text, StringTable5.Lookup(-844748619), StringComparison.OrdinalIgnoreCase) || string.Equals(text, StringTable5.Lookup(-844988618), StringComparison.OrdinalIgnoreCase))
		{
			return 700;
		}
		int result;
		// Any invariant-culture integer is returned unchanged, so "550" gives 550 and "-5" gives
		// -5. Unparsable text, including null, gives 400.
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
		{
			return result;
		}
		return 400;
	}

	private int EstimateHeight()
	{
		string textContent = this.TextContent;
		// Only the tag special-cased in EstimateWidth, with non-empty text, can get a height;
		// every other element reports 0.
		if (this.TagName != StringTable5.Lookup(-844941220) || string.IsNullOrEmpty(textContent))
		{
			return 0;
		}
		ICssStyleDeclaration style = this.GetOwnComputedStyle();
		if (!string.Equals(style.GetPropertyValue(StringTable5.Lookup(-844738421)), StringTable5.Lookup(-844747485), StringComparison.OrdinalIgnoreCase))
		{
			return 0;
		}
		// The height is the font size in pixels, rounded up. For example, 1.2 of type 3 gives 1.2
		// × 16 = 19.2, which rounds up to 20.
		return (int)Math.Ceiling(HtmlElement.GetFontSizeInPixels(style));
	}

	private ICssStyleDeclaration GetOwnComputedStyle()
	{
		// Resolves this element's computed style the same way MeasureWidth does for any element.
		// The cast throws if the style context is not an ITagScope.
		return ((ITagScope)AttributeAccessor.GetStyleContext(this)).GetComputedStyle();
	}

	private static double GetFontSizeInPixels(ICssStyleDeclaration style)
	{
		// Falls back to 16 when the property is absent, is not a PrimitiveValue, or has a type not
		// listed below.
		PrimitiveValue value = style.GetPropertyCssValue(StringTable5.Lookup(-844736787)) as PrimitiveValue;
		if (value == null)
		{
			return 16.0;
		}
		switch (value.PrimitiveType)
		{
		case 3:
			// Type 3 scales by a fixed 16, not by any parent size, so 1.5 gives 24.
			return value.GetFloatValue(3) * 16.0;
		case 5:
		case 6:
		case 7:
		case 8:
			return value.GetFloatValue(5);
		case 9:
			// Type 9 is divided by 0.75, so 12 gives 16.
			return value.GetFloatValue(9) / 0.75;
		default:
			return 16.0;
		}
	}

	private int GetPixelStyleValue(string property)
	{
		// Converts one computed property to whole pixels. Callers read the 0 returned for absent
		// or unconvertible values as having no value.
		ITagScope scope = (ITagScope)AttributeAccessor.GetStyleContext(this);
		ICssStyleDeclaration style = scope.GetComputedStyle();
		PrimitiveValue value = style.GetPropertyCssValue(property) as PrimitiveValue;
		if (value == null)
		{
			return 0;
		}
		ushort primitiveType = value.PrimitiveType;
		if (primitiveType == 3)
		{
			// Type 3 is multiplied by this element's own font size from the same style, so 2 at a
			// 16 px font gives 32. Math.Round rounds midpoints to even here, so 2.5 becomes 2 and
			// 3.5 becomes 4.
			return (int)Math.Round(value.GetFloatValue(3) * HtmlElement.GetFontSizeInPixels(style));
		}
		if (primitiveType == 3 || primitiveType == 5 || primitiveType == 6 || primitiveType == 7 || primitiveType == 8 || primitiveType == 9)
		{
			// Types 5 to 9 are read with GetFloatValue(5) and rounded the same way.
			return (int)Math.Round(value.GetFloatValue(5));
		}
		return 0;
	}

	internal void SetStyleValue(AttributeKey3 key, int value)
	{
		// The int overload formats with the current culture through ToString(), while the float
		// overload below uses the invariant culture. All four overloads store text through
		// AttributeAccessor.SetAttribute.
		AttributeAccessor.SetAttribute((Element6)this, key, value.ToString());
	}

	internal void SetStyleValue(AttributeKey3 key, float value)
	{
		AttributeAccessor.SetAttribute((Element6)this, key, value.ToString(CultureInfo.InvariantCulture));
	}

	internal void SetStyleValue(AttributeKey3 key, bool value)
	{
		// Stores bool.TrueString or bool.FalseString, that is "True" or "False" with a capital
		// letter.
		AttributeAccessor.SetAttribute((Element6)this, key, value ? bool.TrueString : bool.FalseString);
	}

	internal void SetStyleValue(AttributeKey3 key, string value)
	{
		AttributeAccessor.SetAttribute((Element6)this, key, value);
	}

	internal string GetStyleValue(AttributeKey3 key, string defaultValue)
	{
		// Only a null attribute gives the default; a stored empty string is returned unchanged.
		string text = AttributeAccessor.GetAttribute(this, key);
		if (text != null)
		{
			return text;
		}
		return defaultValue;
	}

	internal T FindAncestor<T>() where T : class
	{
		// Walks up from the parent, so this element itself is never tested. It returns the nearest
		// ancestor assignable to T, or null once the chain ends.
		for (Element6 parentElement = this.ParentElement; parentElement != null; parentElement = parentElement.ParentElement)
		{
			T match = parentElement as T;
			if (match != null)
			{
				return match;
			}
		}
		return default(T);
	}

	internal T FindChild<T>() where T : class
	{
		// Scans only direct children reached through FirstElementChild and NextElementSibling, in
		// that order, and returns the first one assignable to T. Deeper descendants are not
		// searched.
		for (Element6 child = this.FirstElementChild; child != null; child = child.NextElementSibling)
		{
			T match = child as T;
			if (match != null)
			{
				return match;
			}
		}
		return default(T);
	}

	internal int IndexInCollection(CellList cells)
	{
		IEnumerator<Element6> enumerator = cells.GetEnumerator();
		// Starts at -1 so the first entry counts as 0: if this element is the third entry, the
		// result is 2. Matching uses Equals.
		int num = -1;
		while (enumerator.MoveNext())
		{
			if (enumerator.Current == null)
			{
				// A null entry met before the match ends the scan with -1, the same result as
				// reaching the end without a match.
				return -1;
			}
			num++;
			if (enumerator.Current.Equals(this))
			{
				return num;
			}
		}
		return -1;
	}

	private DocumentFragmentBase BuildTextFragment(DocumentContext document, string text)
	{
		// Splits text at \r, \n and \r\n: each run becomes a text node and each break a Br
		// element. So "a\r\nb" yields text a, br, text b, and "\n\n" yields two br elements. A
		// lone \r counts as one break, so "\r\r\n" gives two.
		DocumentFragmentBase fragment = document.CreateDocumentFragment();
		int i = 0;
		while (i < text.Length)
		{
			string line = string.Empty;
			char c = text[i];
			// c is refreshed only while i is in range, so after the last character it still holds
			// that character. The i < text.Length check below keeps that stale value from being
			// read as a break.
			while (i < text.Length && c != '\r' && c != '\n')
			{
				line += c.ToString();
				i++;
				if (i < text.Length)
				{
					c = text[i];
				}
			}
			// Runs that StringSpans.IsEmpty rejects produce no text node, but the break after them
			// is still emitted.
			if (!StringSpans.IsEmpty(line))
			{
				fragment.AppendChild(document.CreateTextNode(line));
			}
			if (i < text.Length)
			{
				if (c == '\r' || c == '\n')
				{
					// The \n of a \r\n pair is consumed with the \r, so the pair yields one Br
					// rather than two.
					if (i < text.Length - 1 && c == '\r' && text[i + 1] == '\n')
					{
						i++;
					}
					i++;
					fragment.AppendChild(document.CreateElement(AttributeNames.AttributeNameTable.Elements.Br));
				}
			}
		}
		return fragment;
	}

	public ICssStyleDeclaration Style
	{
		get
		{
			// Returns the declaration from the style context's ObjectCast view through
			// GetStyleSheet, not the computed style that the size calculations read. The cast
			// throws if the context is not an ObjectCast.
			return ((ObjectCast)AttributeAccessor.GetStyleContext(this)).GetStyleSheet();
		}
	}

	[SpecialName]
	public void AddEventHandler01(ElementEventHandler handler)
	{
		// Each of the fifty add/remove pairs from here on attaches or detaches the given handler
		// for one event name looked up in StringTable5, always passing false as the third
		// argument. Every Remove uses the same lookup key and flag as its Add, so a key change
		// must be made in both members of the pair.
		this.AddEventListener(StringTable5.Lookup(-845014751), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler01(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014751), handler, false);
	}

	[SpecialName]
	public void AddEventHandler02(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014731), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler02(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014731), handler, false);
	}

	[SpecialName]
	public void AddEventHandler03(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014726), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler03(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014726), handler, false);
	}

	[SpecialName]
	public void AddEventHandler04(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014579), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler04(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014579), handler, false);
	}

	[SpecialName]
	public void AddEventHandler05(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014561), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler05(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014561), handler, false);
	}

	[SpecialName]
	public void AddEventHandler06(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014550), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler06(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014550), handler, false);
	}

	[SpecialName]
	public void AddEventHandler07(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014531), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler07(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014531), handler, false);
	}

	[SpecialName]
	public void AddEventHandler08(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014655), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler08(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014655), handler, false);
	}

	[SpecialName]
	public void AddEventHandler09(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014639), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler09(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014639), handler, false);
	}

	[SpecialName]
	public void AddEventHandler10(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014622), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler10(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014622), handler, false);
	}

	[SpecialName]
	public void AddEventHandler11(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014595), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler11(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014595), handler, false);
	}

	[SpecialName]
	public void AddEventHandler12(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014449), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler12(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014449), handler, false);
	}

	[SpecialName]
	public void AddEventHandler13(ElementEventHandler handler)
	{
		// Pairs 13, 15, 31, 32, 37, 39, 42, 43 and 45 take their keys from outside the run used by
		// the others; their add/remove pattern is the same.
		this.AddEventListener(StringTable5.Lookup(-844764758), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler13(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-844764758), handler, false);
	}

	[SpecialName]
	public void AddEventHandler14(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014445), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler14(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014445), handler, false);
	}

	[SpecialName]
	public void AddEventHandler15(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-844873387), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler15(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-844873387), handler, false);
	}

	[SpecialName]
	public void AddEventHandler16(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014425), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler16(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014425), handler, false);
	}

	[SpecialName]
	public void AddEventHandler17(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014423), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler17(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014423), handler, false);
	}

	[SpecialName]
	public void AddEventHandler18(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014405), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler18(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014405), handler, false);
	}

	[SpecialName]
	public void AddEventHandler19(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014516), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler19(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014516), handler, false);
	}

	[SpecialName]
	public void AddEventHandler20(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014512), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler20(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014512), handler, false);
	}

	[SpecialName]
	public void AddEventHandler21(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014491), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler21(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014491), handler, false);
	}

	[SpecialName]
	public void AddEventHandler22(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014476), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler22(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014476), handler, false);
	}

	[SpecialName]
	public void AddEventHandler23(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014321), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler23(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014321), handler, false);
	}

	[SpecialName]
	public void AddEventHandler24(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014305), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler24(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014305), handler, false);
	}

	[SpecialName]
	public void AddEventHandler25(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014289), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler25(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014289), handler, false);
	}

	[SpecialName]
	public void AddEventHandler26(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014274), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler26(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014274), handler, false);
	}

	[SpecialName]
	public void AddEventHandler27(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014387), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler27(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014387), handler, false);
	}

	[SpecialName]
	public void AddEventHandler28(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014371), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler28(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014371), handler, false);
	}

	[SpecialName]
	public void AddEventHandler29(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014354), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler29(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014354), handler, false);
	}

	[SpecialName]
	public void AddEventHandler30(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014338), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler30(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014338), handler, false);
	}

	[SpecialName]
	public void AddEventHandler31(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-844941569), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler31(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-844941569), handler, false);
	}

	[SpecialName]
	public void AddEventHandler32(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-844676508), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler32(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-844676508), handler, false);
	}

	[SpecialName]
	public void AddEventHandler33(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014177), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler33(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014177), handler, false);
	}

	[SpecialName]
	public void AddEventHandler34(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014172), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler34(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014172), handler, false);
	}

	[SpecialName]
	public void AddEventHandler35(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014154), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler35(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014154), handler, false);
	}

	[SpecialName]
	public void AddEventHandler36(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014265), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler36(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014265), handler, false);
	}

	[SpecialName]
	public void AddEventHandler37(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-844764200), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler37(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-844764200), handler, false);
	}

	[SpecialName]
	public void AddEventHandler38(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014250), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler38(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014250), handler, false);
	}

	[SpecialName]
	public void AddEventHandler39(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-844703435), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler39(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-844703435), handler, false);
	}

	[SpecialName]
	public void AddEventHandler40(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014247), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler40(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014247), handler, false);
	}

	[SpecialName]
	public void AddEventHandler41(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014228), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler41(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014228), handler, false);
	}

	[SpecialName]
	public void AddEventHandler42(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-844764351), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler42(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-844764351), handler, false);
	}

	[SpecialName]
	public void AddEventHandler43(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-844685003), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler43(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-844685003), handler, false);
	}

	[SpecialName]
	public void AddEventHandler44(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014210), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler44(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014210), handler, false);
	}

	[SpecialName]
	public void AddEventHandler45(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-844764203), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler45(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-844764203), handler, false);
	}

	[SpecialName]
	public void AddEventHandler46(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014080), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler46(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014080), handler, false);
	}

	[SpecialName]
	public void AddEventHandler47(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014062), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler47(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014062), handler, false);
	}

	[SpecialName]
	public void AddEventHandler48(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014047), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler48(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014047), handler, false);
	}

	[SpecialName]
	public void AddEventHandler49(ElementEventHandler handler)
	{
		this.AddEventListener(StringTable5.Lookup(-845014028), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler49(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014028), handler, false);
	}

	[SpecialName]
	public void AddEventHandler50(ElementEventHandler handler)
	{
		// This is the last pair; like the others, it differs from its neighbours only in its
		// lookup key.
		this.AddEventListener(StringTable5.Lookup(-845014143), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler50(ElementEventHandler handler)
	{
		this.RemoveEventListener(StringTable5.Lookup(-845014143), handler, false);
	}
}
