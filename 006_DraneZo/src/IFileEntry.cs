/// <summary>
/// Extends a script blob with a file name and a long last-modified value.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ElementType(ElementKind.Interface)]
internal interface IFileEntry : IBlob2 {
    string Name {
        get;
    }

    long LastModified {
        get;
    }
}
