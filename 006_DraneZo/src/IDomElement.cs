/*
 * Script-facing element navigation interface that adds access to child elements and CSS selector
 * queries.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

[System.Runtime.InteropServices.ComVisible(true)]
[Dispatch]
[ComPolicy(CompatibilityMode.Extended)]
internal interface IDomElement : IElementNavigation
{
    /// <summary>
    /// Bound to scripts as children. The first-child, last-child and count properties below have no
    /// binding-name attribute.
    /// </summary>
    [BindingName("children")]
    mqy Children
    {
        get;
    }

    DomElement FirstElementChild
    {
        get;
    }

    DomElement LastElementChild
    {
        get;
    }

    int ChildElementCount
    {
        get;
    }

    /// <summary>
    /// The result is marked nullable, so script callers may receive null. The all-matches query
    /// returns the separate mkp type instead.
    /// </summary>
    [BindingName("querySelector")]
    [JsNullable]
    DomElement QuerySelector(string selectors);

    [BindingName("querySelectorAll")]
    mkp QuerySelectorAll(string selectors);
}
