internal sealed partial class AnnotationSpec : NodeBase
{
	private int order;

	private string label;

	/// <summary>
	/// The isShape flag picks one of two node kinds, Shape when true and Box when false; level and
	/// style go through the base setters.
	/// </summary>
	internal AnnotationSpec(string name, bool isShape, int level, int order, PaintStyle style, string label)
		: base(name, isShape ? NodeKind3.Shape : NodeKind3.Box)
	{
		SetLevel(level);
		SetStyle(style);
		this.order = order;
		this.label = label;
	}

	/// <summary>
	/// The factory methods each fix one node kind and then set only the pieces they are given, so
	/// order is never set through them.
	/// </summary>
	internal static AnnotationSpec CreateShape(string name, PaintStyle style, string label)
	{
		AnnotationSpec spec = new AnnotationSpec(name, NodeKind3.Shape);
		spec.SetStyle(style);
		spec.label = label;
		return spec;
	}

	internal static AnnotationSpec CreateLine(string name, PaintStyle style, string label)
	{
		AnnotationSpec spec = new AnnotationSpec(name, NodeKind3.Line);
		spec.SetStyle(style);
		spec.label = label;
		return spec;
	}

	internal static AnnotationSpec CreateBox(string name, PaintStyle style, string label)
	{
		AnnotationSpec spec = new AnnotationSpec(name, NodeKind3.Box);
		spec.SetStyle(style);
		spec.label = label;
		return spec;
	}

	/// <summary>
	/// CreatePath and CreateArc set no style.
	/// </summary>
	internal static AnnotationSpec CreatePath(string name, string label)
	{
		AnnotationSpec spec = new AnnotationSpec(name, NodeKind3.Path);
		spec.label = label;
		return spec;
	}

	internal static AnnotationSpec CreateArc(string name, string label)
	{
		AnnotationSpec spec = new AnnotationSpec(name, NodeKind3.Arc);
		spec.label = label;
		return spec;
	}

	/// <summary>
	/// CreateRange sets no label; it uses name as the node text and stores the start and end
	/// positions.
	/// </summary>
	internal static AnnotationSpec CreateRange(string name, PaintStyle style, long start, long end)
	{
		AnnotationSpec spec = new AnnotationSpec(name, NodeKind3.Range);
		spec.SetText(name);
		spec.SetStyle(style);
		spec.SetStart(start);
		spec.SetEnd(end);
		return spec;
	}

	internal int GetOrder()
	{
		return order;
	}

	internal string GetLabel()
	{
		return label;
	}
}
