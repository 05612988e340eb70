/// <summary>
/// Builds the child reader array by wrapping each of the source's children in a ChildItem. If any
/// child is not a ChildNode6, it throws a BuildException that names the source.
/// </summary>
internal sealed class ChildBuilder : FlagEnforcingBase
{
    protected override void EnsureChildren()
    {
        children = new IReader[source.GetChildren().Count];
        for (int i = 0; i < source.GetChildren().Count; i++)
        {
            if (source.GetChildren()[i] is not ChildNode6 childNode)
            {
                throw new BuildException(string.Format(StringTable5.Lookup(-844789689), source.GetName()));
            }

            children[i] = new ChildItem(childNode, source);
        }
    }
}
