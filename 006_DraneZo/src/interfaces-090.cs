/*
 * Declares several unrelated contracts. These are indexed access to ITextStateSettings on top of
 * RenderContext2, a contravariant distance measure, a chainable builder, a matrix-based drawing
 * surface and an abstract close writer. The rest are a clonable layout node, a delegate that folds
 * many BoundValue arguments into one, a Node list holder and a geometry source. None of them holds
 * state or code; implementers supply all behaviour.
 */
#pragma warning disable

/// <summary>
/// Extends RenderContext2, so an implementer must also supply those members. GetState and
/// SelectState address entries by int index, next to the PushState and PopState pair.
/// </summary>
internal interface IIndexedCollection : RenderContext2
{
	// -------------------- Methods

	 ITextStateSettings CurrentState();

	 int StateCount();

	 ITextStateSettings GetState(int p0);

	 void PushState();

	 void PopState();

	 void BeginText();

	 void EndText();

	 void SelectState(int p0);

	 void Reset();

	 void SetPattern(int p0, PatternKind2 p1);

	 void Flush();

	 void ShowGlyphs(char[] p0, int[] p1, int[] p2, bool p3);
}

/// <summary>
/// The in modifier makes T0 contravariant, so an IDistanceMetric&lt;object&gt; can be passed where
/// an IDistanceMetric&lt;string&gt; is expected.
/// </summary>
internal interface IDistanceMetric<in T0>
{
	// -------------------- Methods

	 double GetDistance(T0 p0, T0 p1);
}

/// <summary>
/// Append returns IBuilderChain, so calls can be chained as a.Append(x).Append(y). The signature
/// does not say whether the same instance comes back.
/// </summary>
internal interface IBuilderChain
{
	// -------------------- Methods

	 TextRunInfo GetRunInfo();

	 IBuilderChain Append(TextRunInfo p0);
}

/// <summary>
/// BeginTransform and PushTransform each accept either a single Matrix or an array of them.
/// </summary>
internal interface IMatrixTransformer
{
	// -------------------- Methods

	 void BeginTransform(System.Drawing.Drawing2D.Matrix p0, System.Drawing.SizeF p1, System.Drawing.RectangleF p2);

	 void BeginTransform(System.Drawing.Drawing2D.Matrix[] p0, System.Drawing.SizeF p1, System.Drawing.RectangleF p2);

	 void EndTransform();

	 void PushTransform(System.Drawing.Drawing2D.Matrix[] p0);

	 void PushTransform(System.Drawing.Drawing2D.Matrix p0);

	 void PopTransform();

	 void DrawText(string p0, string p1, int p2, string p3, int p4, System.Drawing.Color p5);

	 void DrawImage(int p0, int p1, int p2, int p3, int[][] p4, string p5);

	 void SetClip(System.Drawing.Rectangle p0);

	 void FillRectangle(System.Drawing.Rectangle p0, System.Drawing.Brush p1);

	 void DrawBorders(System.Drawing.Rectangle p0, BorderEdge p1, BorderEdge p2, BorderEdge p3, BorderEdge p4);

	 void DrawLine(System.Drawing.Point p0, System.Drawing.Point p1, int p2, System.Drawing.Color p3, zfj p4);

	 void DrawSvg(string p0, System.Drawing.Rectangle p1);

	 void DrawSvg(System.Xml.XmlDocument p0, System.Drawing.Rectangle p1);
}

internal abstract class ElementRendererBase
{
	// -------------------- Methods

	internal abstract void WriteClose(DocumentPrinter p0, bool p1);
}

/// <summary>
/// Clone returns the same interface type, so a copy can be used wherever the original was.
/// </summary>
internal interface ILayoutNode2
{
	// -------------------- Methods

	 ILayoutNode2 Clone();

	 FillResult CreateRenderer(System.Drawing.RectangleF p0, BoundsSource p1, bool p2);

	 bool IsReadOnly();
}

/// <summary>
/// Folds an array of BoundValue arguments into a single BoundValue. An empty array is still a legal
/// argument as far as the type goes.
/// </summary>
internal delegate BoundValue ValueTransform(BoundValue[] p0);

internal interface IItemListContainer
{
	// -------------------- Methods

	 System.Collections.Generic.List<Node> GetNodes();

	 void SetNodes(System.Collections.Generic.List<Node> p0);
}

internal interface IGeometryValues
{
	// -------------------- Methods

	 void Flow(IStrokeStyle p0, IMeasurer p1);

	 void SetCurrentMargin(double p0);

	 void SetCurrentPadding(double p0);

	 double FirstColumnX();

	 double FirstColumnY();

	 double MaxRensaViotent();
}
