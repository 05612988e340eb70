using System;
using System.Xml;

/// <summary>
/// One link of a chain: the first link whose handler accepts the node supplies the result.
/// </summary>
internal sealed class NodeResolver : IExpressionNode
{
    /// <summary>
    /// The handler.
    /// </summary>
    private readonly IControlModel handler;

    /// <summary>
    /// The next handler.
    /// </summary>
    private IExpressionNode next;

    /// <summary>
    /// Initializes a new instance of the <see cref="NodeResolver"/> class.
    /// </summary>
    /// <param name="handler">
    /// The handler.
    /// </param>
    public NodeResolver(IControlModel handler)
    {
        if (handler == null)
        {
            throw new ArgumentNullException(StringTable3.GetString(-1480431925));
        }

        this.handler = handler;
    }

    /// <summary>
    /// Gets the next handler.
    /// </summary>
    public IExpressionNode GetParentExpression() => this.next;

    /// <summary>
    /// Sets the next handler.
    /// </summary>
    public IExpressionNode Combine(IExpressionNode node)
    {
        this.next = node;
        // Returns this link, so a second Combine on the result replaces the next link set before;
        // a longer chain is built by combining on the inner link.
        return this;
    }

    /// <summary>
    /// Handles one node.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    /// <returns>
    /// The <see cref="ResolveResult"/>.
    /// </returns>
    public ResolveResult Resolve(XmlNode node)
    {
        if (this.handler != null && this.handler.CanHandle(node))
        {
            return this.handler.GetLabel();
        }

        // With no next link, the chain ends in the fixed default Intellelent.
        return GetParentExpression() != null ? GetParentExpression().Resolve(node) : ResolveResult.Intellelent;
    }
}
