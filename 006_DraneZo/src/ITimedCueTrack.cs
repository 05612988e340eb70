/// <summary>
/// Content stream whose cue timings (in, out, start, end, fade, hold, release) are INumericValue
/// and whose style is an IItemList3. Every one of these has a setter except cue-out, which is
/// read-only.
/// </summary>
internal interface ITimedCueTrack : IContentStream2, IDocumentObject, INodeBase
{
  INumericValue GetCueIn();

  INumericValue GetCueOut();

  void SetCueIn(INumericValue p0);

  IItemList3 GetCueStyle();

  void SetCueStyle(IItemList3 p0);

  INumericValue GetCueStart();

  void SetCueStart(INumericValue p0);

  INumericValue GetCueEnd();

  void SetCueEnd(INumericValue p0);

  INumericValue GetCueFade();

  void SetCueFade(INumericValue p0);

  INumericValue GetCueHold();

  void SetCueHold(INumericValue p0);

  INumericValue GetCueRelease();

  void SetCueRelease(INumericValue p0);
}
