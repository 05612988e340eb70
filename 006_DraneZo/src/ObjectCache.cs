/*
 * Owns the style declarations of one element or one document, creating each declaration on first
 * request and caching it. An element owner provides a default declaration, per-boundary
 * declarations and an inline-style binding whose changes are written back to an attribute. A
 * document owner provides a default declaration plus declarations keyed by kind, by profile and
 * kind, or by step and start. A request that needs the other owner type throws
 * NotSupportedException. ReleaseAllCaches disposes every cached declaration, while the
 * parameterless public method after it disposes the default declaration, the change subscription
 * and the binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ObjectCache : IResourceScope, IResourceHandle, IDisposable
{
	public ObjectCache(Element6 element)
	{
		this.owner = element;
	}

	public ObjectCache(DomDocument document)
	{
		this.owner = document;
	}

	public CssStyleDeclaration GetNode()
	{
		if (this.defaultDeclaration == null)
		{
			this.defaultDeclaration = this.CreateDefault();
		}
		return this.defaultDeclaration;
	}

	/// <summary>
	/// Parses the inline style once and returns the cached binding on later calls; for a document
	/// owner the result is null, the field stays null, and the parse is tried again on each call.
	/// </summary>
	public ICssStyleDeclaration GetDocument()
	{
		if (this.cssBinding == null)
		{
			this.cssBinding = (CssTextBinding)this.ParseInlineStyle();
			if (this.cssBinding != null)
			{
				// The subscription is made only after a non-null parse, which ties the write-back
				// observer to an element owner; the observer's cast relies on this.
				this.SubscribeToChanges();
			}
		}
		return this.cssBinding;
	}

	public CssStyleDeclaration GetNode(string type)
	{
		CssStyleDeclaration result;
		if (string.IsNullOrEmpty(type))
		{
			result = this.GetNode(TextBoundary.Unknown);
		}
		else
		{
			// num counts the leading colons, at most two: ":a" gives 1 and "::a" gives 2, and the
			// rest of the string is resolved as a pseudo-element name.
			int num = 0;
			if (type[0] == ':')
			{
				num++;
				if (type.Length > 1)
				{
					if (type[1] == ':')
					{
						num++;
					}
				}
			}
			// A type made only of colons, such as ":" or "::", leaves no name and falls back to
			// Unknown.
			if (num >= type.Length)
			{
				result = this.GetNode(TextBoundary.Unknown);
			}
			else
			{
				TextBoundary boundary = SelectorParser.ResolvePseudoElement(type.Substring(num));
				// With a single colon, only boundaries whose numeric values are 1, 2, 4 or 5 are
				// kept, because the unsigned compares reject every other value and it becomes
				// Unknown; with two colons, any resolved boundary is kept.
				if (num == 1 && (uint)((int)boundary - 1) > 1U && (uint)((int)boundary - 4) > 1U)
				{
					boundary = TextBoundary.Unknown;
				}
				result = this.GetNode(boundary);
			}
		}
		return result;
	}

	public CssStyleDeclaration GetNode(TextBoundary boundary)
	{
		CssStyleDeclaration result;
		// The default boundary shares the default declaration instead of getting an entry in the
		// map.
		if (boundary == default(TextBoundary))
		{
			result = this.GetNode();
		}
		else
		{
			if (this.byBoundary == null)
			{
				this.byBoundary = new Dictionary<TextBoundary, CssStyleDeclaration>();
			}
			if (!this.byBoundary.ContainsKey(boundary))
			{
				// CreateForBoundary throws for a document owner, so nothing is added to the map in
				// that case.
				CssStyleDeclaration value = this.CreateForBoundary(boundary);
				this.byBoundary.Add(boundary, value);
			}
			result = this.byBoundary[boundary];
		}
		return result;
	}

	public CssStyleDeclaration GetNode(string profileName, Kind kind)
	{
		if (this.byProfile == null)
		{
			this.byProfile = new Dictionary<Tuple<string, Kind>, CssStyleDeclaration>();
		}
		// Tuple keys compare by value, so repeated calls with an equal name and kind reuse one
		// declaration.
		Tuple<string, Kind> tuple = Tuple.Create<string, Kind>(profileName, kind);
		if (!this.byProfile.ContainsKey(tuple))
		{
			CssStyleDeclaration value = this.CreateForProfile(profileName, kind);
			this.byProfile.Add(tuple, value);
		}
		return this.byProfile[Tuple.Create<string, Kind>(profileName, kind)];
	}

	public CssStyleDeclaration GetNode(Kind kind)
	{
		// The map is created even when this call goes on to return the default declaration.
		if (this.byKind == null)
		{
			this.byKind = new Dictionary<Kind, CssStyleDeclaration>();
		}
		CssStyleDeclaration result;
		if (kind == default(Kind))
		{
			result = this.GetNode();
		}
		else
		{
			if (!this.byKind.ContainsKey(kind))
			{
				CssStyleDeclaration value = this.CreateForKind(kind);
				this.byKind.Add(kind, value);
			}
			result = this.byKind[kind];
		}
		return result;
	}

	public CssStyleDeclaration GetNode(int step, int start, string name)
	{
		if (this.bySlot == null)
		{
			this.bySlot = new Dictionary<Tuple<int, int, string>, CssStyleDeclaration>();
		}
		// The name takes part only in the key, so different names with the same step and start get
		// separate declarations built from that step and start.
		Tuple<int, int, string> tuple = Tuple.Create<int, int, string>(step, start, name);
		if (!this.bySlot.ContainsKey(tuple))
		{
			CssStyleDeclaration value = this.CreateForSteps(step, start);
			this.bySlot.Add(tuple, value);
		}
		return this.bySlot[tuple];
	}

	public CssStyleDeclaration GetNode(int index, string name, IFontCatalog2 catalog)
	{
		DomDocument document = null;
		// On first use with a document owner, the map is taken from the font catalog; if it is
		// still null after that, an empty map is stored and this call returns null.
		if (this.bySlot == null)
		{
			document = (this.owner as DomDocument);
			if (document != null)
			{
				this.bySlot = catalog.GetGlyphTupleMap(document);
			}
			if (this.bySlot == null)
			{
				this.bySlot = new Dictionary<Tuple<int, int, string>, CssStyleDeclaration>();
				return null;
			}
		}
		// An exact entry with step 0 at this index wins before any pattern is matched.
		Tuple<int, int, string> tuple = Tuple.Create<int, int, string>(0, index, name);
		if (this.bySlot.ContainsKey(tuple))
		{
			return this.bySlot[tuple];
		}
		List<Tuple<int, int, string>> matches = new List<Tuple<int, int, string>>();
		// Candidates are the entries with a non-zero step and the same name.
		List<Tuple<int, int, string>> candidates = this.bySlot.Keys.Where((Tuple<int, int, string> item) => item.Item1 != 0 && item.Item3 == name).ToList<Tuple<int, int, string>>();
		Func<int, int, bool> matchesStep = delegate(int step, int start)
		{
			if (step == 0)
			{
				return start == index;
			}
			// A pattern matches when index lies a whole, non-negative number of steps past start:
			// step 2 and start 1 match index 5, since (5-1)%2 is 0 and (5-1)/2 is 2, while index 0
			// gives -1 % 2 = -1 and does not match.
			return (index - start) % step == 0 && (index - start) / step >= 0;
		};
		foreach (Tuple<int, int, string> candidate in candidates)
		{
			if (matchesStep(candidate.Item1, candidate.Item2))
			{
				matches.Add(candidate);
			}
		}
		// With several matches, the first one in the dictionary's key order is used; with no
		// match, the method returns null.
		if (matches.Count > 0)
		{
			if (matches.Count == 1)
			{
				tuple = matches[0];
				if (this.bySlot.ContainsKey(tuple))
				{
					return this.bySlot[tuple];
				}
			}
			else
			{
				tuple = matches.First<Tuple<int, int, string>>();
				if (this.bySlot.ContainsKey(tuple))
				{
					return this.bySlot[tuple];
				}
			}
		}
		return null;
	}

	public void SetNode(CssStyleDeclaration declaration)
	{
		// Replaces the default declaration without disposing the previous one.
		this.defaultDeclaration = declaration;
	}

	public void ReleaseDefault()
	{
		// The inline binding is refreshed first; then the default declaration is disposed and
		// cleared, so the next GetNode builds a new one.
		this.CloseDocument();
		if (this.defaultDeclaration != null)
		{
			this.defaultDeclaration.Dispose();
			this.defaultDeclaration = null;
		}
	}

	public void ReleaseKind(TextBoundary boundary)
	{
		if (this.byBoundary != null && this.byBoundary.ContainsKey(boundary))
		{
			this.byBoundary[boundary].Dispose();
			this.byBoundary.Remove(boundary);
			// The map is dropped once it is empty, and GetNode(TextBoundary) recreates it when
			// needed.
			if (this.byBoundary.Count == 0)
			{
				this.byBoundary = null;
			}
		}
	}

	public void ReleaseDocument()
	{
		// Only refreshes the binding; the binding and its subscription stay in place.
		if (this.cssBinding != null)
		{
			this.cssBinding.Refresh();
		}
	}

	public void CloseDocument()
	{
		if (this.cssBinding != null)
		{
			this.cssBinding.Refresh();
		}
	}

	public void ReleaseAllCaches()
	{
		// Starts with ReleaseDefault, so the binding is refreshed as well; the binding and its
		// subscription are not disposed here.
		this.ReleaseDefault();
		if (this.byBoundary != null)
		{
			foreach (CssStyleDeclaration declaration in this.byBoundary.Values)
			{
				declaration.Dispose();
			}
			this.byBoundary = null;
		}
		if (this.byKind != null)
		{
			foreach (CssStyleDeclaration declaration2 in this.byKind.Values)
			{
				declaration2.Dispose();
			}
			this.byKind.Clear();
			this.byKind = null;
		}
		if (this.byProfile != null)
		{
			foreach (CssStyleDeclaration declaration3 in this.byProfile.Values)
			{
				declaration3.Dispose();
			}
			this.byProfile.Clear();
			this.byProfile = null;
		}
		if (this.bySlot != null)
		{
			// Declarations in this map are disposed whether CreateForSteps built them or the font
			// catalog supplied them.
			foreach (CssStyleDeclaration declaration4 in this.bySlot.Values)
			{
				declaration4.Dispose();
			}
			this.bySlot.Clear();
			this.bySlot = null;
		}
	}

	public void __n4b5bdd632becd37f255e08a2()
	{
		// Disposes the default declaration, then the subscription, then the binding it observes,
		// and nulls each field, so a repeated call does nothing.
		if (this.defaultDeclaration != null)
		{
			this.defaultDeclaration.Dispose();
			this.defaultDeclaration = null;
		}
		if (this.subscription != null)
		{
			this.subscription.Dispose();
			this.subscription = null;
		}
		if (this.cssBinding != null)
		{
			this.cssBinding.Dispose();
			this.cssBinding = null;
		}
	}

	public void Dispose()
	{
	}

	ICssStyleDeclaration IResourceHandle.__n4dd7aadc9ca8e796bd337df2(string type)
	{
		return this.GetNode(type);
	}

	ICssStyleDeclaration IResourceHandle.__n4dd7aadc9ca8e796bd337df2()
	{
		return this.GetNode();
	}

	private void SubscribeToChanges()
	{
		IValueObserver<CssStyleDeclaration> observer = lcx<CssStyleDeclaration>.djvs(delegate(CssStyleDeclaration declaration)
		{
			// Skips the write-back while the binding reports that it is updating, so changes made
			// during its own update are not written to the attribute.
			if (!this.cssBinding.IsUpdating)
			{
				// The owner is an Element6 here because the binding only exists for element
				// owners.
				Accessors.SetAttribute((Element6)this.owner, Config2.CatalogKeys.CatalogKey103, declaration.CSSText);
			}
		});
		this.subscription = this.cssBinding.Subscribe(observer);
	}

	private CssStyleDeclaration CreateDefault()
	{
		Element6 element = this.owner as Element6;
		if (element != null)
		{
			// The constructors set the owner only to an element or a document, so a non-element
			// owner here is the document.
			return new LazyNodeList(element, TextBoundary.Unknown);
		}
		return new ResolvedValueProvider((DomDocument)this.owner, default(Kind));
	}

	private CssStyleDeclaration CreateForBoundary(TextBoundary boundary)
	{
		Element6 element = this.owner as Element6;
		if (element == null)
		{
			throw new NotSupportedException();
		}
		return new LazyNodeList(element, boundary);
	}

	private CssStyleDeclaration CreateForKind(Kind kind)
	{
		DomDocument document = this.owner as DomDocument;
		if (document == null)
		{
			throw new NotSupportedException();
		}
		return new ResolvedValueProvider(document, kind);
	}

	private CssStyleDeclaration CreateForProfile(string profileName, Kind kind)
	{
		DomDocument document = this.owner as DomDocument;
		if (document == null)
		{
			throw new NotSupportedException();
		}
		return new ResolvedValueProvider(document, profileName, kind);
	}

	private CssStyleDeclaration CreateForSteps(int step, int start)
	{
		DomDocument document = this.owner as DomDocument;
		if (document == null)
		{
			throw new NotSupportedException();
		}
		return new ResolvedValueProvider(document, new StepExpression(step, start));
	}

	private ICssStyleDeclaration ParseInlineStyle()
	{
		Element6 element = this.owner as Element6;
		if (element == null)
		{
			return null;
		}
		// A missing attribute parses as an empty string, and so does a present attribute with a
		// null value.
		string text = string.Empty;
		if (element.HasAttribute(StringDecoder2.GetString(1580698838)))
		{
			text = (element.GetAttribute(StringDecoder2.GetString(1580698838)) ?? string.Empty);
			// The replacement runs only when the text contains '&'.
			if (text.IndexOf('&') != -1)
			{
				text = text.Replace(StringDecoder2.GetString(1580633887), StringDecoder2.GetString(1580700880));
			}
		}
		// Parsing goes through the style engine held by the owner document's session, with the
		// element passed as context.
		return ((StyleEngine)((DocumentSession2)element.OwnerDocument.Context).GetRenderState()).GetPathByName(text, element);
	}

	private Node4 owner;

	private CssStyleDeclaration defaultDeclaration;

	private CssTextBinding cssBinding;

	private IDisposable subscription;

	private Dictionary<TextBoundary, CssStyleDeclaration> byBoundary;

	private Dictionary<Kind, CssStyleDeclaration> byKind;

	private Dictionary<Tuple<string, Kind>, CssStyleDeclaration> byProfile;

	private Dictionary<Tuple<int, int, string>, CssStyleDeclaration> bySlot;
}
