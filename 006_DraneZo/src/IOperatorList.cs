/// <summary>
/// Named, cloneable operator list. It adds render metrics or arrays of idf operators, and fetches
/// an operator by index. It writes to a byte writer or a StringBuilder and has a settable
/// PdfContext parent.
/// </summary>
internal interface IOperatorList
{
    string? GetName();
    void Add(RenderMetrics metrics);
    void AddRange(idf[] operators);
    void WriteTo(IByteWriter writer);
    DraneZo.Operator GetOperator(int index);
    IOperatorList? Clone();
    PdfContext? GetParent();
    void SetParent(PdfContext parent);
    void AppendTo(System.Text.StringBuilder builder);
}
