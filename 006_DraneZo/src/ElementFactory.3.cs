/// <summary>
/// Delegate that builds a result from one eki argument, typed only as object.
/// </summary>
internal delegate object ElementFactory(eki p0);
