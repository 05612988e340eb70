/// <summary>
/// Event hub extending IScriptValues. It pairs add and remove for listeners and handlers and
/// subscribe and unsubscribe for yzl&lt;object&gt;. It also carries typed notifications for
/// selection, layout, page, zoom, key and mouse, plus Post, Send, Flush and Reset.
/// </summary>
internal interface IEventBinder2 : IScriptValues
{
	void AddListener(xjn p0);

	void RemoveListener(xjn p0);

	void HandleEvent(epd p0);

	void RaiseEvent(fml p0);

	void NotifyChanged(object p0);

	void OnFormatChanged(jzl p0);

	void NotifyDisposed(object p0);

	void Dispatch(object p0, yzl<object> p1);

	void SubscribeAll(yzl<object> p0);

	void OnSelectionChanged(hgf p0);

	void OnLayoutChanged(cgt p0);

	void OnPageChanged(uwo p0);

	void OnZoomChanged(gdb p0);

	/// <summary>
	/// Post takes an extra bool that Send does not have.
	/// </summary>
	void Post(kvo p0, object p1, bool p2);

	void Flush();

	void UnsubscribeAll(yzl<object> p0);

	void OnNamedEvent(string p0, object p1);

	void AddHandler(dku p0);

	void RemoveHandler(dku p0);

	void OnKeyPressed(hyb p0);

	void OnMouseDown(uko p0);

	void OnMouseUp(uko p0);

	void Send(kvo p0, object p1);

	void Reset();
}
