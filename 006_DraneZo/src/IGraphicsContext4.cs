/// <summary>
/// Typed, disposable, COM-visible context with getter and setter pairs for a clip, typed IMatrix2,
/// and a transform, typed ImageTileMode.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IGraphicsContext4 : ITypedResource, System.IDisposable
{
    IMatrix2 GetClip();
    void SetClip(IMatrix2 value);
    ImageTileMode GetTransform();
    void SetTransform(ImageTileMode value);
}
