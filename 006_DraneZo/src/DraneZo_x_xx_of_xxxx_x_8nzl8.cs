/*
 * Holds several internal types: a resource locator that forwards most of its members to an invoker
 * obtained from ResourceHost, a tree node that carries a title, a text writer that counts the
 * characters it emits, a hatch paint built from two point sources, and a model proxy that answers
 * one numbered member with a composed string. Each forwarding member passes a data stream from
 * ResourceHost, a fixed key string and its own arguments, then casts what comes back. The locator
 * keeps one shared instance through GetInstance and SetInstance, and its static constructor makes
 * one invoker call before any member is used. The writer's running count is what ColumnOffset
 * measures against the mark that MarkLineStart sets.
 */
using DraneZo;
using System;
using System.CodeDom.Compiler;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

/// <summary>
/// Apart from GetInstance and SetInstance, each method calls GetDataStream anew and passes its
/// arguments to Execute or Evaluate, with this first for instance methods. Evaluate results are
/// cast to the declared return type, so a result of another type throws InvalidCastException at the
/// cast.
/// </summary>
internal sealed class ResourceLocator
{
	private bool attached;

	internal static bool IsEnabled;

	internal string[] Names;

	internal string Path;

	internal DateTime Created;

	internal DateTime Modified;

	internal OptionSet Options;

	/// <summary>
	/// Single shared slot, read and written only through GetInstance and SetInstance with no
	/// locking, so it holds whatever was set last.
	/// </summary>
	private static ResourceLocator instance;

	internal static CacheList<string> Cache;

	internal static CacheList<string> Pending;

	private static CacheList<string> loaded;

	internal static readonly StringPair[] Entries;

	internal void Attach(string A_0, Assembly A_1, bool A_2)
	{
		ResourceHost.GetInvoker().Execute(ResourceHost.GetDataStream(), "s5`A*iS``/", this, A_0, A_1, A_2);
	}

	internal void Attach(string A_0, Assembly A_1)
	{
		ResourceHost.GetInvoker().Execute(ResourceHost.GetDataStream(), ".HK[SiS``.", this, A_0, A_1);
	}

	internal static void Release()
	{
		ResourceHost.GetInvoker().Execute(ResourceHost.GetDataStream(), "/`c*WiS``*", null);
	}

	private static Stream FindStream(string A_0, Assembly A_1)
	{
		return (Stream)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "C$\"O?iS`b@", A_0, A_1);
	}

	internal void Attach(Stream A_0)
	{
		ResourceHost.GetInvoker().Execute(ResourceHost.GetDataStream(), ",j\"4OiS`bF", this, A_0);
	}

	internal static OptionSet GetOptions()
	{
		return (OptionSet)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "CusjBiS`aR", null);
	}

	internal static OptionSet GetDefaults()
	{
		return (OptionSet)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "'BSE>iS`aS", null);
	}

	internal bool Validate(Stream A_0)
	{
		return (bool)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "L?7U\\iS`aQ", this, A_0);
	}

	internal static string Translate(string A_0)
	{
		return (string)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "ZfUB4iS`af", A_0);
	}

	internal static bool Matches(string A_0, string A_1)
	{
		return (bool)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "oB#/tiS`ag", A_0, A_1);
	}

	internal static bool Matches(string A_0, string A_1, SettingsFile A_2)
	{
		return (bool)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "/EQ'WiS`a2", A_0, A_1, A_2);
	}

	internal static bool Matches(byte[] A_0, byte[] A_1, string A_2)
	{
		return (bool)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "b2qgKiS`a>", A_0, A_1, A_2);
	}

	private static Stream OpenResource(string A_0, Assembly A_1, bool A_2)
	{
		return (Stream)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "!p/V-iS`aG", A_0, A_1, A_2);
	}

	private static string FindResourceName(string A_0, Assembly A_1)
	{
		return (string)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "Vrd+(iS```", A_0, A_1);
	}

	private static string ResolveName(Assembly A_0)
	{
		return (string)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), ";W[*(iS```", A_0);
	}

	private static Stream OpenManifestStream(Assembly A_0, string A_1)
	{
		return (Stream)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "k2kdgiS``]", A_0, A_1);
	}

	private static Stream OpenFile(string A_0)
	{
		return (Stream)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "2<F#`iS``]", A_0);
	}

	internal static CacheList<string> LoadList(string A_0, SettingsFile A_1)
	{
		return (CacheList<string>)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "1$.T\\iS``^", A_0, A_1);
	}

	private static XmlNodeList SelectNodes(string A_0)
	{
		return (XmlNodeList)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "8*/priS``n", A_0);
	}

	internal static SettingsFile LoadSettings(string A_0)
	{
		return (SettingsFile)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "]B/5<iS``t", A_0);
	}

	private static bool IsKnown(string A_0)
	{
		return (bool)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "($4W@iS``r", A_0);
	}

	private static bool IsListed(string A_0)
	{
		return (bool)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetDataStream(), "8*/priS`a#", A_0);
	}

	internal static ResourceLocator GetInstance()
	{
		return instance;
	}

	internal static void SetInstance(ResourceLocator A_0)
	{
		instance = A_0;
	}

	/// <summary>
	/// Runs once, before any static member is touched or the first instance is created.
	/// </summary>
	static ResourceLocator()
	{
		ResourceHost.GetInvoker().Execute(ResourceHost.GetDataStream(), "QfR>liS``)", null);
	}

	internal struct StringPair
	{
		internal readonly string First;

		internal readonly string Second;

		internal StringPair(string A_0, string A_1)
		{
			First = A_0;
			Second = A_1;
		}
	}
}
/// <summary>
/// A node in a linked tree: parent points up and next points to the following sibling. No setter
/// here updates the node on the other end, so callers keep both ends consistent.
/// </summary>
internal sealed class TitledElement : IRenderable, ITreeNode
{
	private ITreeNode parent;

