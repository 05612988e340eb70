/*
 * Holds several separate small types. BezierShape keeps four points, a color option and a bounding
 * box, and exposes them to a dynamic member layer through integer codes shared by SetValue,
 * GetFlags and Invoke. ScopeEntry2 pairs a text buffer with an index range and answers offset,
 * slice and line queries. ArgumentSequence is a tree node with two lists that hands itself to a
 * visitor, and PackageInfo is a plain settable record of strings, a kind and a dependency list.
 * StubNode2 is a graphics object that writes one fixed byte and reports no child objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// A code names the same member in every switch below: 937600254 and 937600255 are the two control
/// points. The two codes that GetFlags binds to methods are the ones Invoke runs.
/// </summary>
internal sealed class BezierShape : DynamicMemberBase
{
	public CoordinatePair StartPoint;

	public CoordinatePair ControlPointA;

	public CoordinatePair ControlPointB;

	public CoordinatePair EndPoint;

	public ColorMatchOption Cache;

	public LayoutBox2 Bounds;

	public BezierShape()
	{
		InitializeCache(this);
	}

	/// <summary>
	/// Seeds Cache with an option named by a decoded string and a default OptionalValue. The
	/// constructor calls it, so every new shape starts with a Cache.
	/// </summary>
	protected static void InitializeCache(BezierShape shape)
	{
		shape.Cache = new ColorMatchOption(StringDecoder2.GetString(1579423394), default(OptionalValue<int>));
	}

	/// <summary>
	/// The box comes from the start and end points only; the control points do not widen it. For
	/// example, start (1,5) and end (4,2) give Left 1, XMin 4, Top 5 and Bottom 2, and Bounds is
	/// replaced with a new box on each call.
	/// </summary>
	public void ComputeBounds()
	{
		Bounds = new LayoutBox2();
		double left = Math.Min(StartPoint.X, EndPoint.X);
		Bounds.Left = left;
		double xMin = Math.Max(StartPoint.X, EndPoint.X);
		Bounds.XMin = xMin;
		double top = Math.Max(StartPoint.Y, EndPoint.Y);
		Bounds.Top = top;
		double bottom = Math.Min(StartPoint.Y, EndPoint.Y);
		Bounds.Bottom = bottom;
	}

	/// <summary>
	/// Joins decoded fragments, the Cache name, then eight coordinates in the order start, first
	/// control point, second control point, end, with X before Y within each point.
	/// </summary>
	public string BuildDescription()
	{
		string text = StringDecoder2.GetString(1579423411);
		text = StringOps.Concat(text, Cache.GetName());
		text = StringOps.Concat(text, StringDecoder2.GetString(1580689435));
		text = StringOps.Concat(text, StringDecoder2.GetString(1579422034));
		text = StringOps.Concat(text, TextUtilities.DoubleToText(StartPoint.X));
		text = StringOps.Concat(text, StringDecoder2.GetString(1579422070));
		text = StringOps.Concat(text, TextUtilities.DoubleToText(StartPoint.Y));
		text = StringOps.Concat(text, StringDecoder2.GetString(1579421962));
		text = StringOps.Concat(text, StringDecoder2.GetString(1579421983));
		text = StringOps.Concat(text, TextUtilities.DoubleToText(ControlPointA.X));
		text = StringOps.Concat(text, StringDecoder2.GetString(1579422070));
		text = StringOps.Concat(text, TextUtilities.DoubleToText(ControlPointA.Y));
		text = StringOps.Concat(text, StringDecoder2.GetString(1579421962));
		text = StringOps.Concat(text, StringDecoder2.GetString(1579422012));
		text = StringOps.Concat(text, TextUtilities.DoubleToText(ControlPointB.X));
		text = StringOps.Concat(text, StringDecoder2.GetString(1579422070));
		text = StringOps.Concat(text, TextUtilities.DoubleToText(ControlPointB.Y));
		text = StringOps.Concat(text, StringDecoder2.GetString(1579421962));
		text = StringOps.Concat(text, StringDecoder2.GetString(1579422173));
		text = StringOps.Concat(text, TextUtilities.DoubleToText(EndPoint.X));
		text = StringOps.Concat(text, StringDecoder2.GetString(1579422070));
		text = StringOps.Concat(text, TextUtilities.DoubleToText(EndPoint.Y));
		text = StringOps.Concat(text, StringDecoder2.GetString(1579421962));
		text = StringOps.Concat(text, StringDecoder2.GetString(1579422183));
		return text;
	}

	/// <summary>
	/// Assigns by kind code through a cast, so a value of the wrong type throws
	/// InvalidCastException. Unknown codes fall to the base class, and the given value is returned.
	/// </summary>
	public override object SetValue(string name, int kind, object value, bool flag)
	{
		switch (kind)
		{
		case 3306987:
			Bounds = (LayoutBox2)value;
			return value;
		case 516111956:
			Cache = (ColorMatchOption)value;
			return value;
		case 507445909:
			EndPoint = (CoordinatePair)value;
			return value;
		case 937600255:
			ControlPointB = (CoordinatePair)value;
			return value;
		case 937600254:
			ControlPointA = (CoordinatePair)value;
			return value;
		case 1498910894:
			StartPoint = (CoordinatePair)value;
			return value;
		default:
			return base.SetValue(name, kind, value, flag);
		}
	}

	/// <summary>
	/// Reads by kind code. The two method codes return a binding that Invoke later resolves by the
	/// same code, and other codes go to the base class.
	/// </summary>
	public override object GetFlags(string name, int kind, bool set, bool writer, bool useDefault)
	{
		switch (kind)
		{
		case 2034156613:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579422081), 2034156613);
		case 337445660:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579422093), 337445660);
		case 937600255:
			return ControlPointB;
		case 937600254:
			return ControlPointA;
		case 1498910894:
			return StartPoint;
		case 516111956:
			return Cache;
		case 507445909:
			return EndPoint;
		case 3306987:
			return Bounds;
		default:
			return base.GetFlags(name, kind, set, writer, useDefault);
		}
	}

	/// <summary>
	/// 337445660 returns the description, 2034156613 recomputes Bounds and returns null, and any
	/// other code goes to the base class.
	/// </summary>
	public override object Invoke(string n, int code, object[] args)
	{
		if (code == 337445660)
		{
			return BuildDescription();
		}
		if (code != 2034156613)
		{
			return base.Invoke(n, code, args);
		}
		ComputeBounds();
		return null;
	}

	/// <summary>
	/// Appends six decoded names, then hands the list on to the base class.
	/// </summary>
	public override void SetHandler(DynamicArray<string> list)
	{
		list.Add(StringDecoder2.GetString(1580287559));
		list.Add(StringDecoder2.GetString(1580887051));
		list.Add(StringDecoder2.GetString(1580252822));
		list.Add(StringDecoder2.GetString(1581199945));
		list.Add(StringDecoder2.GetString(1581200317));
		list.Add(StringDecoder2.GetString(1580252807));
		base.SetHandler(list);
	}
}

/// <summary>
/// A read-only view pairing a buffer and a range; outside code builds it through Create, since the
/// constructor is private.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Struct)]
internal struct ScopeEntry2
{
	private readonly TextBuffer _buffer;
	private readonly IndexRange _range;

	private ScopeEntry2(TextBuffer buffer, IndexRange range)
	{
		_buffer = buffer;
		_range = range;
	}

	internal static ScopeEntry2 Create(TextBuffer buffer, IndexRange range)
	{
		return new ScopeEntry2(buffer, range);
	}

	public TextBuffer GetText()
	{
		return _buffer.Slice(this._range);
	}

	/// <summary>
	/// The line index is the segment of the buffer's line table that holds the range start.
	/// </summary>
	public int GetLineNumber()
	{
		IndexRange range = this._range;
		return this._buffer.GetLines().FindSegmentIndex(range.GetStart());
	}

	public int GetStartOffset()
	{
		return this._range.GetStart();
	}

	public int GetEndOffset()
	{
		return this._range.GetEnd();
	}

	/// <summary>
	/// Looks at the end of the whole buffer, not of the range. It returns 2 for a closing \r\n, 1
	/// for a lone \n, and 0 for an empty buffer or any other last character; for example, "ab\r\n"
	/// gives 2 and "\n" gives 1.
	/// </summary>
	public int GetTrailingNewlineLength()
	{
		int num = this._buffer.Length() - 1;
		if (num < 0)
		{
			return 0;
		}
		if (this._buffer[num] != '\n')
		{
			return 0;
		}
		num = num - 1;
		if (num < 0)
		{
			return 1;
		}
		if (this._buffer[num] == '\r')
		{
			return 2;
		}
		return 1;
	}

	public override string ToString()
	{
		return this._buffer.GetText(this._range);
	}
}

/// <summary>
/// The constructor gives both lists an empty instance, and the setters replace the list reference
/// as given.
/// </summary>
[Serializable]
internal sealed class ArgumentSequence : TypeNode, IEntryList
{
	private List<TypeNode> _children;

	private List<TypeNode> _annotations;

	public ArgumentSequence()
	{
		SetChildren(new List<TypeNode>());
		Annotations = new List<TypeNode>();
	}

	public List<TypeNode> GetChildren()
	{
		List<TypeNode> result = this._children;
		return result;
	}

	public void SetChildren(List<TypeNode> value)
	{
		this._children = value;
	}

	public List<TypeNode> Annotations
	{
		get
		{
			List<TypeNode> result = this._annotations;
			return result;
		}
		set
		{
			this._annotations = value;
		}
	}

	/// <summary>
	/// Dispatches as an attribute list, so visitors handle this node through VisitAttributeList.
	/// </summary>
	[DebuggerStepThrough]
	public override void Accept(IElementVisitor v)
	{
		v.VisitAttributeList(this);
	}
}

/// <summary>
/// Every string field and the kind keep their default values until set. GetDependencies returns the
/// live list, so callers add to it directly, and the list itself cannot be replaced.
/// </summary>
internal sealed class PackageInfo
{
	private string _name;
	private OutputOptions _kind;
	private string _description;
	private string _version;
	private string _author;
	private string _url;
	private string _license;
	private string _copyright;
	private string _company;
	private string _product;
	private string _platform;
	private string _culture;
	private string _comments;
	private string _tag;
	private string _path;
	private readonly List<OutputOptions> _dependencies = new List<OutputOptions>();

	public PackageInfo()
	{
	}

	internal string GetName()
	{
		return _name;
	}

	internal void SetName(string value)
	{
		_name = value;
	}

	internal OutputOptions GetKind()
	{
		return _kind;
	}

	internal void SetKind(OutputOptions value)
	{
		_kind = value;
	}

	internal string GetDescription()
	{
		return _description;
	}

	internal void SetDescription(string value)
	{
		_description = value;
	}

	internal string GetVersion()
	{
		return _version;
	}

	internal void SetVersion(string value)
	{
		_version = value;
	}

	internal string GetAuthor()
	{
		return _author;
	}

	internal void SetAuthor(string value)
	{
		_author = value;
	}

	internal List<OutputOptions> GetDependencies()
	{
		return _dependencies;
	}

	internal string GetUrl()
	{
		return _url;
	}

	internal void SetUrl(string value)
	{
		_url = value;
	}

	internal string GetLicense()
	{
		return _license;
	}

	internal void SetLicense(string value)
	{
		_license = value;
	}

	internal string GetCopyright()
	{
		return _copyright;
	}

	internal void SetCopyright(string value)
	{
		_copyright = value;
	}

	internal string GetCompany()
	{
		return _company;
	}

	internal void SetCompany(string value)
	{
		_company = value;
	}

	internal string GetProduct()
	{
		return _product;
	}

	internal void SetProduct(string value)
	{
		_product = value;
	}

	internal string GetPlatform()
	{
		return _platform;
	}

	internal void SetPlatform(string value)
	{
		_platform = value;
	}

	internal string GetCulture()
	{
		return _culture;
	}

	internal void SetCulture(string value)
	{
		_culture = value;
	}

	internal string GetComments()
	{
		return _comments;
	}

	internal void SetComments(string value)
	{
		_comments = value;
	}

	internal string GetTag()
	{
		return _tag;
	}

	internal void SetTag(string value)
	{
		_tag = value;
	}

	internal string GetPath()
	{
		return _path;
	}

	internal void SetPath(string value)
	{
		_path = value;
	}
}

/// <summary>
/// Writes the single byte 184, and its label is the hex text of that same value. It reports no
/// child objects by returning null rather than an empty list, and it ignores attributes.
/// </summary>
internal sealed class StubNode2 : GraphicsObjectBase
{
	public override IList<IBinaryData> CollectObjects()
	{
		return null;
	}

	public override string GetLabel()
	{
		return GraphicsObjectBase.ToHexString(184);
	}

	public override void WriteTo(CompactBinaryWriter writer)
	{
		writer.WriteByte(184);
	}

	protected internal override void ApplyAttribute(NodeBinding2 binding)
	{
	}
}
