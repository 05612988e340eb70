/*
 * Abstract filter wrapping one Stream into another, plus an Apply step taking an ate.
 */
using System.IO;

internal abstract class StreamFilterBase
{
    [idp(true)]
    internal abstract Stream Filter(Stream arg0);

    [idp(true)]
    internal abstract void Apply(ate arg0);
}
