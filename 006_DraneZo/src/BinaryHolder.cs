/// <summary>
/// Wraps a single public byte array field that callers read and assign.
/// </summary>
internal sealed class BinaryHolder { public byte[] Data; }
