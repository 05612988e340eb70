using System.Diagnostics.CodeAnalysis;

using Aspose;

internal sealed class TimestampedLabel
{
    private long timestamp;

    private string label;

    public TimestampedLabel()
    {
    }
}
