/*
 * Keeps ImagePart items in an EntryMap keyed by each item's hpr() value, with lookup and
 * membership by that key and a count. Enumeration yields the stored items, not the keys.
 */
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class NamedItemCollection9 : IEnumerable
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private readonly EntryMap entries;

  public NamedItemCollection9() => this.entries = new EntryMap(false);

  public int GetCount() => this.entries.Count;

  public void Add(ImagePart tn) => this.entries.Add((object) tn.hpr(), (object) tn);

  public bool Contains(string key) => this.entries.Contains((object) key);

  [IndexerName("agmm")]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public ImagePart this[string key] => (ImagePart) this.entries[(object) key];

  IEnumerator IEnumerable.GetEnumerator() => this.entries.GetValueList().GetEnumerator();
}
