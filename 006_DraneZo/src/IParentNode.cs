/*
 * COM-visible parent-node contract following the DOM ParentNode shape: a child collection exposed
 * as children, first and last element child, a child element count, and selector queries.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DefinitionAttribute]
[ComponentVersion(AttributeTarget.Version3)]
internal interface IParentNode : INodeNavigation
{
    [ApiNameAttribute("children")]
    dkg Children { get; }

    Element2 FirstElementChild { get; }

    Element2 LastElementChild { get; }

    int ChildElementCount { get; }

    /// <summary>
    /// The single-match query returns one Element2, while querySelectorAll returns an fjq
    /// collection, so callers handle the two results differently.
    /// </summary>
    [ApiNameAttribute("querySelector")]
    [LegacyAttribute]
    Element2 QuerySelector(string selectors);

    [ApiNameAttribute("querySelectorAll")]
    fjq QuerySelectorAll(string selectors);
}
