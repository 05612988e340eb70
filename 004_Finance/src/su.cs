/// <summary>
/// Delegate that maps two string arguments to a ByteSource result.
/// </summary>
internal delegate ByteSource ResolveUriHandler(string text, string text1);
