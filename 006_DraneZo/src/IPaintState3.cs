/// <summary>
/// Reports whether stroking and filling are on, and the current line width.
/// </summary>
internal interface IPaintState3
{
  bool IsStroked();
  bool IsFillOn();
  float GetLineWidth();
}
