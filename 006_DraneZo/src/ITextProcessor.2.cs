/// <summary>
/// Processes lwv input and transforms an element's StyleDeclaration into another declaration.
/// </summary>
internal interface ITextProcessor
{
    void Process(lwv input);
    StyleDeclaration Transform(ElementNode element, StyleDeclaration style);
}