	private ITreeNode next;

	private string title;

	private string name;

	private NodeOwner owner;

	[SpecialName]
	public ITreeNode GetParent()
	{
		return parent;
	}

	[SpecialName]
	public void SetParent(ITreeNode A_0)
	{
		parent = A_0;
	}

	[SpecialName]
	public ITreeNode GetNext()
	{
		return next;
	}

	[SpecialName]
	public void SetNext(ITreeNode A_0)
	{
		next = A_0;
	}

	public string GetTitle()
	{
		return title;
	}

	public void SetTitle(string A_0)
	{
		title = A_0;
	}

	[SpecialName]
	public string Name()
	{
		return name;
	}

	[SpecialName]
	public void Subtitle(string A_0)
	{
		name = A_0;
	}

	[SpecialName]
	public NodeOwner Style()
	{
		return owner;
	}

	[SpecialName]
	public void Owner(NodeOwner A_0)
	{
		owner = A_0;
	}

	/// <summary>
	/// Puts a fixed table string before the title. A null title gives only that prefix, because
	/// string concatenation treats null as empty.
	/// </summary>
	public override string ToString()
	{
		return StringTable.Get(-1696593510) + GetTitle();
	}

	/// <summary>
	/// Double dispatch: the visitor's overload is chosen from the static type TitledElement.
	/// </summary>
	public void Accept(INodeVisitor A_0)
	{
		A_0.Visit(this);
	}

	/// <summary>
	/// Only the title is set. Name, owner, parent and next start as null.
	/// </summary>
	public TitledElement(string A_0)
	{
		SetTitle(A_0);
	}
}
/// <summary>
/// Column is a running total of every character written since construction, newline sequences
/// included, not a position within the current line.
/// </summary>
internal sealed class LineWriter : ITextWriter
{
	private readonly string newLine;

	private readonly StreamWriter writer;

	private int lineStart;

	private int column;

	[SpecialName]
	public int Column()
	{
		return column;
	}

	private void SetColumn(int A_0)
	{
		column = A_0;
	}

	[SpecialName]
	public int ColumnOffset()
	{
		return this.Column() - lineStart;
	}

	/// <summary>
	/// An unknown enum value throws instead of falling back to a default sequence.
	/// </summary>
	private string GetNewLine(LineBreakStyle A_0)
	{
		switch (A_0)
		{
		case LineBreakStyle.Unix:
			return StringTable.Get(-1695774022);
		case LineBreakStyle.Windows:
			return StringTable.Get(-1695792033);
		case LineBreakStyle.Auto:
			return Environment.NewLine;
		default:
			throw new ArgumentOutOfRangeException(StringTable.Get(-1696593575), A_0, null);
		}
	}

	public void MarkLineStart()
	{
		lineStart = this.Column();
	}

	public void EndLine()
	{
		// Column only grows, so the newline is skipped only when nothing has been written yet.
		if (this.Column() != 0)
		{
			writer.WriteLine();
			SetColumn(this.Column() + newLine.Length);
		}
	}

	/// <summary>
	/// Example: with a one-character newline, Write("abc") followed by WriteLine("de") leaves
	/// Column at 3 + 2 + 1 = 6. A null argument writes the newline and then throws at A_0.Length.
	/// </summary>
	public void WriteLine(string A_0)
	{
		writer.WriteLine(A_0);
		SetColumn(this.Column() + A_0.Length);
		SetColumn(this.Column() + newLine.Length);
	}

	public void Write(string A_0)
	{
		writer.Write(A_0);
		SetColumn(this.Column() + A_0.Length);
	}

	public void Write(char A_0)
	{
		writer.Write(A_0);
		int num = this.Column();
		SetColumn(num + 1);
	}

	/// <summary>
	/// Flushing first pushes buffered text into the stream. Closing the StreamWriter also closes
	/// the stream given to the constructor.
	/// </summary>
	public void Close()
	{
		writer.Flush();
		writer.Close();
	}

	public LineWriter(Stream A_0, LineBreakStyle A_1)
	{
		// The sequence is chosen first and given to the writer, so the characters WriteLine emits
		// match the length added to Column.
		newLine = GetNewLine(A_1);
		writer = new StreamWriter(A_0);
		writer.NewLine = newLine;
		SetColumn(0);
	}

