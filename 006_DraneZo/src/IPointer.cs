/// <summary>
/// Pointer with a byte cursor, a settable float position, and drawing into a path builder at x, y.
/// </summary>
internal interface IPointer {
  IByteCursor GetCursor();
  float GetPosition();
  void SetPosition(float position);
  void Draw(IPathBuilder builder, float x, float y);
}
