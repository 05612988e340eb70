/*
 * Groups several independent internal types that plug into base classes and interfaces from the
 * wider program. ResourceLoader3 does no work itself: each of its methods, apart from the instance
 * accessors, hands its call to the object from EmbeddedResourceLoader.GetInstance(), passing
 * GetResourceStream(), a fixed key string and its arguments, then casts what comes back. The other
 * types are small overrides (a stroke rule, a dash-style resolver, a filter, a field evaluator, a
 * conditional property writer and an entry rewriter), a lazy adapter over an IMaybe source, a tree
 * node with lazily built caches, and a length-first string comparer. Only the adapter and the tree
 * node keep state between calls.
 */
using System;
using System.IO;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Reflection;
using System.Collections.Generic;

/// <summary>
/// Instance methods put this first in the argument array, ahead of their own parameters.
/// Value-returning methods cast the forwarded object, so a result of another type throws
/// InvalidCastException, and a null result for the bool methods throws NullReferenceException on
/// unboxing.
/// </summary>
internal sealed class ResourceLoader3 
{
	private bool initialized;
	internal static bool enabled;
	internal string[] resourceNames;
	internal string resourceKey;
	internal DateTime startDate;
	internal DateTime endDate;
	internal Configuration configuration;
	/// <summary>
	/// Set only through SetInstance; GetInstance returns null until that has been called.
	/// </summary>
	private static ResourceLoader3 instance;
	internal static StringCollection<string> PrimaryStrings;
	internal static StringCollection<string> SecondaryStrings;
	private static StringCollection<string> TertiaryStrings;
	internal static readonly NameValuePair[] DefaultPairs;
	/// <summary>
	/// Runs once before the type is first used and forwards with no arguments.
	/// </summary>
	static ResourceLoader3()
	{
		EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "e9H7`IsueL", null);
	}
	internal void Initialize(string p0, Assembly p1, bool p2)
	{
		EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "6$[a#Isufo", new object[] { this, p0, p1, p2 });
	}
	internal void Initialize(string p0, Assembly p1)
	{
		EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "gNe'hIsufk", new object[] { this, p0, p1 });
	}
	internal static void Bootstrap()
	{
		EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "+F&0VIsuhE", null);
	}
	private static Stream OpenResource(string p0, Assembly p1)
	{
		return (Stream)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "i-BTmIsuf1", new object[] { p0, p1 });
	}
	internal void Initialize(Stream p0)
	{
		EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "Uj761Isuem", new object[] { this, p0 });
	}
	internal static Configuration LoadConfig()
	{
		return (Configuration)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), ":O.51Isuh\"", null);
	}
	internal static Configuration LoadDefaults()
	{
		return (Configuration)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "E-Z_RIsugg", null);
	}
	internal bool Validate(Stream p0)
	{
		return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "l$7Q!IsugK", new object[] { this, p0 });
	}
	internal static string ResolveText(string p0)
	{
		return (string)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "^3P!KIsug#", new object[] { p0 });
	}
	internal static bool Matches(string p0, string p1)
	{
		return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "Y'tY@Isufh", new object[] { p0, p1 });
	}
	internal static bool Matches(string p0, string p1, LoadOptions p2)
	{
		return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "6[j<*IsufR", new object[] { p0, p1, p2 });
	}
	internal static bool Matches(byte[] p0, byte[] p1, string p2)
	{
		return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "jF2B!IsufF", new object[] { p0, p1, p2 });
	}
	private static Stream OpenResource(string p0, Assembly p1, bool p2)
	{
		return (Stream)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "ms]P,IsufA", new object[] { p0, p1, p2 });
	}
	private static string FindResourceName(string p0, Assembly p1)
	{
		return (string)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "D16bTIsuf7", new object[] { p0, p1 });
	}
	private static string GetAssemblyKey(Assembly p0)
	{
		return (string)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "I\"$?cIsuf\"", new object[] { p0 });
	}
	private static Stream OpenManifestStream(Assembly p0, string p1)
	{
		return (Stream)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "SUPj/Isuei", new object[] { p0, p1 });
	}
	private static Stream OpenStream(string p0)
	{
		return (Stream)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "[=3CGIsuee", new object[] { p0 });
	}
	internal static StringCollection<string> BuildList(string p0, LoadOptions p1)
	{
		return (StringCollection<string>)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "S:5a.IsueZ", new object[] { p0, p1 });
	}
	private static XmlNodeList SelectNodes(string p0)
	{
		return (XmlNodeList)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "G(+^]IsuhF", new object[] { p0 });
	}
	internal static LoadOptions ParseOptions(string p0)
	{
		return (LoadOptions)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "S:5a.Isuh@", new object[] { p0 });
	}
	private static bool IsValidName(string p0)
	{
		return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "2L]prIsuh8", new object[] { p0 });
	}
	private static bool IsKnownName(string p0)
	{
		return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "Wd]5<Isuh:", new object[] { p0 });
	}
	internal static ResourceLoader3 GetInstance()
	{
		return instance;
	}
	internal static void SetInstance(ResourceLoader3 p0)
	{
		instance = p0;
	}
	/// <summary>
	/// Both fields are fixed when the pair is built.
	/// </summary>
	internal struct NameValuePair 
	{
		internal readonly string Name;
		internal readonly string Value;
		internal NameValuePair(string p0, string p1)
		{
			this.Name = p0;
			this.Value = p1;
		}
	}
}

