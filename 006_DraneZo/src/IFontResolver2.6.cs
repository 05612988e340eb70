/// <summary>
/// Looks up a font by name, boldness and italics, optionally with a fallback, returning the node,
/// evaluator and path through out parameters.
/// </summary>
internal interface IFontResolver2
{
    bool TryResolve(string name, IDocumentNodeMap map, FontSearchOptions options, bool isBold, bool isItalic, out IDocumentNode5 node, out IFormulaEvaluator evaluator, out string path);
    bool TryResolveWithFallback(string name, IDocumentNodeMap map, FontSearchOptions options, bool isBold, bool isItalic, FontFallback fallback, out IDocumentNode5 node, out IFormulaEvaluator evaluator, out string path);
}
