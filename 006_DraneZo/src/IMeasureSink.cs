/// <summary>
/// Single-method contract that accepts a siz measure to apply.
/// </summary>
internal interface IMeasureSink
{
    void Apply(siz measure);
}
