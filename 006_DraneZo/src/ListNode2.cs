using System.Text;

/// <summary>
/// On Apply, reports an empty start of this kind to the root, but only if the root is an
/// ITagBinder.
/// </summary>
internal sealed class ListNode2 : PropertyDeclaration
{
    public override void Apply(IntVector3 position)
    {
        ITagBinder binder = FindRoot() as ITagBinder;
        if (binder != null)
        {
            binder.MarkStartEmpty(GetKind(), position);
        }
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(StringDecoder2.GetString(1579533626));
        builder.Append(base.ToString());
        builder.Append(']');
        return builder.ToString();
    }
}
