/*
 * Mutable long start, end and position within a stream range.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal sealed class StreamRange2
{
public long Start;
public long End;
public long Position;
}
