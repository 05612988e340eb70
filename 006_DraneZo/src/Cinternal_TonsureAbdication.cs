/// <summary>
/// Declares a font text filter and an abstract processor. The filter decodes the text of a node,
/// detects spaces, builds an int-to-string CMap from a font collection and applies text show
/// operators at an index. The processor turns an input and a context into an object.
/// </summary>
internal interface IFontTextFilter {
    string DecodeText(IContentNode2 node);
    bool IsSpace(IContentNode2 node);
    System.Collections.Generic.Dictionary<int, string> BuildCMap(DraneZo.Text.FontCollection fonts);
    void ApplyOperator(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator textOperator, int index, IContentNode2 node);
}
internal abstract class Processor {
    public abstract object Process(ProcessInput input, ProcessContext context);
}
