/// <summary>
/// Holds two untyped objects and an int index as public fields.
/// </summary>
internal sealed class ValuePair3 { public object First; public object Second; public int Index; }
