/*
 * Holds several small internal types: a group container that sets a line width around its
 * children, an element wrapper over ElementData, a count-threshold rule, a resource loader whose
 * members forward to a shared host object, an accumulator, plane geometry helpers, a
 * prefix-triggered handler, a keyword resolver and a selector matcher. The selector matcher is the
 * largest part. A selector is a singly linked chain of Filter objects joined through next. Simple
 * filters test the current element in the shared MatchContext. Combinator filters take a second
 * context, point it at a related element and hand it down the chain.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Text;
using System.Xml;

/// <summary>
/// Container whose children are all GroupNode instances. Writing sets a line width first and clips
/// after the last child.
/// </summary>
internal sealed class ScaledContainer : ElementNode6
{
	/// <summary>
	/// Fixed at construction and handed to SetLineWidth at the start of every WriteTo.
	/// </summary>
	private readonly float lineWidth;

	internal ScaledContainer(float a)
	{
		lineWidth = a;
	}

	internal override void Adopt(ElementNode6 a)
	{
		// Any other node type is rejected before base.Adopt runs, so every child enumerated in
		// WriteTo and Arrange is a GroupNode.
		if (!(a is GroupNode))
		{
			throw new ArgumentException(StringTable2.GetString2(2122278142));
		}
		base.Adopt(a);
	}

	internal override void WriteTo(IContentWriter2 a)
	{
		ElementNode6 child = default(ElementNode6);
		// The line width is set before any child writes, so every child is drawn under it; Clip
		// runs only once the last child has written.
		a.SetLineWidth(lineWidth, fpjz());
		foreach (ElementNode6 item in this)
		{
			child = item;
			child.WriteTo(a);
		}
		a.Clip();
	}

	internal override void Arrange(ref Bounds a, ref LayoutContext2 b)
	{
		ElementNode6 child = default(ElementNode6);
		// Each child gets the same bounds and context by reference, in enumeration order, so
		// changes one child makes to them are seen by the next.
		foreach (ElementNode6 item in this)
		{
			child = item;
			child.Arrange(ref a, ref b);
		}
	}
}
/// <summary>
/// Keeps a hidden flag and a read-only flag itself; key, value and label live in one ElementData
/// and are reached through GetData.
/// </summary>
internal abstract class ElementBase3
{
	private bool hidden;

	/// <summary>
	/// Only the two-argument constructor sets this, and there is no public setter, so it never
	/// changes after construction.
	/// </summary>
	private bool readOnly;

	private ElementData data;

	/// <summary>
	/// Built without a value, the element is read-only.
	/// </summary>
	protected ElementBase3(string a, FilePath b)
	{
		SetData(new ElementData(a, b));
		SetReadOnly(true);
	}

	/// <summary>
	/// Built with a value, the value is stored and readOnly keeps its default of false.
	/// </summary>
	protected ElementBase3(string a, FilePath b, ElementValue c)
	{
		SetData(new ElementData(a, b));
		SetValue(c);
	}

	public FilePath GetKey()
	{
		return GetData().fnxu();
	}

	public ElementValue GetValue()
	{
		return GetData().fnxq();
	}

	public void SetValue(ElementValue a)
	{
		GetData().fnxr(a);
	}

	public FilePath GetLabel()
	{
		return GetData().fnxy();
	}

	public bool IsHidden()
	{
		return hidden;
	}

	public void SetHidden(bool a)
	{
		hidden = a;
	}

	public bool IsReadOnly()
	{
		return readOnly;
	}

	private void SetReadOnly(bool a)
	{
		readOnly = a;
	}

	public ElementData GetData()
	{
		return data;
	}

	private void SetData(ElementData a)
	{
		data = a;
	}

	/// <summary>
	/// Copies the hidden flag and, through fnya, the data of the other element; readOnly is not
	/// copied, so this element keeps its own.
	/// </summary>
	public void CopyFrom(ElementBase3 a)
	{
		SetHidden(a.IsHidden());
		GetData().fnya(a.GetData());
	}
}
/// <summary>
/// Rule that accepts a collection only when it holds at least minCount items.
/// </summary>
internal sealed class CountThresholdRule : ResourceDictionary.RuleBase<ITextRun, Result>
{
	private int minCount = 50;

	public CountThresholdRule(ResourceDictionary a)
		: base(a)
	{
	}

	public int GetMinCount()
	{
		return minCount;
	}

	public void SetMinCount(int a)
	{
		minCount = a;
	}

	/// <summary>
	/// With the default of 50, a collection of 49 items fails and one of 50 passes; a minCount of
	/// zero or below lets an empty collection pass.
	/// </summary>
	protected override bool MeetsThreshold(ItemCollection<ITextRun, Result> a)
	{
		return a.Count >= minCount;
	}
}
/// <summary>
/// Apart from GetInstance and SetInstance, every member forwards to ResourceHost.brxg(), passing
/// ResourceHost.brxe(), a fixed string key and an argument array. Instance members put this first
/// in the array, and members without arguments pass null.
/// </summary>
internal sealed class ResourceLoader2
{
	/// <summary>
	/// Immutable pair of strings, both set only by the constructor.
	/// </summary>
	internal struct NamePair
	{
		internal readonly string Key;

		internal readonly string Value;

		internal NamePair(string a, string b)
		{
			Key = a;
			Value = b;
		}
	}

	private bool initialized;

	internal string[] resourceNames;

	internal string location;

	internal DateTime loadedAt;

	internal DateTime expiresAt;

	internal Resource resource;

	/// <summary>
	/// Single shared loader; the shown code reads and writes it only through GetInstance and
	/// SetInstance.
	/// </summary>
	private static ResourceLoader2 instance;

	internal static ResourceList<string> loadedStrings;

	internal static ResourceList<string> cachedStrings;

	internal static readonly NamePair[] entries;

	/// <summary>
	/// Runs once, before the first static member is used or the first instance is created, and
	/// forwards with no arguments.
	/// </summary>
	static ResourceLoader2()
	{
		ResourceHost.brxg().acbz(ResourceHost.brxe(), "kJtQ[_ns6!", null);
	}

	internal void Initialize(string a, Assembly b, bool c)
	{
		// acbz is used where no result is needed; the value-returning members below call ackn and
		// cast its object result, so a result of another type throws InvalidCastException.
		ResourceHost.brxg().acbz(ResourceHost.brxe(), "GK7\\@_ns6\"", new object[] { this, a, b, c });
	}

	internal void Initialize(string a, Assembly b)
	{
		ResourceHost.brxg().acbz(ResourceHost.brxe(), "aN)9<_ns6#", new object[] { this, a, b });
	}

	internal static void Warmup()
	{
		ResourceHost.brxg().acbz(ResourceHost.brxe(), "XiJE!_ns6\"", null);
	}

	private static Stream OpenStream(string a, Assembly b)
	{
		return (Stream)ResourceHost.brxg().ackn(ResourceHost.brxe(), "XiJE!_ns5:", new object[] { a, b });
	}

	internal void Initialize(Stream a)
	{
		ResourceHost.brxg().acbz(ResourceHost.brxe(), "%*-?*_ns5<", new object[] { this, a });
	}

	internal static Resource GetResource()
	{
		return (Resource)ResourceHost.brxg().ackn(ResourceHost.brxe(), "bJ_B<_ns7P", null);
	}

	internal static Resource GetDefaultResource()
	{
		return (Resource)ResourceHost.brxg().ackn(ResourceHost.brxe(), "Wl2lp_ns7Q", null);
	}

	internal bool Validate(Stream a)
	{
		return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "$,jg$_ns7R", new object[] { this, a });
	}

	internal static string ReadString(string a)
	{
		return (string)ResourceHost.brxg().ackn(ResourceHost.brxe(), "%E-6(_ns7e", new object[] { a });
	}

	internal static bool Matches(string a, string b)
	{
		return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "9uP#h_ns7f", new object[] { a, b });
	}

	internal static bool Matches(string a, string b, string c)
	{
		return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "_o0O4_ns6I", new object[] { a, b, c });
	}

	internal static bool Matches(byte[] a, byte[] b, string c)
	{
		return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "Nl8oT_ns6V", new object[] { a, b, c });
	}

	private static Stream OpenStream(string a, Assembly b, bool c)
	{
		return (Stream)ResourceHost.brxg().ackn(ResourceHost.brxe(), "mDQu^_ns6`", new object[] { a, b, c });
	}

	private static string ResolveName(string a, Assembly b)
	{
		return (string)ResourceHost.brxg().ackn(ResourceHost.brxe(), "*lQ%9_ns6c", new object[] { a, b });
	}

	private static string GetAssemblyName(Assembly a)
	{
		return (string)ResourceHost.brxg().ackn(ResourceHost.brxe(), "V8U?k_ns6d", new object[] { a });
	}

	private static Stream GetManifestStream(Assembly a, string b)
	{
		return (Stream)ResourceHost.brxg().ackn(ResourceHost.brxe(), "IDj+C_ns6d", new object[] { a, b });
	}

	private static Stream OpenNamedStream(string a)
	{
		return (Stream)ResourceHost.brxg().ackn(ResourceHost.brxe(), "<5cbo_ns6e", new object[] { a });
	}

	internal static ResourceList<string> LoadList(string a, string b)
	{
		return (ResourceList<string>)ResourceHost.brxg().ackn(ResourceHost.brxe(), "G/VA<_ns6f", new object[] { a, b });
	}

	private static XmlNodeList SelectNodes(string a)
	{
		return (XmlNodeList)ResourceHost.brxg().ackn(ResourceHost.brxe(), "\"N89t_ns7\"", new object[] { a });
	}

	internal static bool IsEnabled(string a)
	{
		return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "KZ(jJ_ns7#", new object[] { a });
	}

	private static ResourceLoader2 GetInstance()
	{
		return instance;
	}

	internal static void SetInstance(ResourceLoader2 a)
	{
		instance = a;
	}
}
/// <summary>
/// Keeps one ChildElement reference and folds other elements into its own running value.
/// </summary>
internal sealed class Accumulator : MeasureBase
{
	private ChildElement child;

	public void SetValue(ChildElement a)
	{
		child = a;
	}

	public ChildElement GetValue()
	{
		return child;
	}

	/// <summary>
	/// After calling __neaa516fa2f34e1892d2923e2 with the argument, stores the sum of this object's
	/// __n20e605a0167f1b68b485c3f5 value and the argument's through cjkm; own 3 plus argument 4
	/// stores 7.
	/// </summary>
	public override void AddFrom(ChildElement a)
	{
		__neaa516fa2f34e1892d2923e2(a);
		cjkm(__n20e605a0167f1b68b485c3f5() + a.__n20e605a0167f1b68b485c3f5());
	}
}
/// <summary>
/// Plane geometry on PointF inputs, computed in double.
/// </summary>
internal static class GeometryHelper2
{
	public static double Distance(PointF a, PointF b)
	{
		// Euclidean distance: (0,0) to (3,4) gives sqrt(9 + 16) = 5.
		double num = Math.Sqrt(Math.Pow(b.X - a.X, 2.0) + Math.Pow(b.Y - a.Y, 2.0));
		return num;
	}

	/// <summary>
	/// Returns the angle at vertex b, in degrees, between the segments to a and c, using the law of
	/// cosines.
	/// </summary>
	public static double Angle(PointF a, PointF b, PointF c)
	{
		double num = Distance(a, b);
		double num2 = Distance(b, c);
		double num3 = Distance(a, c);
		// This is the negated cosine of the angle at b, so acos gives 180 minus that angle and the
		// next step subtracts it from 180 again.
		double num4 = Math.Pow(num3, 2.0) - Math.Pow(num, 2.0) - Math.Pow(num2, 2.0);
		num4 /= 2.0 * num * num2;
		// For a=(1,0), b=(0,0), c=(0,1): sides 1, 1 and √2 give num4 = (2 - 1 - 1) / 2 = 0, acos
		// is 90° and the result is 90. If a or c coincides with b, the divisor is zero and the
		// result is NaN.
		double num5 = 180.0 - Math.Acos(num4) * 180.0 / Math.PI;
		return num5;
	}

	/// <summary>
	/// Centre of the circle through all three points. For (0,0), (2,0), (0,2), x = -8 / -8 = 1 and
	/// y = 8 / 8 = 1, giving (1,1). Collinear points make both denominators zero, giving infinite
	/// or NaN coordinates.
	/// </summary>
	public static PointF Circumcenter(PointF a, PointF b, PointF c)
	{
		float x = (float)((a.X * a.X * (c.Y - b.Y) + b.Y * (c.X * c.X + a.Y * (b.Y - a.Y) + c.Y * (c.Y - b.Y)) + a.Y * (c.Y * (a.Y - c.Y) + b.X * b.X - c.X * c.X) - c.Y * (b.X * b.X)) / (2.0 * ((a.X - c.X) * (c.Y - b.Y) + (b.X - c.X) * (a.Y - c.Y))));
		float y = (float)((c.X * (a.Y * a.Y - b.X * b.X - b.Y * b.Y) + b.X * (c.X * c.X + c.Y * c.Y - a.Y * a.Y) + a.X * a.X * (c.X - b.X) + a.X * (b.X * b.X - c.X * c.X + b.Y * b.Y - c.Y * c.Y)) / (2.0 * (b.X * (c.Y - a.Y) + a.X * (b.Y - c.Y) + c.X * (a.Y - b.Y))));
		return new PointF(x, y);
	}
}
/// <summary>
/// Handler triggered by text that starts with one of its registered prefixes.
/// </summary>
internal sealed class PrefixedHandler : Handler
{
	/// <summary>
	/// Watches depth events after activation and restores the engine's owner node once nesting
	/// drops back above the starting level.
	/// </summary>
	private sealed class SwitchingHandler : ContextSwitch
	{
		/// <summary>
		/// Depth seen on the first two-argument event; later events are compared against it.
		/// </summary>
		private int startDepth;

		private readonly PrefixedHandler owner;

		private bool first = true;

		public SwitchingHandler(PrefixedHandler a, ContextSwitch.SwitchingStage b)
			: base(b)
		{
			owner = a;
		}

		public override int __ne470beeb56c4af6ae02f6b01()
		{
			return startDepth;
		}

		public override Element4 HandleEvent(Element4 a)
		{
			return null;
		}

		/// <summary>
		/// The first call only records its depth. After that, an event at one level less than the
		/// start (start 3, event 2) resets the owner to the parent node and calls cafu(true). Every
		/// path returns null.
		/// </summary>
		public override Element4 HandleEvent(Element4 a, int b)
		{
			if (first)
			{
				first = false;
				startDepth = b;
				return null;
			}
			if (startDepth == b + 1)
			{
				owner.Engine.SetOwnerNode(owner.Engine.GetParentNode());
				cafu(true);
			}
			return null;
		}
	}

	/// <summary>
	/// Filled once by the static constructor, with one entry.
	/// </summary>
	private static readonly List<string> prefixes;

	private ContextSwitch contextSwitch;

	static PrefixedHandler()
	{
		prefixes = new List<string>();
		prefixes.Add(StringTable2.GetString2(2121077302));
	}

	public sealed override bool HasPrefix(string a)
	{
		return FindPrefix(a) != null;
	}

	/// <summary>
	/// Expects a string that HasPrefix accepts; otherwise text is null and text.Length throws
	/// NullReferenceException.
	/// </summary>
	public override Element4 Activate(string a)
	{
		string text = FindPrefix(a);
		// Auto-size is switched on only when both renderer checks return false.
		if (!Engine.GetRenderer().ckyk() && !Engine.GetRenderer().ckyi())
		{
			Engine.SetAutoSize(true);
		}
		Engine.GetRenderer().ckyl(false);
		// The switch is installed as the engine transform before the z-index rises and the centred
		// node becomes owner; it later hands ownership back to the parent node.
		contextSwitch = new SwitchingHandler(this, ContextSwitch.SwitchingStage.ReactOnContextSwitchingStart);
		Engine.SetTransform(contextSwitch);
		Scheduler.__nba7a0bae8a48e26de40ed651(true);
		Engine.SetZIndex(Engine.GetZIndex() + 1);
		Engine.AppendNode(TextAlignment2.Center);
		Engine.SetOwnerNode(TextAlignment2.Center);
		int length = text.Length;
		// Only the part after the matched prefix goes to LengthParser.facr, so for a prefix of
		// length 4 parsing starts at index 4.
		__n6d05ccfea8f920c10f484b63(LengthParser.facr(a.Substring(length)));
		return null;
	}

	/// <summary>
	/// Returns the first entry in list order that the string starts with, or null when none does;
	/// string.StartsWith(string) compares culture-sensitively.
	/// </summary>
	private static string FindPrefix(string a)
	{
		foreach (string item in prefixes)
		{
			if (a.StartsWith(item))
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Registers this handler under each prefix; Dictionary.Add throws ArgumentException if a
	/// prefix is already a key.
	/// </summary>
	internal override void __nfad59f3d34e4d035fe07af8f(Dictionary<string, Handler> a)
	{
		string text = default(string);
		foreach (string item in prefixes)
		{
			text = item;
			a.Add(text, this);
		}
	}
}
internal sealed class DefaultValueResolver : KeywordSource
{
	public override string GetName()
	{
		return StringTable2.GetString2(2122255152);
	}

	public override ValueKind GetKind()
	{
		return (ValueKind)52;
	}

	public override bool IsExclusive()
	{
		return false;
	}

	public override CssValue GetDefaultValue()
	{
		return Defaults2.rbu.elet;
	}

	public override LookupTable<CssValue> __nb4bf8896860c16dec4ace73c()
	{
		return Defaults2.rbr.rbs.eldn;
	}

	/// <summary>
	/// The elgm value is replaced by elet, the same value GetDefaultValue returns; every other
	/// value goes to the base resolver.
	/// </summary>
	public override CssValue Resolve(AttributeContext a, Context b, PseudoElementKind c, CssStyleDeclaration d, CssValue e, int f)
	{
		if (e == Defaults2.rbu.elgm)
		{
			return Defaults2.rbu.elet;
		}
		return base.Resolve(a, b, c, d, e, f);
	}
}
internal sealed partial class SelectorMatcher
{
	/// <summary>
	/// One link of a selector chain. Each subclass either tests the current element or moves the
	/// test to a related element, then defers to next.
	/// </summary>
	internal abstract class Filter
	{
		private readonly FilterKind kind;

		protected readonly Target argument;

		/// <summary>
		/// Next link, or null at the end of the chain. Simple filters treat null as success, while
		/// combinator filters call it without a check.
		/// </summary>
		public Filter next;

		protected Filter(FilterKind a)
		{
			kind = a;
		}

		protected Filter(FilterKind a, Target b)
		{
			kind = a;
			argument = b;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private bool MatchParent(MatchContext a)
		{
			// Combinators leave the caller's context alone: they take a context from grtm, copy
			// grtv, grtw and grtr, point it at another element with grty, and give it back to grtm
			// before returning.
			MatchContext copy = MatchContext.grtm.__n446a5c196ec094da9a61ec12();
			copy.grtv = a.grtv;
			copy.grtw = a.grtw;
			copy.grtr = a.grtr;
			copy.grty(a.grtn.ParentElement);
			bool result = next.Matches(copy);
			MatchContext.grtm.__n86e2bdce1749abc388438031(copy);
			return result;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private bool MatchAncestor(MatchContext a)
		{
			MatchContext copy = MatchContext.grtm.__n446a5c196ec094da9a61ec12();
			copy.grtv = a.grtv;
			copy.grtw = a.grtw;
			copy.grtr = a.grtr;
			for (AttributeContext element = a.grtn.ParentElement; element != null; element = element.ParentElement)
			{
				copy.grty(element);
				if (next.Matches(copy))
				{
					MatchContext.grtm.__n86e2bdce1749abc388438031(copy);
					return true;
				}
			}
			MatchContext.grtm.__n86e2bdce1749abc388438031(copy);
			return false;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private bool MatchPreviousSibling(MatchContext a)
		{
			AttributeContext previousElementSibling = a.grtn.PreviousElementSibling;
			if (previousElementSibling == null)
			{
				return false;
			}
			MatchContext copy = MatchContext.grtm.__n446a5c196ec094da9a61ec12();
			copy.grtv = a.grtv;
			copy.grtw = a.grtw;
			copy.grtr = a.grtr;
			copy.grty(previousElementSibling);
			if (next.Matches(copy))
			{
				MatchContext.grtm.__n86e2bdce1749abc388438031(copy);
				return true;
			}
			MatchContext.grtm.__n86e2bdce1749abc388438031(copy);
			return false;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private bool MatchPrecedingSibling(MatchContext a)
		{
			MatchContext copy = MatchContext.grtm.__n446a5c196ec094da9a61ec12();
			copy.grtv = a.grtv;
			copy.grtw = a.grtw;
			copy.grtr = a.grtr;
			for (AttributeContext element = a.grtn.PreviousElementSibling; element != null; element = element.PreviousElementSibling)
			{
				copy.grty(element);
				if (next.Matches(copy))
				{
					MatchContext.grtm.__n86e2bdce1749abc388438031(copy);
					return true;
				}
			}
			MatchContext.grtm.__n86e2bdce1749abc388438031(copy);
			return false;
		}

		/// <summary>
		/// Kinds not listed throw NotSupportedException, and the tagged-state kind prints its
		/// argument instead of a fixed string.
		/// </summary>
		public override string ToString()
		{
			switch (kind)
			{
			case FilterKind.PopulatedRuleForElement:
				return StringTable2.GetString2(2121978852);
			case FilterKind.PopulatedRuleForParentElement:
				return StringTable2.GetString2(2121981520);
			case FilterKind.PopulatedRuleForSubsequentSiblingElement:
				return StringTable2.GetString2(2122057452);
			case FilterKind.PopulatedRuleForAncestorElement:
				return StringTable2.GetString2(2121981530);
			case FilterKind.PopulatedRuleForPreviousSiblingElement:
				return StringTable2.GetString2(2122307402);
			case FilterKind.PopulatedRuleForTaggedState:
				return argument.fmqg();
			default:
				throw new NotSupportedException();
			}
		}

		public abstract bool Matches(MatchContext a);
	}

	private sealed partial class AttributeFilter : Filter
	{
		public override bool Matches(MatchContext a)
		{
			// Simple filters overwrite grtw on the caller's own context with their argument before
			// the predicate reads it. A failed test ends the chain with false; otherwise matching
			// continues on the same element.
			a.grtw = argument;
			if (!Predicates.edru(a))
			{
				return false;
			}
			if (next == null)
			{
				return true;
			}
			return next.Matches(a);
		}
	}

	private sealed partial class PreviousSiblingFilter : Filter
	{
		public override bool Matches(MatchContext a)
		{
			// With no previous element sibling the match fails at once, without taking a context.
			AttributeContext previousElementSibling = a.grtn.PreviousElementSibling;
			if (previousElementSibling == null)
			{
				return false;
			}
			MatchContext copy = MatchContext.grtm.__n446a5c196ec094da9a61ec12();
			copy.grtv = a.grtv;
			copy.grtw = a.grtw;
			copy.grtr = a.grtr;
			copy.grty(previousElementSibling);
			if (next.Matches(copy))
			{
				MatchContext.grtm.__n86e2bdce1749abc388438031(copy);
				return true;
			}
			MatchContext.grtm.__n86e2bdce1749abc388438031(copy);
			return false;
		}
	}

	private sealed partial class ClassFilter : Filter
	{
		public override bool Matches(MatchContext a)
		{
			a.grtw = argument;
			if (!Predicates.edrw(a))
			{
				return false;
			}
			if (next == null)
			{
				return true;
			}
			return next.Matches(a);
		}
	}

	private sealed partial class IdFilter : Filter
	{
		public override bool Matches(MatchContext a)
		{
			a.grtw = argument;
			if (!Predicates.edrz(a))
			{
				return false;
			}
			if (next == null)
			{
				return true;
			}
			return next.Matches(a);
		}
	}

	private sealed partial class TagFilter : Filter
	{
		public override bool Matches(MatchContext a)
		{
			a.grtw = argument;
			if (!Predicates.edry(a))
			{
				return false;
			}
			if (next == null)
			{
				return true;
			}
			return next.Matches(a);
		}
	}

	/// <summary>
	/// Builds filters. Universal and attribute filters are made without a Target, while class, tag,
	/// pseudo and id filters keep the given one.
	/// </summary>
	internal sealed class FilterFactory
	{
		public Filter CreateUniversal()
		{
			return new UniversalFilter();
		}

		public Filter CreateAttribute()
		{
			return new AttributeFilter();
		}

		public Filter CreateClass(Target a)
		{
			Target argument = a;
			return new ClassFilter(argument);
		}

		public Filter CreateTag(Target a)
		{
			Target argument = a;
			return new TagFilter(argument);
		}

		public Filter CreatePseudo(Target a)
		{
			Target argument = a;
			return new PseudoFilter(argument);
		}

		public Filter CreateId(Target a)
		{
			Target argument = a;
			return new IdFilter(argument);
		}

		public Filter CreateCombinator(CombinatorKind a)
		{
			switch (a)
			{
			case CombinatorKind.Subsequent:
				return new ParentFilter();
			case CombinatorKind.Ancestor:
				return new AncestorFilter();
			case CombinatorKind.Preceding:
				return new PreviousSiblingFilter();
			case CombinatorKind.Descendant:
				return new PrecedingSiblingFilter();
			default:
				// Any combinator kind outside the four cases throws ArgumentOutOfRangeException.
				throw new ArgumentOutOfRangeException(StringTable2.GetString2(2121978842));
			}
		}
	}

	private sealed partial class UniversalFilter : Filter
	{
		public override bool Matches(MatchContext a)
		{
			a.grtw = argument;
			if (!Predicates.edrv(a))
			{
				return false;
			}
			if (next == null)
			{
				return true;
			}
			return next.Matches(a);
		}
	}

	private sealed partial class PrecedingSiblingFilter : Filter
	{
		/// <summary>
		/// Tries every earlier sibling, nearest first, and succeeds at the first one the rest of
		/// the chain accepts; an element with no earlier siblings fails.
		/// </summary>
		public override bool Matches(MatchContext a)
		{
			MatchContext copy = MatchContext.grtm.__n446a5c196ec094da9a61ec12();
			copy.grtv = a.grtv;
			copy.grtw = a.grtw;
			copy.grtr = a.grtr;
			for (AttributeContext element = a.grtn.PreviousElementSibling; element != null; element = element.PreviousElementSibling)
			{
				copy.grty(element);
				if (next.Matches(copy))
				{
					MatchContext.grtm.__n86e2bdce1749abc388438031(copy);
					return true;
				}
			}
			MatchContext.grtm.__n86e2bdce1749abc388438031(copy);
			return false;
		}
	}

	private sealed partial class AncestorFilter : Filter
	{
		/// <summary>
		/// Walks the parent chain from the nearest parent upward and stops at the first element the
		/// rest of the chain accepts; an element without a parent fails.
		/// </summary>
		public override bool Matches(MatchContext a)
		{
			MatchContext copy = MatchContext.grtm.__n446a5c196ec094da9a61ec12();
			copy.grtv = a.grtv;
			copy.grtw = a.grtw;
			copy.grtr = a.grtr;
			for (AttributeContext element = a.grtn.ParentElement; element != null; element = element.ParentElement)
			{
				copy.grty(element);
				if (next.Matches(copy))
				{
					MatchContext.grtm.__n86e2bdce1749abc388438031(copy);
					return true;
				}
			}
			MatchContext.grtm.__n86e2bdce1749abc388438031(copy);
			return false;
		}
	}

	private sealed partial class ParentFilter : Filter
	{
		public override bool Matches(MatchContext a)
		{
			// Moves exactly one step to the parent and returns next's result unchanged, giving the
			// context back first.
			MatchContext copy = MatchContext.grtm.__n446a5c196ec094da9a61ec12();
			copy.grtv = a.grtv;
			copy.grtw = a.grtw;
			copy.grtr = a.grtr;
			copy.grty(a.grtn.ParentElement);
			bool result = next.Matches(copy);
			MatchContext.grtm.__n86e2bdce1749abc388438031(copy);
			return result;
		}
	}

	private sealed partial class PseudoFilter : Filter
	{
		public override bool Matches(MatchContext a)
		{
			a.grtw = argument;
			if (!Predicates.edrx(a))
			{
				return false;
			}
			if (next == null)
			{
				return true;
			}
			return next.Matches(a);
		}
	}

	/// <summary>
	/// Head of the chain; every match starts here.
	/// </summary>
	private readonly Filter root;

	public SelectorMatcher(Filter a)
	{
		root = a;
	}

	/// <summary>
	/// Shared factory; it holds no state, so one instance serves all callers.
	/// </summary>
	public static readonly FilterFactory factories = new FilterFactory();

	public bool Matches(MatchContext a)
	{
		return root.Matches(a);
	}

	/// <summary>
	/// Joins the ToString of every link from root along next, so a chain holding an unsupported
	/// kind throws here.
	/// </summary>
	private string Describe()
	{
		StringBuilder stringBuilder = new StringBuilder();
		for (Filter filter = root; filter != null; filter = filter.next)
		{
			stringBuilder.Append(filter);
		}
		return stringBuilder.ToString();
	}
}
