/*
 * COM-visible document model that gives access to context, styles, settings and content types. It
 * supports element lookup and enumeration, the root element, sections and field handlers, and
 * element removal and insertion.
 */
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.Low)]
interface IDocumentModel
{
    IContext GetContext();
    ISettings GetStyles();
    IDocumentSettings GetSettings();
    IResources GetContentTypes();
    IElement FindElement(ElementQuery query);
    System.Collections.Generic.IEnumerable<IElement> GetElements();
    IElement GetRootElement();
    void RemoveElement(IElement element);
    void AddElement(IElement element, InsertPosition position);
    /// <summary>
    /// Insertion overload that takes only a position and no element argument.
    /// </summary>
    void AddElement(InsertPosition position);
    System.Collections.Generic.IEnumerable<ISection> GetSections();
    System.Collections.Generic.IEnumerable<IFieldHandler> GetFragments();
}