	/// <summary>
	/// Behaves like the other constructor with LineBreakStyle.Auto, which means
	/// Environment.NewLine.
	/// </summary>
	public LineWriter(Stream A_0)
	{
		newLine = GetNewLine(LineBreakStyle.Auto);
		writer = new StreamWriter(A_0);
		writer.NewLine = newLine;
		SetColumn(0);
	}
}
/// <summary>
/// Both point sources are created as DefaultBrushSource the first time they are read, so First()
/// and Second() never return null, even after being set to null.
/// </summary>
internal sealed class HatchPaint : PaintBase
{
	private IWriterSource first;

	private HatchStyle style;

	private IWriterSource second;

	/// <summary>
	/// Both vertices are resolved against the same font resolver and bounds. The second source's
	/// vertex goes to the brush before the first's.
	/// </summary>
	public override PaintResult CreatePaint(IPointSource A_0)
	{
		Vertex secondPoint = ResolveSecond(A_0);
		Vertex firstPoint = ResolveFirst(A_0);
		return new HatchBrush(GetStyle(), secondPoint, firstPoint);
	}

	private Vertex ResolveSecond(IPointSource A_0)
	{
		return Second().GetVertex(A_0.GetFontResolver(), A_0.GetBounds());
	}

	private Vertex ResolveFirst(IPointSource A_0)
	{
		return First().GetVertex(A_0.GetFontResolver(), A_0.GetBounds());
	}

	/// <summary>
	/// Reaching the sources through the getters creates defaults if they are missing, so both
	/// always receive the source.
	/// </summary>
	public override void SetSource(IWriterSource A_0)
	{
		Second().SetSource(A_0);
		First().SetSource(A_0);
	}

	/// <summary>
	/// Reading through First() and Second() creates defaults on the original as well. Each source
	/// is copied with its own Clone, so the copies are separate objects from the original's.
	/// </summary>
	public override PaintBase Clone()
	{
		HatchPaint clone = new HatchPaint();
		clone.SetStyle(GetStyle());
		clone.First(First().Clone());
		clone.Second(Second().Clone());
		return clone;
	}

	/// <summary>
	/// Only the second source's vertex is reported as the paint's point.
	/// </summary>
	public override Vertex GetPoint(IPointSource A_0)
	{
		return ResolveSecond(A_0);
	}

	public HatchStyle GetStyle()
	{
		return style;
	}

	public void SetStyle(HatchStyle A_0)
	{
		style = A_0;
	}

	public IWriterSource First()
	{
		if (first == null)
		{
			first = new DefaultBrushSource();
		}
		return first;
	}

	public void First(IWriterSource A_0)
	{
		first = A_0;
	}

	public IWriterSource Second()
	{
		if (second == null)
		{
			second = new DefaultBrushSource();
		}
		return second;
	}

	public void Second(IWriterSource A_0)
	{
		second = A_0;
	}
}
/// <summary>
/// Handles member id 589990625 itself, in both lookup and invocation. Every other id is passed to
/// ModelBase.
/// </summary>
internal sealed class ComposedProxy : ModelBase
{
	public ComposedProxy()
	{
		Register(this);
	}

	/// <summary>
	/// The body is empty, so the constructor's call has no effect.
	/// </summary>
	protected static void Register(ComposedProxy A_0)
	{
	}

	public string ComposeText()
	{
		// Joins eleven table strings in a fixed order through nested Concat calls, innermost
		// first. Changing the nesting changes the order of the parts.
		return RuntimeHelper.Concat(RuntimeHelper.Concat(RuntimeHelper.Concat(RuntimeHelper.Concat(RuntimeHelper.Concat(RuntimeHelper.Concat(RuntimeHelper.Concat(RuntimeHelper.Concat(RuntimeHelper.Concat(RuntimeHelper.Concat(StringTable.Get(-1694563235), StringTable.Get(-1694553199)), StringTable.Get(-1694554013)), StringTable.Get(-1694551486)), StringTable.Get(-1694553692)), StringTable.Get(-1694551050)), StringTable.Get(-1694551067)), StringTable.Get(-1694553723)), StringTable.Get(-1694551098)), StringTable.Get(-1694563306)), StringTable.Get(-1694553631));
	}

	public override object ResolveMember(string A_0, int A_1, bool A_2, bool A_3, bool A_4)
	{
		// Returns a MemberProxy bound to this instance with the same id; InvokeMember below
		// answers that id.
		if (A_1 == 589990625)
		{
			return new MemberProxy(this, StringTable.Get(-1694548940), 589990625);
		}
		return base.ResolveMember(A_0, A_1, A_2, A_3, A_4);
	}

	public override object InvokeMember(string A_0, int A_1, object[] A_2)
	{
		// For this id the arguments in A_2 are ignored and the composed text is returned.
		if (A_1 == 589990625)
		{
			return this.ComposeText();
		}
		return base.InvokeMember(A_0, A_1, A_2);
	}
}
