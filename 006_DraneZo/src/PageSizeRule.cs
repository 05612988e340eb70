/*
 * Rule whose Process applies a fixed 499 by 709 size to the context through SetSize and always
 * returns true.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

[Serializable]
internal sealed class PageSizeRule : ItemCollection21
{
    /// <summary>
    /// This size is shared by every Process call on the instance and is never changed.
    /// </summary>
    internal readonly System.Drawing.Size ItemProperty = new System.Drawing.Size(499, 709); 

    public PageSizeRule()
    {
    }

    public PageSizeRule(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580409420);
    }

    public override bool Process(ExecutionContext context)
    {
        SetSize(context, ItemProperty);
        return true;
    }
}
