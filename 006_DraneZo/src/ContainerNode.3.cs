/// <summary>
/// A non-terminal node list that takes in the children of another non-terminal list in MergeInto,
/// adding a separator first when needed. Once __nabe18147517bd5cecab76f13 has set abmf,
/// IsRedundantWith returns false and merging is refused.
/// </summary>
internal class ContainerNode : NodeList
{
    public override bool IsTerminal() {
        return false;
    }
    public override bool IsRedundantWith(NodeList other) {
        if (other.IsTerminal())
        {
            return false;
        }
        return !abmf;
    }
    public override bool CanMerge(NodeList other) {
        return false;
    }
    public override bool MergeInto(NodeList other, bool forceSeparator, ChildSink separator) {
        if (!IsRedundantWith(other))
        {
            return false;
        }
        // A forced separator is flagged fkso; otherwise a separator flagged 0 is added only when
        // the check on the last child returns false.
        if (forceSeparator)
        {
            separator.fxwb(FlagValues.fkso);
            base.Add((ChildNode)separator);
        }
        else if (!Last().__n06f7af9a6655574f7b04ac7a())
        {
            separator.fxwb(0);
            base.Add((ChildNode)separator);
        }
        foreach (ChildNode child in other)
        {
            base.Add(child);
        }
        return true;
    }
    public override NodeList __nabe18147517bd5cecab76f13() {
        abmf = true;
        return this;
    }
}
