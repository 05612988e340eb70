/// <summary>
/// Two Evaluate overloads with the same inputs and out parameters; the longer one adds a trailing
/// bool argument.
/// </summary>
internal interface IContentWriter
{
    void Evaluate(IDocumentAccessor p0, spn p1, double p2, out double p3, out double p4, out dhc[] p5, out bool p6, bool p7);

    void Evaluate(IDocumentAccessor p0, spn p1, double p2, out double p3, out double p4, out dhc[] p5, out bool p6);
}
