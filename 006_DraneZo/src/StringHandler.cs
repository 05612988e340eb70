/// <summary>
/// Delegate type receiving a single string value and returning nothing.
/// </summary>
internal delegate void StringHandler(string value);
