/// <summary>
/// Extends IFieldSink with draw calls for images, shapes, text runs, labels, styled text, links,
/// fields, check boxes, radios and combo boxes. Every draw call takes an untyped target object
/// first and an IPosition last. Flush takes only the target.
/// </summary>
internal interface IDrawingSink: IFieldSink
{
	void DrawImage(object target, int imageId, int width, int height, IPosition position);
	void DrawShape(object target, IPosition position);
	void DrawTextRun(object target, string text, int start, int length, IPosition position);
	void DrawLabel(object target, string text, int style, IPosition position);
	void DrawStyledText(object target, string text, int style, bool bold, bool italic, IPosition position);
	void DrawLink(object target, string text, string address, int style, bool bold, bool italic, IPosition position);
	void DrawField(object target, string name, string value, IPosition position);
	void DrawCheckBox(object target, string name, bool isChecked, IPosition position);
	void DrawRadio(object target, string name, IPosition position);
	void DrawComboBox(object target, string name, string value, IPosition position);
	void Flush(object target);
}
