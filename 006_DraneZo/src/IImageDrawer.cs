/// <summary>
/// Declares image drawing against an attribute container, either as a try call returning bool or
/// into given bounds.
/// </summary>
internal interface IImageDrawer : ITypedValue {
    bool TryDrawImage(IAttributeContainer container, System.Drawing.Image image);

    void DrawImage(IAttributeContainer container, System.Drawing.Image image, System.Drawing.Rectangle bounds);
}
