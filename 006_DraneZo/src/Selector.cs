/// <summary>
/// Delegate that picks a T from an ISelectionSource of T.
/// </summary>
delegate T Selector<T>(ISelectionSource<T> source);
