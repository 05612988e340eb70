/// <summary>
/// Single-method contract that returns content of type czr on request.
/// </summary>
internal interface IContentSource {
    czr GetContent();
}
