/// <summary>
/// Script-visible parent-node contract adding children, first and last element child, child element
/// count and selector queries. Only Children and the two query methods carry script names, and
/// querySelector is marked as possibly returning null while querySelectorAll returns an element
/// list.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Stable]
[ComInterfaceType(ComponentPriority.High)]
internal interface IElementContainer : IElementNavigation
{
    [ScriptName("children")]
    IChildren Children
    {
        get;
    }
    ColorSpaceInput FirstElementChild
    {
        get;
    }
    ColorSpaceInput LastElementChild
    {
        get;
    }
    int ChildElementCount
    {
        get;
    }
    [ScriptName("querySelector"), MayBeNull]
    ColorSpaceInput QuerySelector(string selectors);
    [ScriptName("querySelectorAll")]
    IElementList2 QuerySelectorAll(string selectors);
}
