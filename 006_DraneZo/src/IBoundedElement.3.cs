/// <summary>
/// COM-visible contract for an element whose float rectangle bounds and rotation can each be read
/// and set, and which is disposable.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal interface IBoundedElement : IPositionable2, IRenderSession, IResourceType, System.IDisposable {
  System.Drawing.RectangleF GetBounds();
  void SetBounds(System.Drawing.RectangleF bounds);
  float GetRotation();
  void SetRotation(float rotation);
}