internal sealed class OddValueRule : RuleBase 
{
	/// <summary>
	/// The default of -1 is not positive, so Evaluate turns the stroke off until a value is parsed
	/// or set.
	/// </summary>
	private int number = -1;
	public OddValueRule()
	{
	}
	public int GetValue()
	{
		return this.number;
	}
	public void SetValue(int p0)
	{
		this.number = p0;
	}
	public override string __ne34ee7ea526dfee6c9888c13()
	{
		return StringTable.agcb(1670611048);
	}
	/// <summary>
	/// Reads only the character at index 1, as a single digit: "x3" gives 3. A string shorter than
	/// two characters throws IndexOutOfRangeException, and a non-digit there makes int.Parse throw
	/// FormatException. The method returns 0 on every path that does not throw.
	/// </summary>
	public override int __na83644ba6cfbed952f84751e(string p0)
	{
		this.number = int.Parse(p0[1].ToString());
		return 0;
	}
	/// <summary>
	/// The stroke is on only for positive odd numbers: 3 gives true, while 4, 0 and -1 give false.
	/// </summary>
	public override void Evaluate(IGraphicsContext2 p0)
	{
		if (this.number > 0)
		{
			if (this.number % 2 == 1)
			{
				p0.SetStroke(true);
				return;
			}
		}
		p0.SetStroke(false);
	}
	public override string ToString()
	{
		// Builds the text by replacing a placeholder in a table template with the current number.
		return RuleBase.buvj + StringTable.agcb(1670611047).Replace(StringTable.agcb(1671167595), this.number.ToString());
	}
}


/// <summary>
/// Walks an IMaybe source one item at a time, casting each raw item to ResolvedObject and caching
/// the node derived from it. The constructor prefetches the first item, so hasCurrent matches the
/// source straight away.
/// </summary>
internal class CachedResolver<T0> : IMaybe<ResolvedObject> where T0: class
{
	private IMaybe<T0> source;
	private T0 current;
	private ILayoutNode resolved;
	private bool hasCurrent;
	public CachedResolver(IMaybe<T0> p0)
	{
		this.source = p0;
		this.Advance();
	}
	public ILayoutNode Resolve()
	{
		// The node is computed at most once per cached value; a null current item leaves it null.
		if (this.resolved == null && (object)this.current != null)
		{
			this.resolved = this.ConvertToValue((object)this.current);
			this.hasCurrent = true;
		}
		return this.resolved;
	}
	protected virtual ILayoutNode ConvertToValue(object p0)
	{
		return this.ToTarget(p0).fxsa();
	}
	/// <summary>
	/// Any item that is not a ResolvedObject throws ArgumentException here, and Resolve, TryUpdate
	/// and Unwrap let that exception pass through.
	/// </summary>
	protected virtual ResolvedObject ToTarget(object p0)
	{
		ResolvedObject resolvedObject = p0 as ResolvedObject;
		if (resolvedObject != null)
		{
			return resolvedObject;
		}
		throw new ArgumentException(StringTable.agcb(1669982169));
	}
	private void Advance()
	{
		// When another item exists, resolved is kept from earlier items rather than cleared. The
		// next TryUpdate therefore compares the new item's node with the earlier node.
		if (this.source.IsPresent())
		{
			this.hasCurrent = true;
			this.current = this.source.Unwrap();
			return;
		}
		this.Reset2();
	}
	/// <summary>
	/// Example: items A and B both convert to node N, so resolved stays N and the result is true.
	/// If C converts to a different non-null node M, the state is cleared and the result is false,
	/// which ends the sequence. A null node never ends it.
	/// </summary>
	protected virtual bool TryUpdate()
	{
		ILayoutNode node = this.ConvertToValue((object)this.current);
		if (this.resolved == null)
		{
			this.resolved = node;
		}
		else if (!object.ReferenceEquals((object)this.resolved, (object)node) && node != null)
		{
			this.hasCurrent = false;
			this.resolved = null;
			return false;
		}
		return true;
	}
	protected void Reset2()
	{
		this.hasCurrent = false;
		this.current = default(T0);
		this.resolved = null;
	}
	/// <summary>
	/// Not a pure query: it recomputes the node and can end the sequence through TryUpdate.
	/// </summary>
	public bool IsPresent()
	{
		if (this.hasCurrent)
		{
			return this.TryUpdate();
		}
		return false;
	}
	/// <summary>
	/// Converts the current item before advancing, so the caller gets the item that IsPresent just
	/// checked.
	/// </summary>
	public virtual ResolvedObject Unwrap()
	{
		if (this.hasCurrent)
		{
			ResolvedObject resolvedObject = this.ToTarget((object)this.current);
			this.Advance();
			return resolvedObject;
		}
		throw new InvalidOperationException(StringTable.agcb(1669982093));
	}
	/// <summary>
	/// After the end has been reached this returns default(T0), which is null.
	/// </summary>
	public object GetRawItem()
	{
		return this.current;
	}
	/// <summary>
	/// The sequence cannot be restarted; callers must build a new resolver.
	/// </summary>
	public void Reset()
	{
		throw new NotSupportedException(StringTable.agcb(1669982111));
	}
}


