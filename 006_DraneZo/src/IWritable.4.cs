/// <summary>
/// WriteHeader takes a qx, and WriteBody takes an IVisitorSink.
/// </summary>
internal interface IWritable
{
    void WriteHeader(global::qx p0);

    void WriteBody(global::IVisitorSink p0);
}
