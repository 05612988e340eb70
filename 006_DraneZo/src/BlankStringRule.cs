using System;
using System.Drawing.Printing;

[Serializable]
internal sealed class BlankStringRule : DescriptorBase3
{
    /// <summary>
    /// Error object raised when no current point exists.
    /// </summary>
    public override string GetDescription()
    {
        return StringDecoder2.GetString(1580225633);
    }
}
