using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Provides bindings for the elements of a named node list.
/// </summary>
internal sealed class ChildItemProvider : NamedProvider, IItemProvider
{
    #region Constructors
    public ChildItemProvider(): base(StringTable5.Lookup(-845017943), StringTable5.Lookup(-845017921))
    {
        this.gqsr(StringTable5.Lookup(-845017781));
    }

	#endregion

	#region Methods
    /// <summary>
    /// Gets the bindings for the elements of the node list.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <returns>The IList.</returns>
    internal override IList<ElementBinding> GetItems(Context4 context)
    {
        List<ElementBinding> list = new List<ElementBinding>();
        NodeListBase nodes = context.__n09ebcd1c293224793a4ebbe0(StringTable5.Lookup(-845017839));
        // Nodes that are not HtmlElement become null here and stay in the sequence.
        IEnumerable<HtmlElement> elements = ((IEnumerable<Node3>)nodes).Select(node => node as HtmlElement);
        if (elements.Any())
        {
            foreach (var item in elements)
            {
                // Each element adds one binding per key returned, and none when no key is
                // returned.
                foreach (string key in LanguageTagValidator.Instance.ValidateRequest(item))
                {
                    list.Add(new ElementBinding(this, key, new ObjectKindWrapper(item)));
                }
            }
        }

        // With no matching nodes the list is empty, never null.
        return list;
    }
    #endregion
}
