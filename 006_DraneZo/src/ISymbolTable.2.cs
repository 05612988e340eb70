/*
 * Container node that exposes string aliases, integer-keyed entries and named metadata providers
 * as maps. It also provides provider and visitor-factory lists and looks up the provider for a
 * content element.
 */
using System.Collections.Generic;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface ISymbolTable : IContainerNode, cbz
{
    FontEntryMap<string, string> GetAliases();

    FontEntryMap<int, aqv> GetEntries();

    FontEntryMap<string, IMetadataProvider> GetProviders();

    System.Collections.Generic.List<IMetadataProvider> GetProviderList();

    System.Collections.Generic.List<IVisitorFactory> GetVisitorFactories();

    IMetadataProvider FindProvider(IContentElement element);
}
