internal sealed partial class LabeledPriorityNode : ElementWrapper
{
    /// <summary>
    /// The base receives a null registry; label and priority are stored as given and are only read
    /// back through the getters.
    /// </summary>
    internal LabeledPriorityNode(string label, int priority, ReferenceBase reference) : base((ResourceRegistry4)null, reference)
    {
        this.label = label;
        this.priority = priority;
    }

    internal int GetPriority()
    {
        return this.priority;
    }

    internal string GetLabel()
    {
        return this.label;
    }

    /// <summary>
    /// Every call throws, so this node can never produce a container copy, whether deep or shallow.
    /// </summary>
    internal override ItemContainer Instantiate(bool deep, ResourceRegistry4 registry, ItemContainer parent, int index = -1)
    {
        throw new System.NotSupportedException(StringDecoder2.GetString(1581242079));
    }

    /// <summary>
    /// Left empty, so children added to this node are discarded without error.
    /// </summary>
    internal override void AddChild(TreeNode4 child)
    {
    }
}
