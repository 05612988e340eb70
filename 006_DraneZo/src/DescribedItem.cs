/// <summary>
/// Exposes the wrapped Target as an item. ToString joins a fixed prefix, the target's label (left
/// out when Target is null), a tag suffix that is dropped when the tag is 0, and a fixed closing
/// string.
/// </summary>
internal sealed class DescribedItem : TaggedItem
{
    public IRankedItem GetItem()
    {
        return Target;
    }

    public override string ToString()
    {
        string suffix = StringDecoder2.GetString(1580711038) + GetTag().ToString();
        if (GetTag() == 0)
        {
            suffix = string.Empty;
        }
        if (Target == null)
        {
            return StringDecoder2.GetString(1580710920) + suffix + StringDecoder2.GetString(1580704161);
        }
        return StringDecoder2.GetString(1580710920) + Target.GetLabel() + suffix + StringDecoder2.GetString(1580704161);
    }
}
