/// <summary>
/// Returns line breaks as jagged int arrays for a text, a language and options, either within a
/// given width or without one; it can also report whether layout is ready.
/// </summary>
internal interface ILayoutCalculator
{
  bool IsLayoutReady();

  int[][] CalculateLineBreaks(ICharSequence text, string language, string options, int width);

  int[][] CalculateLineBreaks(ICharSequence text, string language, string options);
}
