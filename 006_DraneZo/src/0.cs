/*
 * Holds several independent helpers. EmitContext forms a chain of contexts that share one root:
 * accessors for the state stack, flags, level, writer, pool, indent and options always go through
 * root, while scope, info, position, line and layout values live on each context. ListenerHub
 * keeps a static listener list that Broadcast fans calls out to. ItemReader walks the entries
 * parsed from a stream. OffsetCalculator yields a first offset and then a fixed end offset.
 * PathConverter2 rebuilds a GraphicsPath as a PathElement, one builder per figure.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class EmitContext
{
	/// <summary>
	/// On the root context this points to itself, so the shared accessors work the same on the root
	/// and on any child.
	/// </summary>
	private readonly EmitContext root;

	private readonly DocumentSource source;

	private readonly Stack<GroupKind> states;

	private int indent;

	private readonly IOutputWriter pool;

	private bool isTopLevel;

	private Stack<bool> flags;

	private CompareResult level;

	private OptionSet4 options;

	private bool isInline;

	private bool hasOutput;

	private GroupKind[] stateSnapshot;

	private MarkValue mark;

	private bool isSealed;

	private List<EmitContext> children;

	private MarkValue maxMark;

	private bool isRoot;

	private bool isBusy;

	private int counter;

	private TextWriter writer;

	private EmitContext owner;

	private SourceInfo info;

	private Node3 scope;

	private CommandBase5 target;

	private EmitContext parent;

	private int position;

	private int line;

	private EmitContext next;

	private bool isMarked;

	private int column;

	private int width;

	private int height;

	private bool isReady;

	private bool isDone;

	/// <summary>
	/// Seeds the state stack with None and the flag stack with false, so PeekState and PeekFlag
	/// have a value before anything is pushed.
	/// </summary>
	public EmitContext(DocumentSource source, TextWriter writer)
	{
		this.writer = writer;
		children = new List<EmitContext>();
		options = new OptionSet4();
		isTopLevel = true;
		this.source = source;
		pool = new IOutputWriter();
		states = new Stack<GroupKind>();
		states.Push(GroupKind.None);
		flags = new Stack<bool>();
		flags.Push(item: false);
		root = this;
		level = CompareResult.None;
		isRoot = true;
	}

	/// <summary>
	/// Used only by CreateChild. The stacks and lists stay null here because every shared accessor
	/// reads them from rootContext. Each child takes its position from the shared pool's
	/// GetNextPosition.
	/// </summary>
	private EmitContext(EmitContext rootContext, Node3 scope, SourceInfo info)
	{
		root = rootContext;
		SetScope(scope);
		SetInfo(info);
		SetPosition(GetPool().GetNextPosition());
	}

	/// <summary>
	/// Copies this context's maxMark and isRoot onto the root, then snapshots the root state stack.
	/// Stack.CopyTo writes in pop order, so index 0 holds the innermost state.
	/// </summary>
	public void CaptureState()
	{
		root.mark = maxMark;
		root.isSealed = isRoot;
		root.stateSnapshot = new GroupKind[root.states.Count];
		root.states.CopyTo(root.stateSnapshot, 0);
	}

	public MarkValue GetMark()
	{
		return root.mark;
	}

	public bool GetIsSealed()
	{
		return root.isSealed;
	}

	public GroupKind[] GetStateSnapshot()
	{
		return root.stateSnapshot;
	}

	public GroupKind[] GetStateArray()
	{
		return root.states.ToArray();
	}

	internal DocumentSource GetSource()
	{
		return root.source;
	}

	internal int GetCounter()
	{
		return root.counter;
	}

	internal void SetCounter(int value)
	{
		root.counter = value;
	}

	internal GroupKind PeekState()
	{
		return root.states.Peek();
	}

	internal TextWriter GetWriter()
	{
		return root.writer;
	}

	internal IOutputWriter GetPool()
	{
		return root.pool;
	}

	internal OptionSet4 GetOptions()
	{
		return root.options;
	}

	internal SourceInfo GetInfo()
	{
		return info;
	}

	private void SetInfo(SourceInfo value)
	{
		info = value;
	}

	internal Node3 GetScope()
	{
		return scope;
	}

	private void SetScope(Node3 value)
	{
		scope = value;
	}

	internal CommandBase5 GetTarget()
	{
		return target;
	}

	internal void SetTarget(CommandBase5 value)
	{
		target = value;
	}

	internal EmitContext GetParent()
	{
		return parent;
	}

	internal void SetParent(EmitContext value)
	{
		parent = value;
	}

	internal int GetPosition()
	{
		return position;
	}

	internal void SetPosition(int value)
	{
		position = value;
	}

	internal int GetLine()
	{
		return line;
	}

	internal void SetLine(int value)
	{
		line = value;
	}

	internal EmitContext GetNext()
	{
		return next;
	}

	internal void SetNext(EmitContext value)
	{
		next = value;
	}

	internal bool GetIsMarked()
	{
		return isMarked;
	}

	internal void SetIsMarked(bool value)
	{
		isMarked = value;
	}

	/// <summary>
	/// Keeps the largest mark seen on this context only. For example, raising with 2 and then 1
	/// leaves 2.
	/// </summary>
	public void RaiseMark(MarkValue value)
	{
		if (value > maxMark)
		{
			maxMark = value;
		}
	}

	internal MarkValue GetMaxMark()
	{
		return maxMark;
	}

	internal void SetMaxMark(MarkValue value)
	{
		maxMark = value;
	}

	internal bool GetIsRoot()
	{
		return isRoot;
	}

	internal void SetIsRoot(bool value)
	{
		isRoot = value;
	}

	internal EmitContext GetOwner()
	{
		return root.owner;
	}

	internal void SetOwner(EmitContext value)
	{
		root.owner = value;
	}

	internal bool GetIsTopLevel()
	{
		return root.isTopLevel;
	}

	internal void SetIsTopLevel(bool value)
	{
		root.isTopLevel = value;
	}

	internal bool GetIsInline()
	{
		return root.isInline;
	}

	internal void SetIsInline(bool value)
	{
		root.isInline = value;
	}

	internal bool GetIsBusy()
	{
		return root.isBusy;
	}

	internal void SetIsBusy(bool value)
	{
		root.isBusy = value;
	}

	internal bool GetHasOutput()
	{
		return root.hasOutput;
	}

	internal void SetHasOutput(bool value)
	{
		root.hasOutput = value;
	}

	public CompareResult GetLevel()
	{
		return root.level;
	}

	/// <summary>
	/// Works like RaiseMark, but on the one level shared through the root. Only ResetLevel lowers
	/// it back to None.
	/// </summary>
	public void RaiseLevel(CompareResult value)
	{
		if (value > root.level)
		{
			root.level = value;
		}
	}

	public void ResetLevel()
	{
		root.level = CompareResult.None;
	}

	public void PopFlag()
	{
		root.flags.Pop();
	}

	public void PushFlag(bool value)
	{
		root.flags.Push(value);
	}

	internal bool PeekFlag()
	{
		return root.flags.Peek();
	}

	internal List<EmitContext> GetChildren()
	{
		return root.children;
	}

	internal void SetChildren(List<EmitContext> value)
	{
		root.children = value;
	}

	internal int GetIndent()
	{
		return root.indent;
	}

	internal void SetIndent(int value)
	{
		root.indent = value;
	}

	internal int GetColumn()
	{
		return column;
	}

	internal void SetColumn(int value)
	{
		column = value;
	}

	internal int GetWidth()
	{
		return width;
	}

	internal void SetWidth(int value)
	{
		width = value;
	}

	internal int GetHeight()
	{
		return height;
	}

	internal void SetHeight(int value)
	{
		height = value;
	}

	internal bool GetIsReady()
	{
		return isReady;
	}

	internal void SetIsReady(bool value)
	{
		isReady = value;
	}

	internal bool GetIsDone()
	{
		return isDone;
	}

	internal void SetIsDone(bool value)
	{
		isDone = value;
	}

	/// <summary>
	/// Pairs with PushState, and it also hands this context back to the pool. An extra pop that
	/// removes the seeded None leaves the stack empty, and a later PeekState would then throw
	/// InvalidOperationException.
	/// </summary>
	public void PopAndRelease()
	{
		root.states.Pop();
		GetPool().Release(this);
	}

	public void PushState(GroupKind state)
	{
		root.states.Push(state);
	}

	/// <summary>
	/// The new child shares this context's root, and its next link points back to its creator, so
	/// next leads from a child back to the context that made it. It copies isRoot, column, width,
	/// height, isReady, isDone and maxMark. Target, parent, line and isMarked start at their
	/// defaults.
	/// </summary>
	public EmitContext CreateChild(Node3 scope, SourceInfo info)
	{
		EmitContext obj = new EmitContext(root, scope, info);
		obj.SetNext(this);
		MarkValue val = maxMark;
		obj.SetIsRoot(GetIsRoot());
		obj.SetColumn(GetColumn());
		obj.SetWidth(GetWidth());
		obj.SetHeight(GetHeight());
		obj.SetIsReady(GetIsReady());
		obj.SetIsDone(GetIsDone());
		obj.maxMark = val;
		return obj;
	}
}
internal sealed class ListenerHub
{
	internal interface IListener
	{
		void Handle(List<IShapeLayer> layers, string operatorName, string formName);
	}

	/// <summary>
	/// Stays null until the first Register. Unregister never sets it back to null, so HasListeners
	/// remains true even after the last listener is removed.
	/// </summary>
	private static List<IListener> listeners;

	public static void Register(IListener listener)
	{
		if (!HasListeners())
		{
			listeners = new List<IListener>();
		}
		listeners.Add(listener);
	}

	public static void Unregister(IListener listener)
	{
		if (HasListeners())
		{
			listeners.Remove(listener);
		}
	}

	/// <summary>
	/// With no listener ever registered, the call returns at once, even when operatorName is null.
	/// The null check only runs once a listener list exists.
	/// </summary>
	public static void Broadcast(List<IShapeLayer> layers, string operatorName, string formName)
	{
		if (HasListeners())
		{
			if (operatorName == null)
			{
				throw new NullReferenceException(StringTable5.Lookup(-843827851));
			}
			IValueCell<IListener> val = new ListIterator<IListener>(listeners);
			while (val.HasValue())
			{
				IListener val2 = val.GetValue();
				val2.Handle(layers, operatorName, formName);
			}
		}
	}

	public static bool HasListeners()
	{
		return listeners != null;
	}
}
internal sealed class ItemReader
{
	private readonly ItemSequence sequence;

	private readonly IEnumerator<CipherHeader> enumerator;

	/// <summary>
	/// Parses the whole stream up front. Callers must call MoveNext and get true before ReadString,
	/// CopyTo or ToMemoryStream, because those read the enumerator's Current entry.
	/// </summary>
	public ItemReader(Stream content)
	{
		sequence = ItemSequence.Parse(content);
		enumerator = sequence.GetEnumerator();
	}

	public bool MoveNext()
	{
		return enumerator.MoveNext();
	}

	public string ReadString()
	{
		return GetCurrent().GetText();
	}

	/// <summary>
	/// Rewinds the new stream to position 0, so the caller can read the copied entry from its
	/// start.
	/// </summary>
	public MemoryStream ToMemoryStream()
	{
		MemoryStream memoryStream = new MemoryStream();
		CopyTo(memoryStream);
		memoryStream.Position = 0L;
		return memoryStream;
	}

	public void CopyTo(Stream stream)
	{
		GetCurrent().WriteTo(stream);
	}

	private CipherHeader GetCurrent()
	{
		return enumerator.Current;
	}
}
internal static class ElementExtensions
{
	public static VisualStyle CloneWithoutFlag(this VisualStyle style)
	{
		// Keeps the enabled and locked values and always passes false as the third value.
		return new VisualStyle(style.GetEnabled(), style.GetLocked(), false);
	}
}
internal sealed class OffsetCalculator : INumericProvider
{
	private double firstValue;

	private double endValue;

	private bool isFirst = true;

	/// <summary>
	/// For example, with size 100, spacing 10 and padding 5, endValue is 85. An indent of 20 then
	/// gives a firstValue of 65, and an indent of 0 gives 95.
	/// </summary>
	public OffsetCalculator(Metrics3 metrics, double size)
	{
		endValue = size - metrics.GetSpacing() - metrics.GetPadding();
		if (metrics.GetIndent() > 0)
		{
			firstValue = endValue - metrics.GetIndent();
		}
		else
		{
			firstValue = endValue + metrics.GetSpacing();
		}
	}

	/// <summary>
	/// Returns firstValue on the first call only. Every later call returns endValue.
	/// </summary>
	public double NextValue()
	{
		if (isFirst)
		{
			isFirst = false;
			return GetFirstValue();
		}
		return GetEndValue();
	}

	public double GetFirstValue()
	{
		return firstValue;
	}

	public double GetEndValue()
	{
		return endValue;
	}
}
internal sealed class PathConverter2
{
	private PathElement element;

	private PathBuilder7 builder;

	private PointF lastPoint = PointF.Empty;

	private List<PointF> linePoints;

	private List<PointF> bezierPoints;

	public PathConverter2()
	{
	}

	/// <summary>
	/// Returns null for a path with no points. The GDI+ point types are read as follows: 0 starts a
	/// figure, 1 is a line point, 3 is a Bezier point, and the 0x80 bit (129, 131) marks the point
	/// that closes the figure.
	/// </summary>
	internal PathElement Convert(GraphicsPath path)
	{
		PathData pathData = path.PathData;
		if (pathData.Points.Length == 0)
		{
			return null;
		}
		linePoints = new List<PointF>();
		bezierPoints = new List<PointF>();
		element = new PathElement();
		element.SetFillMode(path.FillMode);
		for (int num = 0; num < pathData.Points.Length; num++)
		{
			switch (path.PathTypes[num])
			{
			// A start point ends any pending figure without closing it and opens a fresh builder.
			// The point itself is only remembered as lastPoint, which seeds the next run.
			case 0:
				FlushLines(close: false);
				FlushBeziers(close: false);
				lastPoint = pathData.Points[num];
				element.AddBuilder(builder = new PathBuilder7());
				break;
			case 1:
			case 129:
				AddLinePoint(pathData.Points[num]);
				if (path.PathTypes[num] == 129)
				{
					FlushLines(close: true);
				}
				break;
			case 3:
			case 131:
				AddBezierPoint(pathData.Points[num]);
				if (path.PathTypes[num] == 131)
				{
					FlushBeziers(close: true);
				}
				break;
			}
		}
		FlushLines(close: false);
		FlushBeziers(close: false);
		// A figure that got only a start point, such as a path holding one point, is kept as a
		// one-point line, so the point is not lost.
		if (builder != null && builder.GetCount() == 0)
		{
			builder.AddLines(new PointF[1] { lastPoint });
		}
		return element;
	}

	/// <summary>
	/// Switching from Bezier points to line points first flushes the Bezier run. A new run is
	/// seeded with lastPoint so the segment has its start point. For example, start (0,0) followed
	/// by lines (1,0) and (1,1) adds the points [(0,0),(1,0),(1,1)].
	/// </summary>
	private void AddLinePoint(PointF point)
	{
		if (bezierPoints.Count > 0)
		{
			FlushBeziers(close: false);
		}
		if (linePoints.Count == 0)
		{
			linePoints.Add(lastPoint);
		}
		linePoints.Add(point);
		lastPoint = point;
	}

	/// <summary>
	/// EndFigure runs whenever a builder exists, even when no points are pending. When close is
	/// true, the builder is dropped, so only a following start point supplies a new one.
	/// </summary>
	private void FlushLines(bool close)
	{
		if (linePoints.Count > 0)
		{
			builder.AddLines(linePoints.ToArray());
			linePoints.Clear();
		}
		if (builder != null)
		{
			builder.EndFigure(close);
		}
		if (close)
		{
			builder = null;
		}
	}

	/// <summary>
	/// Mirrors AddLinePoint. It flushes any pending line run first and seeds a new Bezier run with
	/// lastPoint, so the start point and the control points share one array.
	/// </summary>
	private void AddBezierPoint(PointF point)
	{
		if (linePoints.Count > 0)
		{
			FlushLines(close: false);
		}
		if (bezierPoints.Count == 0)
		{
			bezierPoints.Add(lastPoint);
		}
		bezierPoints.Add(point);
		lastPoint = point;
	}

	private void FlushBeziers(bool close)
	{
		if (bezierPoints.Count > 0)
		{
			builder.AddBeziers(bezierPoints.ToArray());
			bezierPoints.Clear();
		}
		if (builder != null)
		{
			builder.EndFigure(close);
		}
		if (close)
		{
			builder = null;
		}
	}
}
internal sealed class NoOpVisitor : ResourceBase
{
	/// <summary>
	/// Marks itself read-only and shared. Reset and Apply below have empty bodies, so the stored
	/// action is never invoked by this class.
	/// </summary>
	public NoOpVisitor(string name, ActionBase3 action)
	{
		Name = name;
		Action = action;
		TypeName = StringTable5.Lookup(-844660182);
		IsReadOnly = true;
		IsShared = true;
	}

	public override void Reset()
	{
	}

	public override void Apply(ActionBase3 action)
	{
	}
}
