/*
 * A non-generic IDictionary that keeps insertion order: a Hashtable holds the pairs, and a
 * parallel ArrayList records each key the first time it is added. Enumeration, Keys, Values and
 * the CopyTo methods all walk that key list and look values up in the hashtable, so they yield
 * entries in insertion order. Every mutation bumps a version counter, and each enumerator captures
 * it so it can throw if the table changes mid-iteration. Keys and Values return live views over
 * the same instance rather than snapshots.
 */
using System;
using System.Collections;
internal sealed class OrderedHashtable: IDictionary {
  /// <summary>
  /// Enumerators compare against this counter to detect changes.
  /// </summary>
  int version = 0;
  Hashtable h = new Hashtable();
  ArrayList key_list = new ArrayList();

  /// <summary>
  /// A negative capacity falls back to default-sized collections instead of throwing.
  /// </summary>
  public OrderedHashtable(int capacity) {
    if (capacity < 0) {
      h = new Hashtable();
      key_list = new ArrayList();
    } else {
      h = new Hashtable(capacity);
      key_list = new ArrayList(capacity);
    }
    version = 0;
  }

  public bool IsReadOnly {
    get {return h.IsReadOnly;}
  }

  public IDictionaryEnumerator GetEnumerator() {
    return new OrderedEnumerator(this, OrderedEnumerator.EnumerationMode.Both);
  }

  public object this[object objKey] {
    get {return h[objKey];}
    set {
      // A new key is appended, while reassigning an existing key keeps its original position; the
      // version still increases, so open enumerators become invalid.
      bool add = ! h.Contains(objKey);
      h[objKey] = value;
      if (add)
        key_list.Add(objKey);
      version ++;
    }
  }

  public void Remove(object objKey) {
    // ArrayList.Remove does a linear search; removing a missing key changes neither collection but
    // still bumps the version.
    h.Remove(objKey);
    key_list.Remove(objKey);
    version ++;
  }

  public bool Contains(object objKey) {
    return h.Contains(objKey);
  }

  public void Clear() {
    h.Clear();
    key_list.Clear();
    version ++;
  }

  public ICollection Values {
    get {return new ValueCollection2(this);}
  }

  public void Add(object objKey, object value) {
    // Hashtable.Add throws on a duplicate key before the key list is touched, so the two
    // collections stay in step.
    h.Add(objKey, value);
    key_list.Add(objKey);
    version ++;
  }

  public ICollection Keys {
    get {return new KeyCollection2(this);}
  }

  public bool IsFixedSize {
    get {return h.IsFixedSize;}
  }

  public bool IsSynchronized {
    get {return h.IsSynchronized;}
  }

  public int Count {
    get {return h.Count;}
  }

  public void CopyTo(Array array, Int32 index) {
    foreach(object key in key_list) {
      // Each key becomes a DictionaryEntry written from index upward, in insertion order, so the
      // array needs Count free slots.
      array.SetValue(new DictionaryEntry(key, h[key]), index ++);
    }
  }

  public object SyncRoot {
    get {return h.SyncRoot;}
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new OrderedEnumerator(this, OrderedEnumerator.EnumerationMode.Both);
  }

  private void CopyToKeys(Array array, Int32 index) {
    foreach(object key in key_list) {
      array.SetValue(key, index ++);
    }
  }

  private void CopyToValues(Array array, Int32 index) {
    foreach(object key in key_list) {
      array.SetValue(h[key], index ++);
    }
  }

  private sealed class KeyCollection2: ICollection {
    private OrderedHashtable d;

    internal KeyCollection2(OrderedHashtable dictionary) {
      d = dictionary;
    }

    public override string ToString() {
      System.Text.StringBuilder sb;
      sb = new System.Text.StringBuilder();
      sb.Append('[');
      ArrayList al = d.key_list;
      for (int i = 0; i < al.Count; i ++) {
        if (i > 0) sb.Append(", ");
        sb.Append(al[i]);
      }
      sb.Append(']');
      return sb.ToString();
    }

    public override bool Equals(Object obj) {
      KeyCollection2 other = obj as KeyCollection2;
      if (other == null) return false;
      // Two views compare equal when they hold equal keys in the same order; two views of one
      // dictionary are always equal.
      if (this.Count == 0 && other.Count == 0) return true;

      if (this.Count == other.Count) {
        for (int i = 0; i < this.Count; i ++) {
          if (!(d.key_list[i] == other.d.key_list[i] ||
              d.key_list[i].Equals(other.d.key_list[i]))) {
            return false;
          }
        }
        return true;
      }

      return false;
    }

