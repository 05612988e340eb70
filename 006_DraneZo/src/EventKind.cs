/*
 * Start and end kinds for stream, document, sequence and mapping, plus alias, scalar, comment.
 */
using System.Runtime.CompilerServices;
internal enum EventKind
{
None = 0,
StreamStart = 1,
StreamEnd = 2,
DocumentStart = 3,
DocumentEnd = 4,
Alias = 5,
Scalar = 6,
SequenceStart = 7,
SequenceEnd = 8,
MappingStart = 9,
MappingEnd = 10,
Comment = 11,
}
