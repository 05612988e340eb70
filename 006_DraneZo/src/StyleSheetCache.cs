/*
 * Caches style declarations for one node, which is either an Element6 or a DocumentContext,
 * creating each on first request and reusing it afterwards. The default style works for both kinds
 * of node and pseudo-element styles need an element, while keyed, pattern and indexed styles need
 * a DocumentContext; otherwise creation throws NotSupportedException. For an element, a style
 * sheet is parsed from one of its attributes and subscribed to, so that its changes are written
 * back. Begin disposes and drops every cached declaration.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class StyleSheetCache : ObjectCast, ITagScope, IDisposable
{
	public StyleSheetCache(Element6 element)
	{
		this.node = element;
	}

	public StyleSheetCache(DocumentContext context)
	{
		this.node = context;
	}

	public CssStyleDeclaration GetDefaultStyle()
	{
		if (this.defaultStyle == null)
		{
			this.defaultStyle = this.CreateDefaultStyle();
		}
		return this.defaultStyle;
	}

	/// <summary>
	/// A null result, as for a DocumentContext node, leaves the field empty, so creation is retried
	/// on each call. Subscribing happens only right after a successful creation, so it is done
	/// once.
	/// </summary>
	public ICssStyleDeclaration GetStyleSheet()
	{
		if (this.styleSheet == null)
		{
			this.styleSheet = (CssTextSynchronizer)this.CreateStyleSheet();
			if (this.styleSheet != null)
			{
				this.SubscribeToStyleSheet();
			}
		}
		return this.styleSheet;
	}

	/// <summary>
	/// Strips one or two leading colons and maps the rest to a DataType2. A single colon keeps only
	/// Before, After, FirstLine and FirstLetter, while two colons keep whatever the lookup returns.
	/// Anything else, including ":", "::" and null or empty input, falls back to the default style.
	/// </summary>
	public CssStyleDeclaration GetStyle(string namePattern)
	{
		if (string.IsNullOrEmpty(namePattern))
		{
			return this.GetStyle(DataType2.Unknown);
		}
		int num = 0;
		if (namePattern[0] == ':')
		{
			num++;
			if (namePattern.Length > 1 && namePattern[1] == ':')
			{
				num++;
			}
		}
		if (num >= namePattern.Length)
		{
			return this.GetStyle(DataType2.Unknown);
		}
		DataType2 pseudoElement = dai.azvx(namePattern.Substring(num));
		if (num == 1 && pseudoElement != DataType2.Before && pseudoElement != DataType2.After && pseudoElement != DataType2.FirstLine && pseudoElement != DataType2.FirstLetter)
		{
			pseudoElement = DataType2.Unknown;
		}
		return this.GetStyle(pseudoElement);
	}

	/// <summary>
	/// Unknown means the default style. Other values are created once and cached; for a
	/// DocumentContext node, creation throws and nothing is stored.
	/// </summary>
	public CssStyleDeclaration GetStyle(DataType2 pseudoElement)
	{
		if (pseudoElement == DataType2.Unknown)
		{
			return this.GetDefaultStyle();
		}
		if (this.pseudoElementStyles == null)
		{
			this.pseudoElementStyles = new Dictionary<DataType2, CssStyleDeclaration>();
		}
		if (!this.pseudoElementStyles.ContainsKey(pseudoElement))
		{
			CssStyleDeclaration value = this.CreatePseudoElementStyle(pseudoElement);
			this.pseudoElementStyles.Add(pseudoElement, value);
		}
		return this.pseudoElementStyles[pseudoElement];
	}

	public CssStyleDeclaration GetStyle(string namePattern, IDomKey pseudoElement)
	{
		if (this.patternStyles == null)
		{
			this.patternStyles = new Dictionary<Tuple<string, IDomKey>, CssStyleDeclaration>();
		}
		// Tuple keys compare by value, so equal pattern strings with the same key share one
		// declaration.
		Tuple<string, IDomKey> key = Tuple.Create<string, IDomKey>(namePattern, pseudoElement);
		if (!this.patternStyles.ContainsKey(key))
		{
			CssStyleDeclaration value = this.CreatePatternStyle(namePattern, pseudoElement);
			this.patternStyles.Add(key, value);
		}
		return this.patternStyles[Tuple.Create<string, IDomKey>(namePattern, pseudoElement)];
	}

	public CssStyleDeclaration GetStyle(IDomKey pseudoElement)
	{
		if (this.keyedStyles == null)
		{
			this.keyedStyles = new Dictionary<IDomKey, CssStyleDeclaration>();
		}
		if (pseudoElement == IDomKey.None)
		{
			return this.GetDefaultStyle();
		}
		if (!this.keyedStyles.ContainsKey(pseudoElement))
		{
			CssStyleDeclaration value = this.CreateKeyedStyle(pseudoElement);
			this.keyedStyles.Add(pseudoElement, value);
		}
		return this.keyedStyles[pseudoElement];
	}

	public CssStyleDeclaration GetStyle(int item, int step, string ofType)
	{
		if (this.indexedStyles == null)
		{
			this.indexedStyles = new Dictionary<Tuple<int, int, string>, CssStyleDeclaration>();
		}
		// ofType is part of the key but is not passed to CreateIndexedStyle, so entries that
		// differ only by ofType are built alike yet cached apart.
		Tuple<int, int, string> key = Tuple.Create<int, int, string>(item, step, ofType);
		if (!this.indexedStyles.ContainsKey(key))
		{
			CssStyleDeclaration value = this.CreateIndexedStyle(item, step);
			this.indexedStyles.Add(key, value);
		}
		return this.indexedStyles[key];
	}

	/// <summary>
	/// Searches the same dictionary the previous overload fills. On first use, a DocumentContext
	/// node adopts the dictionary returned by nodeFactory.GetIndexedNodes; if none is obtained, an
	/// empty cache is kept and this call returns null.
	/// </summary>
	public CssStyleDeclaration GetStyle(int index, string type, IDomNodeFactory nodeFactory)
	{
		if (this.indexedStyles == null)
		{
			DocumentContext context = this.node as DocumentContext;
			if (context != null)
			{
				this.indexedStyles = nodeFactory.GetIndexedNodes(context);
			}
			if (this.indexedStyles == null)
			{
				this.indexedStyles = new Dictionary<Tuple<int, int, string>, CssStyleDeclaration>();
				return null;
			}
		}
		// An exact entry with Item1 0 and Item2 equal to index is returned before any pattern is
		// tried.
		Tuple<int, int, string> key = Tuple.Create<int, int, string>(0, index, type);
		if (this.indexedStyles.ContainsKey(key))
		{
			return this.indexedStyles[key];
		}
		List<Tuple<int, int, string>> list = new List<Tuple<int, int, string>>();
		List<Tuple<int, int, string>> candidates = this.indexedStyles.Keys.Where((Tuple<int, int, string> o) => o.Item1 != 0 && o.Item3 == type).ToList<Tuple<int, int, string>>();
		// Other entries of the same type treat Item1 as a step and Item2 as an offset, and match
		// when index = offset + n × step for some n ≥ 0. With step 2 and offset 1, index 5 matches
		// (n = 2), but index 0 does not, since -1 % 2 is -1. With a negative step such as -1 and
		// offset 3, index 1 matches.
		Func<int, int, bool> func = (int step, int offset) => step != 0 ? (index - offset) % step == 0 && (index - offset) / step >= 0 : offset == index;
		foreach (Tuple<int, int, string> tuple in candidates)
		{
			if (func(tuple.Item1, tuple.Item2))
			{
				list.Add(tuple);
			}
		}
		// With several matches, the one returned is whichever the dictionary enumerated first; no
		// match gives null.
		if (list.Count > 0)
		{
			if (list.Count == 1)
			{
				key = list[0];
				if (this.indexedStyles.ContainsKey(key))
				{
					return this.indexedStyles[key];
				}
			}
			else
			{
				key = list.First<Tuple<int, int, string>>();
				if (this.indexedStyles.ContainsKey(key))
				{
					return this.indexedStyles[key];
				}
			}
		}
		return null;
	}

	public void SetDefaultStyle(CssStyleDeclaration style)
	{
		this.defaultStyle = style;
	}

	/// <summary>
	/// Refreshes the style sheet text, then disposes the default style so that the next
	/// GetDefaultStyle builds a new one.
	/// </summary>
	public void ResetStyle()
	{
		this.ReleaseObserver();
		if (this.defaultStyle != null)
		{
			this.defaultStyle.Dispose();
			this.defaultStyle = null;
		}
	}

	public void ResetStyle(DataType2 pseudoElement)
	{
		if (this.pseudoElementStyles != null && this.pseudoElementStyles.ContainsKey(pseudoElement))
		{
			this.pseudoElementStyles[pseudoElement].Dispose();
			this.pseudoElementStyles.Remove(pseudoElement);
			if (this.pseudoElementStyles.Count == 0)
			{
				this.pseudoElementStyles = null;
			}
		}
	}

	public void End()
	{
		if (this.styleSheet != null)
		{
			this.styleSheet.RefreshCssText();
		}
	}

	public void ReleaseObserver()
	{
		if (this.styleSheet != null)
		{
			this.styleSheet.RefreshCssText();
		}
	}

	public void Begin()
	{
		// The style sheet and its subscription stay in place; only the cached declarations, the
		// default one included through ResetStyle, are disposed and forgotten.
		this.ResetStyle();
		if (this.pseudoElementStyles != null)
		{
			foreach (CssStyleDeclaration style in this.pseudoElementStyles.Values)
			{
				style.Dispose();
			}
			this.pseudoElementStyles = null;
		}
		if (this.keyedStyles != null)
		{
			foreach (CssStyleDeclaration style2 in this.keyedStyles.Values)
			{
				style2.Dispose();
			}
			this.keyedStyles.Clear();
			this.keyedStyles = null;
		}
		if (this.patternStyles != null)
		{
			foreach (CssStyleDeclaration style3 in this.patternStyles.Values)
			{
				style3.Dispose();
			}
			this.patternStyles.Clear();
			this.patternStyles = null;
		}
		if (this.indexedStyles != null)
		{
			foreach (CssStyleDeclaration style4 in this.indexedStyles.Values)
			{
				style4.Dispose();
			}
			this.indexedStyles.Clear();
			this.indexedStyles = null;
		}
	}

	public void ReleaseResources()
	{
		if (this.defaultStyle != null)
		{
			this.defaultStyle.Dispose();
			this.defaultStyle = null;
		}
		if (this.subscription != null)
		{
			this.subscription.Dispose();
			this.subscription = null;
		}
		if (this.styleSheet != null)
		{
			this.styleSheet.Dispose();
			this.styleSheet = null;
		}
	}

	public void Dispose()
	{
	}

	ICssStyleDeclaration ITagScope.GetComputedStyle(string pattern)
	{
		return this.GetStyle(pattern);
	}

	ICssStyleDeclaration ITagScope.GetComputedStyle()
	{
		return this.GetDefaultStyle();
	}

	private void SubscribeToStyleSheet()
	{
		EventHandlerRef<CssStyleDeclaration> callback = cir<CssStyleDeclaration>.avfx(new Action<CssStyleDeclaration>(this.OnStyleChanged));
		this.subscription = this.styleSheet.Subscribe(callback);
	}

	private CssStyleDeclaration CreateDefaultStyle()
	{
		// An element gets a kpf for DataType2.Unknown; otherwise the node is the DocumentContext
		// given to the constructor.
		Element6 element = this.node as Element6;
		if (element != null)
		{
			return new kpf(element, DataType2.Unknown);
		}
		return new CssPropertyValue((DocumentContext)this.node, IDomKey.None);
	}

	private CssStyleDeclaration CreatePseudoElementStyle(DataType2 pseudoElement)
	{
		Element6 element = this.node as Element6;
		if (element == null)
		{
			throw new NotSupportedException();
		}
		return new kpf(element, pseudoElement);
	}

	private CssStyleDeclaration CreateKeyedStyle(IDomKey pseudoElement)
	{
		DocumentContext context = this.node as DocumentContext;
		if (context == null)
		{
			throw new NotSupportedException();
		}
		return new CssPropertyValue(context, pseudoElement);
	}

	private CssStyleDeclaration CreatePatternStyle(string namePattern, IDomKey pseudoElement)
	{
		DocumentContext context = this.node as DocumentContext;
		if (context == null)
		{
			throw new NotSupportedException();
		}
		return new CssPropertyValue(context, namePattern, pseudoElement);
	}

	private CssStyleDeclaration CreateIndexedStyle(int item, int step)
	{
		DocumentContext context = this.node as DocumentContext;
		if (context == null)
		{
			throw new NotSupportedException();
		}
		return new CssPropertyValue(context, new ValuePayload(item, step));
	}

	/// <summary>
	/// Reads an attribute named by a string-table entry, treating an absent or null value as empty.
	/// When the text holds an '&amp;', one string-table sequence is replaced with another, and the
	/// result is parsed through the owner document's context. A DocumentContext node gets null.
	/// </summary>
	private ICssStyleDeclaration CreateStyleSheet()
	{
		Element6 element = this.node as Element6;
		if (element == null)
		{
			return null;
		}
		string text = string.Empty;
		if (element.fgrg(StringTable5.Lookup(-844747323)))
		{
			text = (element.fgra(StringTable5.Lookup(-844747323)) ?? string.Empty);
			if (text.IndexOf('&') != -1)
			{
				text = text.Replace(StringTable5.Lookup(-844684822), StringTable5.Lookup(-844745277));
			}
		}
		return ((ParseContext)((CreationContext)element.OwnerDocument.Context).gqxu()).Lookup(text, element);
	}

	private void OnStyleChanged(CssStyleDeclaration style)
	{
		// The cast holds because a style sheet exists only for an Element6 node; while ffec is
		// set, changes are not written back.
		if (!this.styleSheet.ffec)
		{
			AttributeAccessor.cuec((Element6)this.node, AttributeNames.nmp.diwh, style.CSSText);
		}
	}

	private Node3 node;

	private CssStyleDeclaration defaultStyle;

	private CssTextSynchronizer styleSheet;

	private IDisposable subscription;

	private Dictionary<DataType2, CssStyleDeclaration> pseudoElementStyles;

	private Dictionary<IDomKey, CssStyleDeclaration> keyedStyles;

	private Dictionary<Tuple<string, IDomKey>, CssStyleDeclaration> patternStyles;

	private Dictionary<Tuple<int, int, string>, CssStyleDeclaration> indexedStyles;
}