internal sealed class ItemFilter : FilterBase2 
{
	public override bool MatchesCondition(ItemContext p0)
	{
		// Matches only when the first check on the context holds and the kind reached through the
		// call chain equals ActiveState.dawv; every other case is false.
		if (p0.bcee().bjtw())
		{
			return p0.bcei().fmqe().agkd().feng() == NodeKindTable.ActiveState.dawv;
		}
		return false;
	}
	public override void Finish(ItemContext p0)
	{
		p0.bcee().bjty().ccwa();
	}
}


internal sealed class DashedLine : StrokeBase 
{
	public DashStyle Style;
	/// <summary>
	/// Table string searched by ResolveDashStyle to tell listed style names from other values.
	/// </summary>
	private string knownStyles = StringTable.agcb(1671065221);
	public DashedLine(string p0, Context2 p1) : base(p0, p1)
	{
		this.bnzj = StringTable.agcb(1671145677);
		this.Style = DashStyle.Solid;
		this.bnzp = false;
	}
	public override void ResolveDashStyle()
	{
		// The name is wrapped on both sides with the same table string before it is tested against
		// knownStyles. Values that fail this test become Custom.
		if (StringUtils.aylg(this.knownStyles, StringTable.agcb(1671156949) + this.bnzk + StringTable.agcb(1671156949), true))
		{
			string value = this.bnzk;
			if (value == StringTable.agcb(1671155638))
			{
				this.Style = DashStyle.Custom;
			}
			else if (value == StringTable.agcb(1671145703))
			{
				this.Style = DashStyle.Dot;
			}
			else if (value == StringTable.agcb(1671145714))
			{
				this.Style = DashStyle.Dash;
			}
			else if (value == StringTable.agcb(1671145677))
			{
				this.Style = DashStyle.Solid;
			}
			else if (value == StringTable.agcb(1671145689))
			{
				this.Style = DashStyle.Custom;
			}
			else if (value == StringTable.agcb(1671145684))
			{
				this.Style = DashStyle.Custom;
			}
			else if (value == StringTable.agcb(1671145614))
			{
				this.Style = DashStyle.Custom;
			}
			else
			{
				this.Style = DashStyle.Solid;
			}
		}
		else
		{
			this.Style = DashStyle.Custom;
		}
		// Called after Style is set, so the base class sees the resolved style.
		base.ResolveDashStyle();
	}
	protected override string GetKeyPrefix()
	{
		return StringTable.agcb(1671142816);
	}
}

