/// <summary>
/// IDocumentNode that reads int, unsigned, double, long, float and precision values, writes
/// doubles, and formats itself as a string.
/// </summary>
internal interface IMeasurable2 : IDocumentNode {
    int ReadInt();
    uint ReadUnsigned();
    double ReadDouble();
    long ReadLong();
    float ReadFloat();
    double ReadPrecision();
    void WriteDouble(double value);
    string ToString();
}
