/// <summary>
/// Document node that carries a settable double measure and a string label.
/// </summary>
internal interface IMeasuredItem2 : IDocumentNode
{
    double GetMeasure();
    void SetMeasure(double p0);
    string GetLabel();
    void SetLabel(string p0);
}
