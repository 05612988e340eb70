/// <summary>
/// Abstract source of a short priority for each TreeNode18. Default is one shared instance whose
/// nested subclass returns 1 for every node.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute(ElementKind.Class)]
abstract class ValueProvider
{
    public static readonly ValueProvider Default = new FixedPriorityProvider();

    public abstract short GetPriority(TreeNode18 p0);

    private sealed class FixedPriorityProvider : ValueProvider
    {
        public override short GetPriority(TreeNode18 a)
        {
            return 1;
        }
    }
}
