/// <summary>
/// Page renderer with a render target, BeginRender and EndRender calls, and a visibility switch.
/// </summary>
internal interface IPageRenderer {
	RenderTarget GetTarget();
	void BeginRender();
	void EndRender();
	void SetVisible(bool visible);
}
