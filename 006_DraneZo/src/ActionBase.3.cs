using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.Standard)]
internal abstract class ActionBase : IWritable2
{
    /// <summary>
    /// The abstract override forces each subclass to supply its own Accept.
    /// </summary>
    public abstract override void Accept(NodeVisitor3 visitor);
}
