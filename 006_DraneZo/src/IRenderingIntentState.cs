/*
 * Reports absolute and perceptual flags and an IPdfDictionary2 for the intent.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IRenderingIntentState
{
  bool IsAbsolute();

  bool IsPerceptual();

  IPdfDictionary2 GetIntent();
}
