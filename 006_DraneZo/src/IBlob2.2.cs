/// <summary>
/// Exposes a blob to script with a size, a type, and a slice that returns another blob from ulong
/// start and end values.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ElementType(ElementKind.Interface)]
internal interface IBlob2 {
    [BindingName("size")]
    ulong size {
        get;
    }

    [BindingName("type")]
    string type {
        get;
    }

    [BindingName("slice")]
    IBlob2 slice(ulong start, ulong end, string contentType);
}
