/// <summary>
/// Sink with eleven Apply overloads, one per operation type; C# picks the overload from the
/// argument's static type at compile time.
/// </summary>
internal interface IOperationSink
{
    void Apply(jlf operation);
    void Apply(oyt operation);
    void Apply(jty operation);
    void Apply(dne operation);
    void Apply(dwl operation);
    void Apply(abjd operation);
    void Apply(gps operation);
    void Apply(vdi operation);
    void Apply(ndp operation);
    void Apply(evk operation);
    void Apply(xmi operation);
}
