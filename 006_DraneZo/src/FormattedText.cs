internal sealed partial class FormattedText : ItemEventArgs
{
    /// <summary>
    /// Sized entries carry a name and an order, which is set after construction with the Sized
    /// kind.
    /// </summary>
    internal static FormattedText CreateSized(string name, int order)
    {
        FormattedText formattedText = new FormattedText(name, NodeKind11.Sized);
        formattedText.SetOrder(order);
        return formattedText;
    }
    /// <summary>
    /// Bound entries carry both an order and a target origin.
    /// </summary>
    internal static FormattedText CreateBound(string name, StyleOrigin origin, int order)
    {
        FormattedText formattedText = new FormattedText(name, NodeKind11.Bound);
        formattedText.SetOrder(order);
        formattedText.SetTarget(origin);
        return formattedText;
    }
    /// <summary>
    /// Named entries hold only the name and kind; no order, target, offset or length is set.
    /// </summary>
    internal static FormattedText CreateNamed(string name) => new FormattedText(name, NodeKind11.Named);
    /// <summary>
    /// Ranged entries take a target plus a long offset and length instead of an order.
    /// </summary>
    internal static FormattedText CreateRanged(string name, StyleOrigin origin, long offset, long length)
    {
        FormattedText formattedText = new FormattedText(name, NodeKind11.Ranged);
        formattedText.SetTarget(origin);
        formattedText.SetOffset(offset);
        formattedText.SetLength(length);
        return formattedText;
    }
    /// <summary>
    /// Like CreateNamed, but with the Basic kind.
    /// </summary>
    internal static FormattedText CreateBasic(string name) => new FormattedText(name, NodeKind11.Basic);
}
