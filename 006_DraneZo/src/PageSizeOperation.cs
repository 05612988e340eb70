/*
 * A serializable operation whose Process sets the execution context's size to a fixed 595 by 842
 * and always reports success.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal sealed class PageSizeOperation : ItemCollection21
{
    internal readonly Size defaultPageSize = new Size(595, 842);

    public PageSizeOperation()
    {
    }

    /// <summary>
    /// Restores no state, and the size still comes from the field initializer.
    /// </summary>
    public PageSizeOperation(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return "CEC7B210CA4C46E2B69A36DECECD4E23";
    }

    public override bool Process(ExecutionContext args)
    {
        SetSize(args, defaultPageSize);
        return true;
    }
}
