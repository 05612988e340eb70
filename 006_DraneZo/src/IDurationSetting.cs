/// <summary>
/// Time span holder extended with a repeat count and an auto-play flag.
/// </summary>
internal interface IDurationSetting : ITimeSpanHolder
{
  int GetRepeatCount();

  void SetRepeatCount(int count);

  bool IsAutoPlay();

  void SetAutoPlay(bool autoPlay);
}
