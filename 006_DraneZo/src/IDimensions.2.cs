/// <summary>
/// Integer rectangle read as X, Y, width and height.
/// </summary>
internal interface IDimensions {
  int GetX();
  int GetY();
  int GetWidth();
  int GetHeight();
}
