/// <summary>
/// Exposes one numeric document node as int, uint, double, long or float, with a settable double.
/// </summary>
internal interface AnnotationList : IDocumentNode
{
    int AsInt();

    uint AsUInt();

    double AsDouble();

    long AsLong();

    float AsFloat();

    double GetDouble();

    void SetDouble(double value);

    string ToString();
}