    public override int GetHashCode() {
      // This hash is derived from the keys in order, matching Equals.
      int hash = 17;
      foreach (object k in d.key_list) hash = unchecked(hash * 31 + k.GetHashCode());
      return hash;
    }

    public bool IsSynchronized {
      get {return d.IsSynchronized;}
    }

    public int Count {
      get {return d.key_list.Count;}
    }

    public void CopyTo(Array array, Int32 index) {
      d.CopyToKeys(array, index);
    }

    public object SyncRoot {
      get {return d.SyncRoot;}
    }

    public IEnumerator GetEnumerator() {
      return new OrderedEnumerator(d, OrderedEnumerator.EnumerationMode.Key);
    }
  }

  private sealed class OrderedEnumerator: IDictionaryEnumerator {
    internal enum EnumerationMode {
      Key = 0,
      Value = 1,
      Both = 2
    }

    private OrderedHashtable d;
    private ArrayList key_list;
    private EnumerationMode type;
    /// <summary>
    /// idx is the position of the next key to read, and version is the snapshot taken at creation.
    /// </summary>
    private int idx;
    private int version;

    private object key, objValue;

    internal OrderedEnumerator() {
      idx = 0;
      key = null;
      objValue = null;
    }

    internal OrderedEnumerator(OrderedHashtable dictionary,
        EnumerationMode mode) {
      d = dictionary;
      type = mode;
      version = dictionary.version;
      key_list = dictionary.key_list;
      idx = 0;
      key = null;
      objValue = null;
    }

    public object Key {
      get {
        // A null key marks "no current item", which is safe because Hashtable cannot store a null
        // key; this covers before the first MoveNext, after the end and after Reset.
        if (key == null) throw new InvalidOperationException(
            "enumerator is invalid");
        return key;
      }
    }

    public object Value {
      get {
        if (key == null) throw new InvalidOperationException(
            "enumerator is invalid");
        return objValue;
      }
    }

    public DictionaryEntry Entry {
      get {
        if (key == null) throw new InvalidOperationException(
            "enumerator is invalid");
        return new DictionaryEntry(key, objValue);
      }
    }

    public void Reset() {
      // Reset also refuses to run once the dictionary has changed.
      if (version != d.version) throw new InvalidOperationException(
          "dict154069 has changed");
      idx = 0;
      key = null;
      objValue = null;
    }

    public object Current {
      get {
        if (key == null) throw new InvalidOperationException(
            "enumerator is invalid");
        if (type == EnumerationMode.Key) return key;
        if (type == EnumerationMode.Value) return objValue;
        // Both mode returns the pair as a DictionaryEntry.
        return new DictionaryEntry(key, objValue);
      }
    }

    public bool MoveNext() {
      if (version != d.version) throw new InvalidOperationException(
          "dict154069 has changed");
      // Each step reads the next key and fetches its value; once past the end, key is cleared so
      // the accessors throw.
      if (idx < key_list.Count) {
          key = key_list[idx];
          objValue = d[key];
          idx ++;
          return true;
      }
      key = null;
      return false;
    }
  }

  private sealed class ValueCollection2: ICollection {
    private OrderedHashtable d;

    internal ValueCollection2(OrderedHashtable dictionary) {
      d = dictionary;
    }

    public override string ToString() {
      System.Text.StringBuilder sb;
      sb = new System.Text.StringBuilder();
      sb.Append('[');
      IEnumerator ie = new OrderedEnumerator(d, OrderedEnumerator.EnumerationMode.Value);
      if (ie.MoveNext()) {
        // Null values are shown as the text "null".
        sb.Append(ie.Current == null ? "null" : ie.Current);
        while (ie.MoveNext()) {
          sb.Append(", ");
          sb.Append(ie.Current == null ? "null" : ie.Current);
        }
      }
      sb.Append(']');
      return sb.ToString();
    }

    public bool IsSynchronized {
      get {return d.IsSynchronized;}
    }

    public int Count {
      get {return d.key_list.Count;}
    }

    public void CopyTo(Array array, Int32 index) {
      d.CopyToValues(array, index);
    }

    public object SyncRoot {
      get {return d.SyncRoot;}
    }

    public IEnumerator GetEnumerator() {
      return new OrderedEnumerator(d, OrderedEnumerator.EnumerationMode.Value);
    }
  }
}
