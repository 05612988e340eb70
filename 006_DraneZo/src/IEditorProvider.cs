/// <summary>
/// Single accessor returning the editor as an ITypedResource.
/// </summary>
internal interface IEditorProvider {
    ITypedResource GetEditor();
}
