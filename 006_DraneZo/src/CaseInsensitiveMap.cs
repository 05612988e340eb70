/*
 * Keeps key and value pairs in a list and finds keys by a linear scan that upper-cases both sides
 * before an ordinal compare, so "Abc" and "ABC" name the same entry. Set replaces the value of the
 * first match or appends a new entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class CaseInsensitiveMap : ICollection, IEnumerable
{
  private List<CaseInsensitiveMap.MapEntry> entries = new List<CaseInsensitiveMap.MapEntry>();

  System.Collections.IEnumerator IEnumerable.GetEnumerator() => (System.Collections.IEnumerator) this.entries.GetEnumerator();

  void ICollection.CopyTo(Array array, int index) => ((ICollection) this.entries).CopyTo(array, index);

  internal ValueObject this[string key]
  {
    // Find returns null for a missing key, so reading an absent key throws instead of returning
    // null.
    get => this.Find(key).GetValue();
    set => this.Set(key, value);
  }

  /// <summary>
  /// Appends without looking for an existing key, so duplicates are possible; Find, the indexer and
  /// Remove then act only on the earliest entry.
  /// </summary>
  public void Add(string key, ValueObject value) => this.Add(new CaseInsensitiveMap.MapEntry(key, value));

  public void Remove(string key)
  {
    CaseInsensitiveMap.MapEntry entry = this.Find(key);
    if (entry == null)
      return;
    // Only the first matching entry is removed, which matters if Add created duplicates.
    this.entries.Remove(entry);
  }

  public bool ContainsKey(string key) => this.Find(key) != null;

  private void Add(CaseInsensitiveMap.MapEntry entry) => this.entries.Add(entry);

  private void Set(string key, ValueObject value)
  {
    CaseInsensitiveMap.MapEntry entry = this.Find(key);
    if (entry == null)
      this.Add(key, value);
    else
      entry.SetValue(value);
  }

  private CaseInsensitiveMap.MapEntry Find(string key)
  {
    foreach (CaseInsensitiveMap.MapEntry entry in this.entries)
    {
      if (entry.MatchesKey(key))
        return entry;
    }
    return null;
  }

  public int Count => this.entries.Count;

  object ICollection.SyncRoot => ((ICollection) this.entries).SyncRoot;

  bool ICollection.IsSynchronized => ((ICollection) this.entries).IsSynchronized;

  private sealed class MapEntry
  {
    private ValueObject value;
    private readonly string key;
    /// <summary>
    /// -1 means not yet computed; GetHashCode fills it on first use from the upper-cased key, so it
    /// stays consistent with Equals.
    /// </summary>
    private int hashCode = -1;

    public MapEntry(string key, ValueObject value)
    {
      this.SetValue(value);
      this.key = key;
    }

    public string GetKey() => this.key;

    public ValueObject GetValue() => this.value;

    public void SetValue(ValueObject value) => this.value = value;

    /// <summary>
    /// Compares upper-cased keys. A null key throws here.
    /// </summary>
    public bool MatchesKey(string key) => string.Equals(this.GetKey().ToUpper(), key.ToUpper(), StringComparison.Ordinal);

    public override bool Equals(object obj)
    {
      CaseInsensitiveMap.MapEntry other;
      if ((other = obj as CaseInsensitiveMap.MapEntry) == null)
        return false;
      if (this == other)
        return true;
      // The cached hashes are compared first as a cheap filter; entries whose keys differ only in
      // case pass both tests and are equal.
      return other.GetHashCode() == this.GetHashCode() && string.Equals(other.GetKey().ToUpper(), this.GetKey().ToUpper(), StringComparison.Ordinal);
    }

    public override int GetHashCode()
    {
      if (this.hashCode == -1)
        this.hashCode = this.GetKey().ToUpper().GetHashCode();
      return this.hashCode;
    }
  }
}
