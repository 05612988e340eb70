/*
 * An abstract stream filter, with Transform from one Stream to another and Process onto an
 * OutputWriter, plus a single-method name provider.
 */
using System.IO;

internal abstract class IStreamFilter
{
    [tnz(true)]
    internal abstract Stream Transform(Stream input);

    [tnz(true)]
    internal abstract void Process(OutputWriter writer);
}

internal interface INamed2
{
    string GetName();
}
