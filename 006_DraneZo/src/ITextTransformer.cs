/// <summary>
/// Takes a string and returns a transformed string.
/// </summary>
internal interface ITextTransformer { string Transform(string text); }
