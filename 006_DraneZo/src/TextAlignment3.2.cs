/// <summary>
/// Four alignments numbered 0 to 3, so Left is the default zero value.
/// </summary>
internal enum TextAlignment3 : int { Left = 0, Center = 1, Right = 2, Justified = 3, }
