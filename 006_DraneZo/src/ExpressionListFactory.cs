/// <summary>
/// Delegate type that builds an ExpressionList of T from a single ListItem.
/// </summary>
internal delegate ExpressionList<T> ExpressionListFactory<T>(ListItem item) where T : ListItem;
