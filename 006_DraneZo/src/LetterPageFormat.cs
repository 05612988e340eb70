/*
 * An operation that sets the viewport to a fixed size of 612 by 792 each time it runs, and always
 * reports true.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal sealed class LetterPageFormat : OperationSet
{
    internal readonly Size pageSize = new Size(612, 792);

    public override string GetOperationName()
    {
        return StringTable5.Lookup(-845025436);
    }

    public LetterPageFormat()
    {
    }

    /// <summary>
    /// Deserialization has nothing to restore, because the field initializer sets pageSize in this
    /// constructor as well.
    /// </summary>
    public LetterPageFormat(SerializationInfo information, StreamingContext context)
    {
    }

    public override bool Execute(EvalStack stack)
    {
        ApplyViewportSize(stack, pageSize);
        return true;
    }
}
