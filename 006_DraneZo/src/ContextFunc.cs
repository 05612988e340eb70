/// <summary>
/// Delegate that takes a name, a context ActionList and argument lists, and returns an ActionList.
/// </summary>
internal delegate ActionList ContextFunc(string name, ActionList context, ActionList[] args);
