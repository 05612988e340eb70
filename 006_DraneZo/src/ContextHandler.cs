/// <summary>
/// Callback mapping an scq source plus a caller state object to an olp result.
/// </summary>
internal delegate olp ContextHandler(scq source, object state);
