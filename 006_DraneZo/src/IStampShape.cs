/// <summary>
/// COM-visible stamp shape that is also a fill source, with float bounds and line width as get/set
/// pairs; as an IFillSource it is disposable and reports its FillKind.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Reveal(RevealOrder.Exposed)]
internal interface IStampShape : IDataBuffer, IShape, IFillSource, System.IDisposable
{
    System.Drawing.RectangleF GetBounds();

    void SetBounds(System.Drawing.RectangleF bounds);

    float GetLineWidth();

    void SetLineWidth(float width);
}
