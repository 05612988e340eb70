/// <summary>
/// Wraps a GraphicsRecorder2 and forwards almost every drawing, state, path, brush and text call to
/// it, so this class mostly adds export on top of the recorder's own state. The constructor's
/// stream is held until EndDocument. At that point the recorder's pages of ResizableBox items are
/// flattened in page order and written to the stream by a DocumentExporter, and the page lists are
/// then emptied. Copies made by Duplicate get a recorder built from this one but no stream of their
/// own.
/// </summary>
internal sealed class CanvasWriter : DrawingElement, IPlayable, IBorderSettings 
{ 
	private GraphicsRecorder2 recorder; 
	private System.IO.Stream stream; 
	public CanvasWriter(System.IO.Stream output) { stream = output; recorder = new GraphicsRecorder2(); } 
	/// <summary>
	/// The copy constructor leaves stream unset (null), so GetVersion on a copy reports 0 and a
	/// copy has no output of its own.
	/// </summary>
	internal CanvasWriter(CanvasWriter source) : base(source) { recorder = new GraphicsRecorder2(source.recorder); } 
	/// <summary>
	/// Only the recorder is reset; the stream and the base state set through SetClip are left as
	/// they are.
	/// </summary>
	internal override void Reset() { recorder.Reset(); } 
	/// <summary>
	/// The state goes to both the base class and the recorder, so the Clip value that EndDocument
	/// later casts and the recorder's own clip stay in step.
	/// </summary>
	internal override void SetClip(CanvasState state) { base.SetClip(state); recorder.SetClip(state); }
	internal override System.Drawing.Size GetDimensions() => recorder.GetDimensions();
	internal override void SetDimensions(System.Drawing.Size size) => recorder.SetDimensions(size);
	internal override System.Drawing.Color GetTint() => recorder.GetTint();
	internal override void SetTint(System.Drawing.Color color) => recorder.SetTint(color);
	internal override float GetScale() => recorder.GetScale();
	internal override void SetScale(float scale) => recorder.SetScale(scale);
	internal override System.Drawing.Pen GetOutlinePen() => recorder.GetOutlinePen();
	internal override void SetOutlinePen(System.Drawing.Pen pen) => recorder.SetOutlinePen(pen);
	internal override System.Drawing.Brush GetFill() => recorder.GetFill();
	internal override void SetFill(System.Drawing.Brush brush) => recorder.SetFill(brush);
	internal override System.Drawing.Brush GetBackground() => recorder.GetBackground();
	internal override void SetBackground(System.Drawing.Brush brush) => recorder.SetBackground(brush);
	internal override ClipRegion2 GetEffect() => recorder.GetEffect();
	internal override void SetEffect(ClipRegion2 effect) => recorder.SetEffect(effect);
	internal override void BeginDocument() => recorder.BeginDocument(); 
	/// <summary>
	/// Export runs only when the recorder has a page list. Clip must hold an ExportOptions, or the
	/// cast throws. Afterwards each page list and the outer list are cleared, so a later
	/// EndDocument finds no boxes and does not write the same boxes again.
	/// </summary>
	internal override void EndDocument() { recorder.EndDocument(); if (recorder.GetPages() == null) return; ExportPages(recorder.GetPages(), stream, (ExportOptions)Clip); foreach (System.Collections.Generic.List<ResizableBox> page in recorder.GetPages()) page.Clear(); recorder.GetPages().Clear(); } 
	internal override void EndClip() => recorder.EndClip(); 
	public void Finish() => recorder.Finish();
	public bool StartRun(string text) => recorder.StartRun(text);
	public bool StartRun(float x, float y) => recorder.StartRun(x, y); 
	public void FinishLine() => recorder.FinishLine();
	/// <summary>
	/// The argument is cast to CanvasWriter, so any other IBorderSettings implementation throws
	/// InvalidCastException instead of having its state copied.
	/// </summary>
	public void CopyStateFrom(IBorderSettings other) => recorder.CopyStateFrom(((CanvasWriter)other).recorder);
	public int GetDepth() => recorder.GetDepth();
	public int GetCount() => recorder.GetCount(); 
	public void Rewind() => recorder.Rewind(); 
	public void Advance() => recorder.Advance();
	internal void SetValue(string text) => recorder.DrawText(text);
	internal void SetValue(int value) => recorder.DrawText(value);
	internal void DrawText(int index, string text) => recorder.DrawTextAt(index, text);
	internal void DrawText(System.Drawing.PointF point, int index, string text) => recorder.DrawTextAt(point, index, text);
	public void AddRectangle(int index, System.Drawing.RectangleF rect) => recorder.DrawTextInRect(index, rect);
	public System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetRegions() => recorder.GetTextBoxes();
	/// <summary>
	/// The copy is built from the recorder before PushState runs on this recorder, so the copy
	/// starts from the state as it was before the push.
	/// </summary>
	internal override DrawingElement Duplicate() { CanvasWriter obj = new CanvasWriter(this); this.recorder.PushState(); return obj; } 
	internal override void BeginClip() => recorder.BeginClip();
	internal override void ApplyPath(System.Drawing.Drawing2D.Matrix matrix, System.Drawing.Drawing2D.GraphicsPath path) => recorder.ApplyPath(matrix, path); 
	internal override System.Drawing.Drawing2D.Matrix CreateMatrix() => recorder.CreateMatrix(); 
	internal override void ApplyMatrix(System.Drawing.Drawing2D.Matrix matrix) => recorder.ApplyMatrix(matrix); 
	internal override void SetTransform(System.Drawing.Drawing2D.Matrix matrix) => recorder.SetTransform(matrix);
	internal override void MoveTo(double x, double y) => recorder.MoveTo(x, y); 
	internal override void Rotate(double angle) => recorder.Rotate(angle);
	internal override void LineTo(double x, double y) => recorder.LineTo(x, y);
	internal override void Translate(double x, double y) => recorder.Translate(x, y); 
	internal override void AddPath(System.Drawing.Drawing2D.GraphicsPath path) => recorder.AddPath(path);
	internal override void SetPenWidth(float width) => recorder.SetPenWidth(width);
	internal override void SetLineCap(System.Drawing.Drawing2D.LineCap cap) => recorder.SetLineCap(cap); 
	internal override void SetLineJoin(System.Drawing.Drawing2D.LineJoin join) => recorder.SetLineJoin(join); 
	internal override void SetMiterLimit(float limit) => recorder.SetMiterLimit(limit); 
	internal override void SetDashPattern(double[] pattern, double offset, System.Drawing.Drawing2D.DashCap cap, float width) => recorder.SetDashPattern(pattern, offset, cap, width); 
	internal override void ApplyBrush(System.Drawing.SolidBrush brush) => recorder.ApplyBrush(brush);
	internal override void ApplyBrush(System.Drawing.Drawing2D.LinearGradientBrush brush) => recorder.ApplyBrush(brush);
	internal override void ApplyBrush(System.Drawing.TextureBrush brush) => recorder.ApplyBrush(brush);
	internal override void ApplyBrush(System.Drawing.Brush brush) => recorder.ApplyBrush(brush);
	internal override void DrawPath(System.Drawing.Drawing2D.GraphicsPath path) => recorder.DrawPath(path);
	internal override void FillPath(System.Drawing.Drawing2D.GraphicsPath path) => recorder.FillPath(path);
	/// <summary>
	/// The width is measured with the current effect's font, so GetEffect must return an effect
	/// with a font here. No mesh is passed.
	/// </summary>
	internal override void DrawText(string text, double x, double y) => recorder.DrawText(text, x, y, GetEffect().GetFont().MeasureWidth(text), null);
	internal override void DrawText(string text, double x, double y, double width, MeshData mesh, bool flag = false) => recorder.DrawText(text, x, y, width, mesh, flag); 
	/// <summary>
	/// The current stream length serves as the version number. It is 0 when there is no stream, and
	/// it can throw for a stream that does not support Length.
	/// </summary>
	internal override long GetVersion() => stream == null ? 0L : stream.Length;
	/// <summary>
	/// Flattens all pages into one array and exports it in a single call. For pages of 2 and 3
	/// boxes, the first loop gives count 5 and the nested loop fills slots 0 to 4 in page order.
	/// </summary>
	private static void ExportPages(System.Collections.Generic.List<System.Collections.Generic.List<ResizableBox>> pages, System.IO.Stream output, ExportOptions options) 
	{ 
		// Summing first sizes the array exactly, so the fill loop cannot run past its end.
		int count = 0; 
		foreach (System.Collections.Generic.List<ResizableBox> page in pages) 
		count += page.Count; 
		int count2 = 0; 
		ResizableBox[] array = new ResizableBox[count]; 
		foreach (System.Collections.Generic.List<ResizableBox> page in pages) 
		foreach (ResizableBox item in page) 
		{ array[count2] = item; count2++; } 
		{ 
			// The ResizableBox array is used as Element4[] through array covariance, without
			// copying the elements.
			Element4[] items = array; 
			AncestorNode node = new AncestorNode(items); 
			DocumentExporter exporter = new DocumentExporter(output, options, node.GetDocument()); 
			CompressionOptions compression = new CompressionOptions(); 
			compression.SetLevel(255); 
			// The exporter gets both the node and the document taken from it, with the compression
			// options set just above.
			exporter.WriteItems(node, compression); 
			// This only clears the local reference; the boxes are still held by the page lists
			// until EndDocument clears them.
			array = null; 
		} 
	}
	/// <summary>
	/// The text is passed to the recorder's ExportElements.
	/// </summary>
	internal void AddComment(string text) => recorder.ExportElements(text);
} 
