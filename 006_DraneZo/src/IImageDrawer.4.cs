/// <summary>
/// Tests whether an image can be drawn and draws it into an integer Rectangle. Both calls take the
/// same property bag and image.
/// </summary>
internal interface IImageDrawer : ITypedValue {
    bool CanDrawImage(IPropertyBag properties, System.Drawing.Image image);
    void DrawImageInRect(IPropertyBag properties, System.Drawing.Image image, System.Drawing.Rectangle bounds);
}
