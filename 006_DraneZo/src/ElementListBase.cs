/*
 * Abstract base that holds two separate lists of context providers, a primary one and a secondary
 * one. Each list is filled through its Add method and read through its getter, and subclasses
 * supply the context through GetContext.
 */
using System.Runtime.CompilerServices;

#nullable disable

internal abstract class ElementListBase : Options2, Source, IEntryList, ISecondaryEntryList
{
  private System.Collections.Generic.List<IContextProvider> entries = new System.Collections.Generic.List<IContextProvider>();
  private System.Collections.Generic.List<IContextProvider> secondaryItems = new System.Collections.Generic.List<IContextProvider>();

  internal ElementListBase()
  {
  }

  [SpecialName]
  public System.Collections.Generic.List<IContextProvider> GetEntries() => this.entries;

  public void AddEntry(IContextProvider pair) => this.entries.Add(pair);

  [SpecialName]
  public System.Collections.Generic.List<IContextProvider> GetSecondaryItems() => this.secondaryItems;

  public void AddSecondaryItem(IContextProvider pair) => this.secondaryItems.Add(pair);

  public virtual string GetLabel() => StringTable5.Lookup(-843644827);

  internal abstract ReportGenerator GetContext();
}
