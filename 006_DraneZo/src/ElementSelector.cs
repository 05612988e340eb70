/// <summary>
/// Delegate that maps an eki element to an szd&lt;T&gt;, where T must itself derive from eki.
/// </summary>
internal delegate szd<T> ElementSelector<T>(eki element) where T : eki;