internal sealed class PropertySerializer : WriterBase, IFinalizable 
{
	private LayoutOptions2 options;
	private OwnerContext owner;
	public PropertySerializer(OwnerContext p0, LayoutOptions2 p1, OutputSink p2) : base(p2)
	{
		this.options = p1;
		this.owner = p0;
	}
	/// <summary>
	/// Writes each option only when it differs from its default. Empty strings, 0.039625, 7, 1, -1,
	/// 0 and 0.06 are skipped, so fdko() = 7 writes nothing while 8 is written with 10. The writes
	/// happen in a fixed order.
	/// </summary>
	public void Finish()
	{
		LayoutOptions2 layoutOptions = this.options;
		if (layoutOptions.fdjz().Length != 0)
		{
			this.agxt(layoutOptions.fdjz(), 6, false);
		}
		if (layoutOptions.fdkc().Length != 0)
		{
			this.agxt(layoutOptions.fdkc(), 7, false);
		}
		if (layoutOptions.fdke().Length != 0)
		{
			this.agxt(layoutOptions.fdke(), 8, false);
		}
		if (layoutOptions.fdkg().Length != 0)
		{
			this.agxt(layoutOptions.fdkg(), 9, false);
		}
		// Exact double comparison: any value not exactly equal to the default, even a tiny
		// difference, is written.
		if (layoutOptions.fdkm() != 0.039625)
		{
			this.agxr(layoutOptions.fdkm(), 9, true);
		}
		if (layoutOptions.fdko() != 7)
		{
			this.agxr(layoutOptions.fdko(), 10, true);
		}
		if (layoutOptions.fdkq() != 1)
		{
			this.agxr(layoutOptions.fdkq(), 11, true);
		}
		if (layoutOptions.fdks() != -1)
		{
			this.agxq(layoutOptions.fdks(), 10, false);
		}
		if (layoutOptions.fdku() != -1)
		{
			this.agxq(layoutOptions.fdku(), 11, false);
		}
		if (layoutOptions.fdki().Length != 0)
		{
			this.agxt(layoutOptions.fdki(), 12, true);
		}
		if (layoutOptions.fdkk().Length != 0)
		{
			this.agxt(layoutOptions.fdkk(), 13, true);
		}
		if (layoutOptions.fdkw())
		{
			this.agxu(layoutOptions.fdkw(), 14, true);
		}
		if (layoutOptions.fdky() != 0)
		{
			this.agxq(layoutOptions.fdky(), 17, true);
		}
		if (layoutOptions.fdla() != 0.06)
		{
			this.agxr(layoutOptions.fdla(), 18, true);
		}
		if (layoutOptions.fdlc() != 0)
		{
			this.agxq(layoutOptions.fdlc(), 19, true);
		}
		if (layoutOptions.fdlg() != 0)
		{
			this.agxq(layoutOptions.fdlg(), 20, false);
		}
		if (layoutOptions.fdli() != 0)
		{
			this.agxq(layoutOptions.fdli(), 21, false);
		}
		// Here the condition is only that the owner's value is non-null; fdle() is written
		// whatever its value.
		if (this.owner.aukw() != null)
		{
			this.agxq(layoutOptions.fdle(), 19, false);
		}
	}
}


internal sealed class EntryFormatter : EntryFormatterBase 
{
	public override void AppendEntry(string p0, string p1, int p2, int p3, string p4, bool p5)
	{
		string text = p1;
		string text2 = p4;
		// Only this one entry type is rewritten; every other entry reaches the base call
		// unchanged.
		if (p1 == StringTable.agcb(1670522238))
		{
			// Keeps the part of one table string before its first '|', then adds a separator
			// string and the original text. If that table string had no '|', IndexOf would return
			// -1 and Substring would throw ArgumentOutOfRangeException.
			text2 = StringTable.agcb(1670522359).Substring(0, StringTable.agcb(1670522359).IndexOf('|')) + StringTable.agcb(1671014133) + p4;
			text = StringTable.agcb(1670522247);
		}
		base.AppendEntry(p0, text, p2, p3, text2, p5);
	}
}

internal sealed class ComputedField : Component 
{
	/// <summary>
	/// p0 must not be null, because ComputeValue calls Equals on it.
	/// </summary>
	public ComputedField(string p0, Context2 p1)
	{
		this.bnzk = p0;
		this.bnzi = p1;
		this.bnzn = true;
		this.bnzj = StringTable.agcb(1671127971);
		this.bnzq = true;
	}
	public override void __n0f79fed8ccd607a71bbfe9c4(Context2 p0)
	{
	}
	public override void ComputeValue()
	{
		// The default text stays as the result unless the expression check below passes.
		this.bnzl = this.bnzj;
		if (this.bnzk.Equals(StringTable.agcb(1671146341)))
		{
			// The replacement is stored back into bnzk, so later calls work on the replaced text.
			this.bnzk = ExpressionHelper.brzr(this.bnzi.gcaz, StringTable.agcb(1671147602));
		}
		if (ExpressionHelper.bsaz(this.bnzk))
		{
			this.bnzl = Convert.ToString(ValueEvaluator.epzn(this));
		}
	}
}


