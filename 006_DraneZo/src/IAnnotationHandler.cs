/// <summary>
/// Extends IGeometryPresenter with a creation callback, field open, close, change, focus and blur
/// callbacks, and pointer enter and leave callbacks.
/// </summary>
internal interface IAnnotationHandler : IGeometryPresenter
{
	void OnCreate(CreateArgs args);

	void OnOpen(FieldEventArgs args);

	void OnClose(FieldEventArgs args);

	void OnChange(FieldEventArgs args);

	void OnFocus(FieldEventArgs args);

	void OnBlur(FieldEventArgs args);

	void OnEnter(PointerEventArgs args);

	void OnLeave(PointerEventArgs args);
}
