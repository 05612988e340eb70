/// <summary>
/// Turns text into a normalized string and is told whether the text is commented.
/// </summary>
internal interface INormalizer
{
  string Normalize(string text, bool isCommented);
}
