/*
 * Applies a fixed page size of 792 by 1224 through ApplyPageSize and always reports success.
 */
using System;
using System.Drawing;

[Serializable]
internal sealed class PageSizeRule : PageActionBase
{
    internal readonly Size pageSize = new Size(792, 1224);

    public PageSizeRule()
    {
    }

    /// <summary>
    /// Reads nothing from info, so a deserialized instance gets the same page size.
    /// </summary>
    public PageSizeRule(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetTitle()
    {
        return StringTable2.GetString2(-1499959782);
    }

    public override bool Apply(ActionContext context)
    {
        ApplyPageSize(context, pageSize);
        return true;
    }
}