/// <summary>
/// Node lists, components and properties are built on first request and then reused. Nothing in the
/// class clears them, so changes made to the tree afterwards are not reflected.
/// </summary>
internal sealed class ElementNode : NodeBase2, IDocumentTree, INode2, ITreeNode 
{
	private ElementNameMap<string, string> properties;
	private ElementNameMap<int, IRunCollection> runs;
	private ElementNameMap<string, IDocumentNode4> nodesByName;
	private System.Collections.Generic.List<IDocumentNode4> nodeList;
	private System.Collections.Generic.List<IComponent> children;
	public ElementNameMap<string , string > GetProperties()
	{
		if (this.properties == null)
		{
			this.properties = new ElementNameMap<string, string>();
			if (this.GetOwner().GetAttributes().__nfbb0dbb89686737b6c5a7a0a(StringTable.agcb(1670527071)))
			{
				// Properties come only from the attribute group under one table key; each value is
				// stored as its ToString() text.
				foreach (var current in this.GetOwner().GetAttributes()[StringTable.agcb(1670527071)].GetAttributes())
				{
					this.properties.Add(current.Key, current.Value.ToString());
				}
			}
		}
		return this.properties;
	}
	private IRunCollection CreateRunCollection(IDocumentObject p0)
	{
		return new TermWrapper(p0, this);
	}
	private IDocumentNode4 FindNodeFor(IDocumentObject p0)
	{
		// Returns null when there is no object or no previous sibling, and does not fall back to
		// the wrapper that FindNode creates.
		if (p0 == null)
		{
			return null;
		}
		IDataCursor cursor = p0.GetPreviousSibling();
		if (cursor == null)
		{
			return null;
		}
		return this.FindNode(cursor);
	}
	public System.Collections.Generic.List<IDocumentNode4> GetNodeList()
	{
		if (this.nodeList == null)
		{
			this.nodeList = new System.Collections.Generic.List<IDocumentNode4>();
			ElementNode.CollectNodes(this.nodeList, this);
		}
		return this.nodeList;
	}
	public System.Collections.Generic.List<IComponent> GetChildren5()
	{
		if (this.children == null)
		{
			this.children = new System.Collections.Generic.List<IComponent>();
			ElementNode.CollectComponents(this.children, this);
		}
		return this.children;
	}
	public IDocumentNode4 FindNode(IDataCursor p0)
	{
		// Falls back to a fresh ElementWrapper around the cursor when no collected node matches.
		IDocumentNode4 result = new ElementWrapper(p0);
		foreach (IDocumentNode4 current in this.GetNodeList())
		{
			// Linear scan in which the first match wins. CollectNodes only adds nodes whose owner
			// has a previous sibling, so that call never returns null here.
			if (current.GetOwner().GetPreviousSibling().__nf04cc7497d425ad263463676() == p0.__nf04cc7497d425ad263463676())
			{
				result = current;
				break;
			}
		}
		return result;
	}
	private static void CollectNodes(System.Collections.Generic.List<IDocumentNode4> p0, ITreeNode p1)
	{
		// Depth-first and pre-order: a node is added before its descendants, and the search keeps
		// descending even into nodes that are not added.
		foreach (ITreeNode current in p1.GetChildren())
		{
			if (current is IDocumentNode4)
			{
				if (current.GetOwner().GetPreviousSibling() != null)
				{
					p0.Add(current as IDocumentNode4);
				}
			}
			ElementNode.CollectNodes(p0, current);
		}
	}
	private static void CollectComponents(System.Collections.Generic.List<IComponent> p0, ITreeNode p1)
	{
		// Same walk as CollectNodes but without the sibling filter, so every IComponent at any
		// depth is added.
		foreach (ITreeNode current in p1.GetChildren())
		{
			if (current is IComponent)
			{
				p0.Add(current as IComponent);
			}
			ElementNode.CollectComponents(p0, current);
		}
	}
}

internal sealed class LengthThenOrdinalComparer : IComparer<string> 
{
	/// <summary>
	/// Shorter strings sort first: "B" comes before "ab". Null arguments throw
	/// NullReferenceException.
	/// </summary>
	public int Compare(string p0, string p1)
	{
		int num = p0.Length.CompareTo(p1.Length);
		if (num == 0)
		{
			// Equal lengths are compared ordinally after culture-sensitive upper-casing. "abc"
			// comes before "ABD", and "ab" and "AB" compare equal.
			return string.CompareOrdinal(p0.ToUpper(), p1.ToUpper());
		}
		return num;
	}
}
