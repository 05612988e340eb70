/*
 * Extends IPageFactory2 with lists of child factories, widgets as IResourceOwner, and document
 * options, optionally filtered by kys.
 */
using System.Collections.Generic;
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using DraneZo;

internal interface IPageContainer : IPageFactory2
{
    System.Collections.Generic.List<IPageFactory2> GetChildren();
    System.Collections.Generic.List<IDocumentOptions> GetOptions();
    System.Collections.Generic.List<IDocumentOptions> GetOptions(kys filter);
    System.Collections.Generic.List<IResourceOwner> GetWidgets();
}
