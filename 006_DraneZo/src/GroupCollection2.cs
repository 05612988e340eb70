using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.DIgnoreConstruct)]
internal partial class GroupCollection2 : RenderProcessorBase, IEnumerable<RenderProcessorBase>
{
    /// <summary>
    /// Gets the name of the node.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal override string GetNodeName()
    {
        return StringDecoder2.GetString(1580269407);
    }

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the collection.</returns>
    public IEnumerator<RenderProcessorBase> GetEnumerator()
    {
        // Cast throws at enumeration if a child is not a RenderProcessorBase; ValidateChild is
        // meant to keep such children out.
        return GetChildren().Cast<RenderProcessorBase>().GetEnumerator();
    }

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the collection.
    /// </returns>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Creates a new instance of data structure.
    /// </summary>
    /// <param name="creator">Creator.</param>
    /// <returns>The instance.</returns>
    internal static GroupCollection2 Create(Exporter creator)
    {
        return new GroupCollection2(creator);
    }

    /// <summary>
    /// Validates the item.
    /// </summary>
    /// <param name="item">The item.</param>
    protected override void ValidateChild(TreeNode18 item)
    {
        if (!(item is RenderProcessorBase))
        {
            // Items that are not render processors are rejected here.
            throw ExportException.CreateUnsupported();
        }
    }

    /// <summary>
    /// Accepts the specified visitor.
    /// </summary>
    /// <param name="visitor">The visitor.</param>
    public override void Accept(NodeVisitor7 visitor)
    {
        // Dispatches as an element, while CompositeNode3 dispatches as an action.
        visitor.VisitElement(this);
    }
}
