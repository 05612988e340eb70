/// <summary>
/// Reads a named T0 value from a BufferSink and extends nsv.
/// </summary>
internal interface IValueReader<T0> : nsv
{
	T0 ReadValue(BufferSink sink, string name);
}
