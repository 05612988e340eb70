/*
 * Holds several small, independent internal types. One enumerator filters a source sequence and
 * projects each item it keeps, and it opens the source only when first used. Two splitters turn
 * one shorthand value into named parts. A reader decodes a byte payload and falls back to an
 * embedded Base64 text. Other types are a fixed table of rule objects, a forwarding visitor, a
 * default tree walker, and an image element that measures itself once and caches the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Combines a Where and a Select over one enumerator. The source's GetEnumerator runs only when a
/// member first reads the Lazy value, so building this object leaves the source untouched.
/// </summary>
internal sealed class SelectWhereEnumerator<T0, T1> : IEnumerator<T1>, IEnumerator, IDisposable
{
	private Lazy<IEnumerator<T0>> lazyEnumerator;

	private readonly Func<T0, T1> selector;

	private readonly Func<T0, bool> filter;

	public SelectWhereEnumerator(IEnumerable<T0> enumerableOfTSource, Func<T0, T1> transform, Func<T0, bool> predicate)
	{
		IEnumerable<T0> enumerableOfTSource2 = enumerableOfTSource;
		// The lambda captures a copy of the parameter, so the enumerator is bound to the sequence
		// passed in.
		lazyEnumerator = new Lazy<IEnumerator<T0>>(() => enumerableOfTSource2.GetEnumerator());
		selector = transform;
		filter = predicate;
	}

	/// <summary>
	/// Reading Value here creates the source enumerator if it does not exist yet, and then disposes
	/// it straight away.
	/// </summary>
	public void Dispose()
	{
		lazyEnumerator.Value.Dispose();
	}

	/// <summary>
	/// Skips items until the filter accepts one or the source runs out. For a source of 1, 2, 3 and
	/// an "is even" filter, the first call stops on 2 and returns true, and the second call passes
	/// 3, reaches the end and returns false.
	/// </summary>
	public bool MoveNext()
	{
		bool flag;
		do
		{
			flag = lazyEnumerator.Value.MoveNext();
			if (!flag)
			{
				break;
			}
		}
		while (!filter(lazyEnumerator.Value.Current));
		return flag;
	}

	/// <summary>
	/// Resets only the source. Whether the underlying enumerator supports Reset is up to the
	/// source.
	/// </summary>
	public void Reset()
	{
		lazyEnumerator.Value.Reset();
	}

	object IEnumerator.Current
	{
		get
		{
			return Current;
		}
	}

	/// <summary>
	/// The selector runs again on every read, so reading Current twice calls it twice, and no
	/// projected value is cached.
	/// </summary>
	public T1 Current
	{
		get
		{
			return selector(lazyEnumerator.Value.Current);
		}
	}
}
internal sealed class HashAlgorithmAdapter : BlockHashAlgorithm
{
	/// <summary>
	/// Each call returns a new instance, so callers do not share hash state.
	/// </summary>
	internal static HashAlgorithm CreateAlgorithm()
	{
		return new HashAlgorithmAdapter();
	}
}
internal static class ValueConverter
{
	/// <summary>
	/// The cast through object throws InvalidCastException unless the value is a CssPrimitiveValue.
	/// The float is read with unit code 1 and truncated toward zero before mapping, so 400.9
	/// becomes 400.
	/// </summary>
	public static FontWeight2 Convert(CssValue3 value)
	{
		return WeightMapper.ToWeight((int)((CssPrimitiveValue)(object)value).GetFloatValue(1));
	}
}
internal sealed class StringDecoder
{
    private static string DefaultMessage = "KFZiJywkayI0PDRiQT4fMjcqJDE0ZmNsYDctNzcqNGEzLjUiMWVpbjc3K2tpOS8ka2Y1ZmRvMzFtM2NhLzIha2Y/ZWVhK2M9a2ZpYWpoaj9vMzRlbGxhNGM/Z2Y1Y2Y9aGtpO2A9OyAiK29hcWs6YTVoZzIzZVZjLyJaY2EhIilkPnAuMGklKT1jOSEkPis4NDptbCIuMzZwLi45K1Y0YS9hMzttbGE3NCRAbh0zLjs1Jj5mdz4iIiEhODU1OGY1MD84PjMsZD4kPyAkPmE+XSdQYCdQUR00KyQ5IGE6YSQ0JzllJQ==";

    /// <summary>
    /// Returns the payload text if one exists. The default is returned if the entry is null, if the
    /// payload is missing or empty, or if the decoded text is empty.
    /// </summary>
    internal static string ReadStringResource(PresentationDocument a)
    {
        ScopeEntry entry = a.Resolve();
        if (entry != null) {
            DataBlock4 block = ProxyUnwrapper.ExtractPayload(entry);
            if (block != null && block.Bytes != null && block.Bytes.Length != 0) {
                byte[] array = new byte[block.Bytes.Length];
                int num2 = 0;
                while (num2 < block.Bytes.Length) {
                    // The XOR result is an int, and the cast keeps only its low 8 bits. For a byte
                    // of 0, 0 ^ 417 is 417, which becomes 161 after the cast.
                    array[num2] = (byte)(block.Bytes[num2] ^ 417);
                    num2++;
                }

                // A decoded text of length 0 falls through to the default below rather than being
                // returned.
                string text = Encoding.UTF8.GetString(array, 0, array.Length);
                if (text.Length > 0) {
                    return text;
                }
            }
        }

        return DecodeBase64(DefaultMessage);
    }

    /// <summary>
    /// FromBase64String throws FormatException on input that is not valid Base64. The bytes are
    /// then read as UTF-8.
    /// </summary>
    private static string DecodeBase64(string a)
    {
        byte[] array = System.Convert.FromBase64String(a);
        string @string = Encoding.UTF8.GetString(array);
        return @string;
    }

    /// <summary>
    /// Writes one line to the console: a Base64 literal decoded with the helper above.
    /// </summary>
    public static void WriteMessage(string[] a)
    {
        Console.WriteLine(DecodeBase64("KFZiJywkayI0PDRiQT4fMjcqJDE0ZmNsYDctNzcqNGEzLjUiMWVpbjc3K2tpOS8ka2Y1ZmRvMzFtM2NhLzIha2Y/ZWVhK2M9a2ZpYWpoaj9vMzRlbGxhNGM/Z2Y1Y2Y9aGtpO2A9OyAiK29hcWs6YTVoZzIzZVZjLyJaY2EhIilkPnAuMGklKT1jOSEkPis4NDptbCIuMzZwLi45K1Y0YS9hMzttbGE3NCRAbh0zLjs1Jj5mdz4iIiEhODU1OGY1MD84PjMsZD4kPyAkPmE+XSdQYCdQUR00KyQ5IGE6YSQ0JzllJQ=="));
    }
}
internal abstract class NamedComponentBase
{
    public abstract IDocumentContext CreateContext(DocumentContext2 p0);

    public abstract bool IsEnabled();

    public abstract string[] GetSupportedNames();

    /// <summary>
    /// Scans the subclass's name list from the start, calling GetSupportedNames on each query.
    /// string.Equals(string) is an ordinal, case-sensitive comparison, so "Abc" does not match
    /// "abc".
    /// </summary>
    public bool SupportsName(string a)
    {
        string[] array = GetSupportedNames();
        foreach (string text in array)
        {
            if (text.Equals(a))
            {
                return true;
            }
        }

        return false;
    }
}
internal sealed class FourPartSplitter : DependencyResolver
{
	public override string GetKeyName()
	{
		return "HorizontalStripeType";
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.HorizontalStripe;
	}

	public override bool __n9d64a99af659c8417d6daca9()
	{
		return false;
	}

	/// <summary>
	/// Expands 1 to 3 tokens to four, then maps them in order to top, bottom, minimum and maximum.
	/// For "5 7" the list becomes 5, 7, 5, 7, and for "1 2 3" it becomes 1, 2, 3, 2.
	/// </summary>
	protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine dest, IMeasurement arg)
	{
		IList<IMeasurement> array = TokenSplitter.dlsn(arg);
		switch (array.Count)
		{
		case 1:
			array.Add(array[0]);
			array.Add(array[0]);
			array.Add(array[0]);
			break;
		case 2:
			array.Add(array[0]);
			array.Add(array[1]);
			break;
		case 3:
			array.Add(array[1]);
			break;
		}
		// Tokens beyond the fourth are rejected, and the exception is built from the fifth token.
		if (array.Count > 4)
		{
			throw PropertyHandlerBase.CreateFromToken(array[4]);
		}
		return new Dictionary<string, IList<IMeasurement>>
		{
			{
				"top",
				new List<IMeasurement> { array[0] }
			},
			{
				"bottom",
				new List<IMeasurement> { array[1] }
			},
			{
				"minimum",
				new List<IMeasurement> { array[2] }
			},
			{
				"maximum",
				new List<IMeasurement> { array[3] }
			}
		};
	}

	public override List<string> GetDependencyKeys()
	{
		return new List<string> { "top", "bottom", "minimum", "maximum" };
	}
}
internal sealed class TwoPartSplitter : DependencyResolver
{
	public override string GetKeyName()
	{
		return "AxialShadingType";
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.AxialShading;
	}

	public override bool __n9d64a99af659c8417d6daca9()
	{
		return false;
	}

	/// <summary>
	/// Gives the value used before any explicit value applies.
	/// </summary>
	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.afnf;
	}

	public override List<string> GetDependencyKeys()
	{
		return new List<string> { "coords", "extend" };
	}

	/// <summary>
	/// Splits the token list at the first token whose GetInt16 is 4. Tokens before it go to coords,
	/// tokens after it go to extend, and the separator itself is dropped. For tokens a, b,
	/// separator, c, coords is a, b and extend is c.
	/// </summary>
	protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine dest, IMeasurement arg)
	{
		IMeasurement[] array = TokenSplitter.dlsn(arg).ToArray();
		List<IMeasurement> list = new List<IMeasurement>();
		List<IMeasurement> list2 = new List<IMeasurement>();
		// A lone token with code 35 is rebuilt from its label into coords, and extend is left
		// empty, with no missing marker.
		if (array.Length == 1)
		{
			if (array[0].GetInt16() == 35)
			{
				list.Add(TokenSplitter.dlsa(null, array[0].GetLabel()));
				return new Dictionary<string, IList<IMeasurement>>
				{
					{ "coords", list },
					{ "extend", list2 }
				};
			}
		}
		list = array.TakeWhile((IMeasurement pe) => pe.GetInt16() != 4).ToList();
		list2 = new List<IMeasurement>();
		// If no separator exists, TakeWhile consumed every token and extend stays empty until the
		// marker check below.
		if (list.Count() < array.Length)
		{
			list2 = array.Skip(list.Count() + 1).ToList();
		}
		// An empty part gets a missing marker, so the returned map always has at least one entry
		// under each key on this path.
		if (list.Count == 0)
		{
			list.Add(CreateMissingMarker());
		}
		if (list2.Count == 0)
		{
			list2.Add(CreateMissingMarker());
		}
		return new Dictionary<string, IList<IMeasurement>>
		{
			{ "coords", list },
			{ "extend", list2 }
		};
	}
}
/// <summary>
/// Base for the per-mode rule objects. The 24 shared instances below are built once, when the type
/// is first initialized, and are reused for every token.
/// </summary>
internal abstract class RuleBase
{
	public static readonly RuleBase RuleInstance01 = new InitialInsertionMode();

	public static readonly RuleBase RuleInstance02 = new HtmlBodyInsertionMode();

	public static readonly RuleBase RuleInstance03 = new InHeadTagState();

	public static readonly RuleBase RuleInstance04 = new rad();

	public static readonly RuleBase RuleInstance05 = new HtmlStateHandler();

	public static readonly RuleBase RuleInstance06 = new DocumentStartMode();

	public static readonly RuleBase RuleInstance07 = new aaiv();

	public static readonly RuleBase RuleInstance08 = new ProcessOperation();

	public static readonly RuleBase RuleInstance09 = new TableMode();

	public static readonly RuleBase RuleInstance10 = new TokenVisitor();

	public static readonly RuleBase RuleInstance11 = new HeadNoscriptMode();

	public static readonly RuleBase RuleInstance12 = new BeforeHtmlMode3();

	public static readonly RuleBase RuleInstance13 = new ContentStateHandler();

	public static readonly RuleBase RuleInstance14 = new InTableMode2();

	public static readonly RuleBase RuleInstance15 = new InHeadMode();

	public static readonly RuleBase RuleInstance16 = new AfterHeadState();

	public static readonly RuleBase RuleInstance17 = new InTableMode();

	public static readonly RuleBase RuleInstance18 = new TableBodyMode();

	public static readonly RuleBase RuleInstance19 = new BeforeHtmlMode();

	public static readonly RuleBase RuleInstance20 = new BeforeHtmlMode2();

	public static readonly RuleBase RuleInstance21 = new InitialMode();

	public static readonly RuleBase RuleInstance22 = new InitialInsertionMode2();

	public static readonly RuleBase RuleInstance23 = new CommentTokenHandler();

	public static readonly RuleBase RuleInstance24 = new ForeignContentMode();

	/// <summary>
	/// Subclasses must supply Matches. The three hooks below default to allowed, not ignored and
	/// not preferred.
	/// </summary>
	public abstract bool Matches(HtmlToken p0, HtmlTreeBuilder p1);

	public virtual bool IsAllowed(HtmlToken tran, HtmlTreeBuilder graph)
	{
		return true;
	}

	public virtual bool IsIgnored(HtmlToken op, HtmlTreeBuilder graph)
	{
		return false;
	}

	public virtual bool IsPreferred(HtmlToken op, HtmlTreeBuilder graph)
	{
		return false;
	}
}
/// <summary>
/// Each Visit overload passes the node to the visitor built by NodeVisitor5.CreateVisitor for this
/// instance and returns its result.
/// </summary>
internal sealed class ForwardingRewriter : Rewriter, IVisitor
{
	private readonly Rewriter rewriter;

	private readonly IVisitor visitor;

	/// <summary>
	/// The public constructor uses this instance as its own rewriter, while Wrap supplies an
	/// outside one through the private constructor.
	/// </summary>
	public ForwardingRewriter()
	{
		rewriter = this;
		visitor = NodeVisitor5.CreateVisitor<ForwardingRewriter>(this);
	}

	private ForwardingRewriter(Rewriter rewriterBase)
	{
		rewriter = rewriterBase;
		visitor = NodeVisitor5.CreateVisitor<ForwardingRewriter>(this);
	}

	public object Visit(VisitorAcceptor pe)
	{
		return visitor.Visit(pe);
	}

	public object Visit(CastNode te)
	{
		return visitor.Visit(te);
	}

	public object Visit(IdentifierNode de)
	{
		return visitor.Visit(de);
	}

	public object Visit(OpeningFragmentNode pe)
	{
		return visitor.Visit(pe);
	}

	public object Visit(TextNode8 se)
	{
		return visitor.Visit(se);
	}

	public static IVisitor Wrap<TRewriter>(TRewriter c) where TRewriter : Rewriter, IVisitor
	{
		return new ForwardingRewriter(c);
	}
}
internal sealed class LocatedElement : FilterElementBase
{
	private PointF offset = PointF.Empty;

	private bool measured;

	private Uri baseUri;

	private BlockValue layout;

	public LocatedElement(Node10 parent)
		: base(parent)
	{
	}

	/// <summary>
	/// Resolves the base URI from the PR_BASE_DIR property against the engine's base URI. This
	/// happens before the base reads its own state.
	/// </summary>
	public override void ReadIdentity(ParseContext state)
	{
		string text = state.alau(PropertyId.PR_BASE_DIR).__n0e0ca680fc98242befd8ef07();
		baseUri = ajwn().GetEngineLoader().__nd0147e41760a9a1212bc6e3c().ResolveUri(ajwn().GetBaseUri(), text);
		base.ReadIdentity(state);
	}

	internal override void RegisterIdentity()
	{
		base.RegisterIdentity();
		__n9b823cb2a60f4f427c8a53f5().__n3fa5a8260865c42567e07e88(this);
		__nae3b982c77d919d21e4f6715().fyyu().dbvt(this);
	}

	/// <summary>
	/// With no child, "imageWidth" is passed to ajww before the unregister call that runs in both
	/// cases.
	/// </summary>
	internal override void Detach()
	{
		if (firstChild == null)
		{
			ajww("imageWidth");
		}
		__n9b823cb2a60f4f427c8a53f5().__n0075db5114f30e4928e4b48c(this);
	}

	/// <summary>
	/// Key "Bm" always goes to ajwv. Any other key is forwarded as an EndpointAddress only when a
	/// child exists, and is dropped otherwise.
	/// </summary>
	internal override void HandleCommand(IViewportInfo state, string key, string str)
	{
		if ("Bm".Equals(key))
		{
			ajwv(state, key, str);
		}
		else if (firstChild != null)
		{
			ajwt(state, new EndpointAddress(key, null, str));
		}
	}

	public override string __n3fabb84777053298af0acb1f()
	{
		return "XFormImage";
	}

	public override int GetKindCode()
	{
		return 37;
	}

	/// <summary>
	/// Measures only once. Later calls return the cached offset and layout even if they pass
	/// another width. The width is used for both coordinates of the Point, and the cast throws
	/// unless firstChild is an XmlElementBuilder.
	/// </summary>
	private void EnsureMeasured(int askedWidth)
	{
		if (!measured)
		{
			XmlElementBuilder builder = (XmlElementBuilder)(object)firstChild;
			offset = builder.GetLocation(new Point(askedWidth, askedWidth), baseUri);
			layout = builder.GetDefaultContext();
			measured = true;
		}
	}

	private void EnsureMeasured()
	{
		EnsureMeasured(0);
	}

	public override int GetXOffset(int askedWidth)
	{
		EnsureMeasured(askedWidth);
		// Offsets are scaled by 1000 and truncated, so an X of 1.2345 gives 1234. An empty offset
		// gives 0.
		if (!offset.IsEmpty)
		{
			return (int)(offset.X * 1000f);
		}
		return 0;
	}

	public override int GetYOffset(int askedWidth)
	{
		EnsureMeasured(askedWidth);
		if (!offset.IsEmpty)
		{
			return (int)(offset.Y * 1000f);
		}
		return 0;
	}

	public override int GetXOffset()
	{
		return GetXOffset(0);
	}

	public override int GetYOffset()
	{
		return GetYOffset(0);
	}

	/// <summary>
	/// If no offset getter ran first, this measures with width 0, and that choice then fixes the
	/// cached offsets too.
	/// </summary>
	public override BlockValue GetLayout()
	{
		EnsureMeasured();
		return layout;
	}

	internal override void AddChild(Node10 h)
	{
		base.AddChild(h);
	}

	/// <summary>
	/// Same cast as in measuring: it throws InvalidCastException if the first child is another
	/// type.
	/// </summary>
	public XmlElementBuilder GetHost()
	{
		return (XmlElementBuilder)(object)firstChild;
	}
}
internal sealed class TextValue : NumberFormatterBase
{
	private string text;

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return "sh";
	}

	public string GetText()
	{
		return text;
	}

	public void SetText(string A_0)
	{
		text = A_0;
	}

	/// <summary>
	/// Stores everything after the first character, so "Xabc" stores "abc". This throws on an empty
	/// or null string, and it always returns 0.
	/// </summary>
	public override int __nffe9dc188f2578eaab895e81(string A_0)
	{
		text = A_0.Substring(1);
		return 0;
	}

	/// <summary>
	/// Resolves an encoding from the stored text and applies it to the context, with the flag set
	/// to true.
	/// </summary>
	public override void Accept(IGraphicsContext3 A_0)
	{
		Encoding encoding = ColorConverter.GetEncoding(text);
		A_0.SetEncoding(encoding, true);
	}

	/// <summary>
	/// Rebuilds the form that parsing strips: the default label, "sh", then the text.
	/// </summary>
	public override string ToString()
	{
		return NumberFormatterBase.DefaultLabel + "sh" + text;
	}
}
internal abstract class PogFactory
{
    /// <summary>
    /// A shared NullSinkProvider instance, created once on first use of the type.
    /// </summary>
    public static readonly PogFactory Default = new NullSinkProvider();

    public abstract LazyHelperBase Create();

    public abstract LazyHelperBase Create(string p0);
}
internal sealed class CounterWrapper : Pair6
{
	private int pageNumber;

	/// <summary>
	/// The base is given 1 and 1 whatever the page number is.
	/// </summary>
	public CounterWrapper(int iPageNumber)
		: base(1, 1)
	{
		pageNumber = iPageNumber;
	}

	public int GetValue()
	{
		return pageNumber;
	}
}
internal sealed class PrefixedResolver : LocalizedParser
{
	/// <summary>
	/// StartsWith(string) without a comparison argument uses culture-sensitive comparison. Either
	/// of the two prefixes is accepted.
	/// </summary>
	public override bool CanParse(string prefix)
	{
		if (!prefix.StartsWith("application/vnd.ms-excel"))
		{
			return prefix.StartsWith("application/xml");
		}
		return true;
	}

	public override ParseResult Parse(string uri)
	{
		string text = null;
		string text2 = null;
		// Splitting is skipped when the source flag is set, and in that case both parts stay null.
		if (!Source.__n60636f7c33b35b6c8b30c003())
		{
			RtfParser.SplitControlWord(uri, out text, out text2);
		}
		List<ParseResult> list = LayoutUtils.GetChildrenOrSelf(Context.__na1c973718814e21c3ec99319("application/xml"));
		if (!Source.__nb764e16f18369f220e1be9e8())
		{
			Context.__n67206bf16080d96ac3d76d42(list);
		}
		// With any results, returns the provider's single result built from all of them. Otherwise
		// the trimmed second part goes to the handler, and null is returned.
		if (list.Count > 0)
		{
			return SharedState.GetInstance().GetProvider().__ncb72f4f1a6b4b3731fb84a88(list.ToArray());
		}
		__n323eae652a9aad5cdad4f7da(LayoutUtils.TrimAfterMarker(text2));
		return null;
	}

	/// <summary>
	/// Registers under both media types. Dictionary.Add throws ArgumentException if either key is
	/// already present.
	/// </summary>
	internal override void __n4deed728285d7e8fddd012cd(Dictionary<string, LocalizedParser> dictionary)
	{
		dictionary.Add("application/vnd.ms-excel", this);
		dictionary.Add("application/xml", this);
	}
}
/// <summary>
/// Default depth-first walk: each Visit goes to the matching VisitChildren. Subclasses override one
/// overload to act on a node kind and can call base to keep descending.
/// </summary>
internal abstract class RecursiveVisitor : IVisitor7
{
	public virtual void Visit(ExpressionList cf)
	{
		VisitChildren(cf);
	}

	public virtual void Visit(ScopeTable eg)
	{
		VisitChildren(eg);
	}

	/// <summary>
	/// Named references are leaves, so nothing below them is visited.
	/// </summary>
	public virtual void Visit(NamedReference3 cs)
	{
	}

	public virtual void Visit(CompositeExpression me)
	{
		VisitChildren(me);
	}

	public virtual void Visit(Block sf)
	{
		VisitChildren(sf);
	}

	/// <summary>
	/// Visits the key before the value, so overrides see each pair in that order.
	/// </summary>
	protected virtual void VisitPair(Expression3 z, Expression3 value)
	{
		z.__n8434553e4cedd6c23429b2a2(this);
		value.__n8434553e4cedd6c23429b2a2(this);
	}

	protected virtual void VisitChildren(ExpressionList gs)
	{
		foreach (ScopeTable item in gs.Items())
		{
			item.Accept(this);
		}
	}

	protected virtual void VisitChildren(ScopeTable ih)
	{
		// A scope with no store is a leaf.
		if (ih.GetStore() != null)
		{
			ih.GetStore().__n8434553e4cedd6c23429b2a2(this);
		}
	}

	protected virtual void VisitChildren(CompositeExpression cc)
	{
		foreach (Expression3 item in cc.GetItems())
		{
			item.__n8434553e4cedd6c23429b2a2(this);
		}
	}

	protected virtual void VisitChildren(Block kn)
	{
		foreach (KeyValuePair<Expression3, Expression3> item in kn.deft())
		{
			VisitPair(item.Key, item.Value);
		}
	}
}
internal sealed class PlainAdapter : ContainerNode2
{
	/// <summary>
	/// Returns a new instance on every call instead of a shared one.
	/// </summary>
	internal override ConfigNode ParentNode()
	{
		return new PlainAdapter();
	}

	internal static string GetDisplayName()
	{
		return "/annots";
	}

	internal override string __nb54bbfe4de0a2a37b40b0702()
	{
		return GetDisplayName();
	}

	/// <summary>
	/// A new one-element array on each call, so callers may change it without affecting later
	/// calls.
	/// </summary>
	internal override string[] GetChildNames()
	{
		return new string[1] { "/ctrl" };
	}
}
