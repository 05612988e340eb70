/// <summary>
/// COM-visible getter and setter pairs for a position and a size, where each setter takes the type
/// its getter returns.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IBoundedElement2
{
    uuw GetPosition();
    void SetPosition(uuw position);
    Request GetSize();
    void SetSize(Request size);
}
