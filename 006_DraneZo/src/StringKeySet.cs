/*
 * A dictionary whose values equal their keys, used as a set of strings. AddKey throws on a
 * duplicate, and the frozen flag changes only through Freeze and Unfreeze.
 */
using System.Collections.Generic;

internal sealed partial class StringKeySet : Dictionary<string, string>
{
  public void AddKey(string a) => this.Add(a, a);

  public void RemoveKey(string a) => this.Remove(a);

  public bool HasKey(string a) => this.ContainsKey(a);

  public int KeyCount() => this.Keys.Count;

  public bool IsFrozen() => this.byax;

  internal void Unfreeze() => this.byax = false;

  internal void Freeze() => this.byax = true;
}
