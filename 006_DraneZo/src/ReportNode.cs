/*
 * Abstract report element that writes its output to a TextWriter.
 */
using System.IO;

internal abstract class ReportNode
{
    public abstract void WriteTo(TextWriter writer);
}
