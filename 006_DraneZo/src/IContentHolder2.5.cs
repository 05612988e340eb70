/// <summary>
/// COM-visible interface with a single read-only Content property of type mat.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ExtensionKind((ElementKind)1)]
internal interface IContentHolder2
{
    mat Content { get; }
}
