/*
 * A keyed container of DocumentItem pairs, kept in an ordered map, that tracks back-references.
 * When a value resolves to another ConfigSection through GetDetails, this section enters itself in
 * that section's referrers map under the key. When a value resolves to a ValueList3 through
 * GetParent, it enters itself in the list's Bindings instead. The constructors register initial
 * entries, SetEntry and SetEntryByName detach the replaced value and attach the new one, and the
 * typed getters wrap GetEntryByName with casts and defaults. CloneTree copies a graph of sections
 * by deferring values already being cloned and patching them once every clone exists. SetMarked
 * walks up through parent or writes a boolean entry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

[Serializable]
internal partial class ConfigSection : AttributeBase, ILayoutBuilder2, System.Runtime.Serialization.ISerializable, IFlagHolder2 {
  /// <summary>
  /// The live key/value map. GetEntries returns this same instance, so writes made through it skip
  /// the referrer bookkeeping that SetEntry does.
  /// </summary>
  protected internal OrderedMap<DocumentItem, DocumentItem> Entries;
  /// <summary>
  /// SetEntry and SetEntryByName scan these list keys when a list value is stored. Its comparer
  /// comes from the shared static cache.
  /// </summary>
  internal Dictionary<ValueList3, char> StreamReferrers = new Dictionary<ValueList3, char>((IEqualityComparer<ValueList3>)GetStreamComparer());
  /// <summary>
  /// Sections that hold this one as a value, each mapped to the key under which it holds it. The
  /// constructors, SetEntry, SetEntryByName and RemoveEntry maintain it, and MergeNodes and
  /// SetEntry read it.
  /// </summary>
  private Dictionary<ConfigSection, DocumentItem> referrers = new Dictionary<ConfigSection, DocumentItem>((IEqualityComparer<ConfigSection>)GetSectionComparer());
  /// <summary>
  /// Returned by IsDirty, passed to each TextSegment6 built by SetText, and serialized by
  /// GetObjectData.
  /// </summary>
  protected bool deep;
  /// <summary>
  /// Set by SetMarked and the three-argument constructor. IsMarked ORs it with the stored boolean
  /// entry.
  /// </summary>
  protected bool marked;
  /// <summary>
  /// When non-null, SetMarked forwards the flag here instead of writing any entry.
  /// </summary>
  private IFlagHolder2 parent;
  /// <summary>
  /// Built lazily by the static getters below and shared by every instance, so each per-instance
  /// dictionary uses the same comparer object.
  /// </summary>
  private static ComparerCache<ValueList3> streamComparer;
  private static ComparerCache<ConfigSection> sectionComparer;
  /// <summary>
  /// Adopts the passed map as is and walks every non-null value. A value with a section gets this
  /// added once to that section's referrers; the continue means such a value is never checked for a
  /// list. Otherwise a list from GetParent gets a binding to this under the key.
  /// </summary>
  protected internal ConfigSection(string dictType, OrderedMap<DocumentItem, DocumentItem> Dictionary, bool bDeep) : base(dictType, true) {
    this.Entries = Dictionary;
    this.deep = bDeep;
    foreach (KeyValuePair<DocumentItem, DocumentItem> kvp in this.Entries) {
      if (kvp.Value != null) {
        ConfigSection x = kvp.Value.GetDetails();
        if (x != null) {
          if (!x.referrers.ContainsKey(this)) {
            x.referrers.Add(this, kvp.Key);
          }
          continue;
        }
        ValueList3 b = kvp.Value.GetParent();
        if (b != null && !b.Bindings.ContainsKey(this)) {
          b.Bindings.Add(this, kvp.Key);
        }
      }
    }
  }

  /// <summary>
  /// Same registration walk as the first constructor, but the label comes from the string table and
  /// marked is also set. DeepCopy builds its result through this overload.
  /// </summary>
  protected internal ConfigSection(OrderedMap<DocumentItem, DocumentItem> Dictionary, bool bImage, bool bAcroform) : base(StringTable5.Lookup(-845023763), true) {
    this.Entries = Dictionary;
    this.deep = bImage;
    this.marked = bAcroform;
    foreach (KeyValuePair<DocumentItem, DocumentItem> kvp in this.Entries) {
      if (kvp.Value != null) {
        ConfigSection x = kvp.Value.GetDetails();
        if (x != null) {
          if (!x.referrers.ContainsKey(this)) {
            x.referrers.Add(this, kvp.Key);
          }
          continue;
        }
        ValueList3 b = kvp.Value.GetParent();
        if (b != null && !b.Bindings.ContainsKey(this)) {
          b.Bindings.Add(this, kvp.Key);
        }
      }
    }
  }

  /// <summary>
  /// Reads the four values GetObjectData writes, under the same names. Unlike the other
  /// constructors, it does not walk the entries to register back-references, and marked keeps its
  /// default false.
  /// </summary>
  public ConfigSection (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(StringTable5.Lookup(-845023763), true) {
    this.Entries = (OrderedMap<DocumentItem, DocumentItem>)info.GetValue(StringTable5.Lookup(-844717856), typeof(OrderedMap<DocumentItem, DocumentItem>));
    this.Label = (string)info.GetValue(StringTable5.Lookup(-844749392), typeof(string));
    this.ObjectNumber = (int)info.GetValue(StringTable5.Lookup(-845027185), typeof(int));
    this.deep = (bool)info.GetValue(StringTable5.Lookup(-845023748), typeof(bool));
  }

  /// <summary>
  /// Pushes this section onto the visitor and reports success.
  /// </summary>
  public override bool WriteTo(EvalStack visitor) {
    ConfigSection thisDict = this;
    if (Label.Equals(StringTable5.Lookup(-845029640))) {
      EvalStack docVisitor = visitor;
      IntegerValue xrefVisitor = docVisitor.PeekAsIntValue();
    }
    visitor.Push(this);
    return true;
  }

  [SpecialName]
  public override string TypeName() {
    return StringTable5.Lookup(-845023857);
  }

  /// <summary>
  /// Counts map entries. NodeCount returns the same number.
  /// </summary>
  public virtual int EntryCount() {
    ConfigSection thisDict = this;
    int result = thisDict.Entries.Count;
    return result;
  }

  public virtual int NodeCount() {
    ConfigSection thisDict = this;
    int result = thisDict.Entries.Count;
    return result;
  }

  /// <summary>
  /// Runs in a fixed order: detach the old value's back-reference, store the new value, raise the
  /// mark for one label, then attach the new value. A value equal by reference to this section is
  /// stored but never registered, which avoids a self-referrer.
  /// </summary>
  public virtual void SetEntry(DocumentItem pdfKey, DocumentItem pdfValue) {
    DocumentItem oldValue;
    Entries.TryGetValue(pdfKey, out oldValue);
    // The old value is tested for a section first and then for a list, so a value with both only
    // loses its section link.
    if (oldValue != null) {
      if (oldValue.IsHidden()) {
        oldValue.GetDetails().referrers.Remove(this);
      }
      else if (oldValue.HasChildren()) {
        oldValue.GetParent().Bindings.Remove(this);
      }
    }
    Entries[pdfKey] = pdfValue;
    if (Label.Equals(StringTable5.Lookup(-845041535))) {
      SetMarked(true);
    }
    // For the new value the list case is tested before the section case.
    if (!ReferenceEquals(pdfValue, this) && pdfValue != null) {
      if (pdfValue.HasChildren()) {
        ValueList3 stream = pdfValue.GetParent();
        // Each other tracked list that is an ancestor of the new list is told to Seek this
        // section.
        foreach (var de in StreamReferrers) {
          if (ReferenceEquals(de.Key, stream))
            continue;
          if (de.Key.IsAncestorOf(stream)) {
            de.Key.Seek(this);
          }
        }
        // A referring section that tracks the new list calls ForgetKey on the key under which it
        // holds this section.
        foreach (var de2 in referrers) {
          if (de2.Key.HasReferrer(stream))
            de2.Key.Entries.ForgetKey(de2.Value);
        }
      }
      else if (pdfValue.IsHidden()) {
        // Registers this as a referrer of the nested section once. A repeated SetEntry with a
        // different key keeps the first key.
        ConfigSection dic = pdfValue.GetDetails();
        if (!dic.referrers.ContainsKey(this)) {
          dic.referrers.Add(this, pdfKey);
        }
        // If any tracked list is bound to the nested section, ForgetKey is called for pdfKey and
        // the method returns early.
        foreach (var de in StreamReferrers) {
          if (de.Key.HasBinding(dic)) {
            Entries.ForgetKey(pdfKey);
            return;
          }
        }
      }
    }
  }

  /// <summary>
  /// Does nothing when pdfKey is absent. Otherwise it copies every pair of pdfDictionary into the
  /// stored section's map, overwriting equal keys. These direct writes skip referrer bookkeeping.
  /// </summary>
  public virtual void Merge(DocumentItem pdfKey, ConfigSection pdfDictionary) {
    DocumentItem dictionary = GetEntry(pdfKey);
    if (dictionary != null) {
      ConfigSection dict = dictionary.GetDetails();
      foreach (KeyValuePair<DocumentItem, DocumentItem> kvp in pdfDictionary.GetEntries()) {
        DocumentItem key = kvp.Key;
        DocumentItem value = kvp.Value;
        dict.GetEntry(key);
        dict.GetEntries()[key] = value;
      }
    }
  }

  /// <summary>
  /// Copies items by index for stream.Length positions, so streamObject must hold at least that
  /// many items or the indexer fails.
  /// </summary>
  public virtual void Merge(ValueList3 stream, ValueList3 streamObject) {
    for (int i = 0; i < stream.Length; i++) {
      stream.Items[i] = streamObject.Items[i];
    }
  }

  /// <summary>
  /// Empties the map directly. Sections and lists that were registered through the removed values
  /// are not touched.
  /// </summary>
  public virtual void Clear() {
    ConfigSection thisDict = this;
    thisDict.Entries.ClearAll();
  }

  /// <summary>
  /// Mirrors SetEntry under a NamedKey built from the string. When a section value is stored, it
  /// registers the referrer but skips the StreamReferrers scan and the early ForgetKey.
  /// </summary>
  public virtual void SetEntryByName(string pdfKey, DocumentItem pdfValue) {
    DocumentItem oldValue;
    NamedKey key = new NamedKey(pdfKey);
    Entries.TryGetValue(key, out oldValue);
    if (oldValue != null) {
      if (oldValue.IsHidden()) {
        oldValue.GetDetails().referrers.Remove(this);
      }
      else if (oldValue.HasChildren()) {
        oldValue.GetParent().Bindings.Remove(this);
      }
    }
    Entries[key] = pdfValue;
    if (Label.Equals(StringTable5.Lookup(-845041535))) {
      SetMarked(true);
    }
    if (!ReferenceEquals(pdfValue, this) && pdfValue != null) {
      if (pdfValue.HasChildren()) {
        ValueList3 stream = pdfValue.GetParent();
        foreach (var de in StreamReferrers) {
          if (!ReferenceEquals(de.Key, stream) && de.Key.IsAncestorOf(stream)) {
            de.Key.Seek(this);
          }
        }
        foreach (var de2 in referrers) {
          if (de2.Key.HasReferrer(stream))
            de2.Key.Entries.ForgetKey(de2.Value);
        }
      }
      else if (pdfValue.IsHidden()) {
        ConfigSection dic = pdfValue.GetDetails();
        if (!dic.referrers.ContainsKey(this)) {
          dic.referrers.Add(this, key);
        }
      }
    }
  }

  /// <summary>
  /// Writes the map directly, so the old value's back-reference is not detached. The new text
  /// carries this section's deep flag.
  /// </summary>
  public virtual void SetText(string pdfKey, string pdfValue) {
    Entries[new NamedKey(pdfKey)] = new TextSegment6(pdfValue, this.deep);
    if (Label.Equals(StringTable5.Lookup(-845041535))) {
      SetMarked(true);
    }
  }

  /// <summary>
  /// This setter and the next two overwrite the entry directly, without marking or bookkeeping.
  /// </summary>
  public virtual void SetInt(string pdfKey, int value) {
    Entries[new NamedKey(pdfKey)] = new IntegerValue(value);
  }

  public virtual void SetDouble(string pdfKey, double value) {
    Entries[new NamedKey(pdfKey)] = new DoubleValue(value);
  }

  public virtual void SetBool(string pdfKey, bool value) {
    Entries[new NamedKey(pdfKey)] = new BoolValue(value);
  }

  /// <summary>
  /// Builds and enables the array, then stores it through SetEntry so the normal bookkeeping
  /// applies.
  /// </summary>
  public virtual void SetTextArray(NamedKey name, string[] strArray, bool bDeep) {
    ArrayNode array = new ArrayNode(strArray, bDeep);
    array.Enable();
    SetEntry((DocumentItem)name, (DocumentItem)array);
  }

  /// <summary>
  /// Returns a snapshot of the keys in map order. Changing the array does not change the map.
  /// </summary>
  public virtual DocumentItem[] GetKeys() {
    DocumentItem[] keys = new DocumentItem[Entries.Count];
    Entries.GetKeys().CopyTo(keys, 0);
    return keys;
  }

  public virtual bool ContainsKey3(NamedKey key) {
    ConfigSection thisDict = this;
    return thisDict.Entries.ContainsKey(key);
  }

  /// <summary>
  /// Returns {key, value} for the first key in map order, or null when the map is empty.
  /// </summary>
  public virtual object[] GetFirstPair() {
    if (Entries.Count == 0) {
      return null;
    }
    object[] pair = new object[2];
    IEnumerator<DocumentItem> keys = Entries.GetKeys().GetEnumerator();
    keys.MoveNext();
    pair[0] = keys.Current;
    pair[1] = Entries[(DocumentItem)pair[0]];
    return pair;
  }

  /// <summary>
  /// Returns null both for an absent key and for a key stored with a null value, so callers cannot
  /// tell the two apart.
  /// </summary>
  public virtual DocumentItem GetEntry(DocumentItem pdfKey) {
    ConfigSection thisDict = this;
    DocumentItem result;
    if (thisDict.Entries.TryGetValue(pdfKey, out result)) {
      return result;
    }
    return null;
  }

  public virtual DocumentItem GetEntryByName(string pdfKey) {
    ConfigSection thisDict = this;
    return thisDict.GetEntry((DocumentItem)new NamedKey(pdfKey));
  }

  /// <summary>
  /// Looks up by an IntegerValue key, so entries stored under a NamedKey are not found here.
  /// </summary>
  public virtual DocumentItem GetEntryByIndex(int idx) {
    ConfigSection thisDict = this;
    return thisDict.GetEntry((DocumentItem)new IntegerValue(idx));
  }

  public virtual string GetText(string pdfKey) {
    ConfigSection thisDict = this;
    return thisDict.GetTextByKey(new NamedKey(pdfKey));
  }

  /// <summary>
  /// A TextSegment6 gives its string, and any other non-null value is cast to NamedKey. A value of
  /// another type therefore throws InvalidCastException, whereas TryGetTextByKey returns null.
  /// </summary>
  public virtual string GetTextByKey(NamedKey pdfName) {
    DocumentItem dictValue = GetEntry((DocumentItem)pdfName);
    if (dictValue != null) {
      if (dictValue is TextSegment6) {
        return ((TextSegment6)dictValue).GetString();
      }
      return ((NamedKey)dictValue).Name();
    }
    return null;
  }

  public virtual string TryGetText(string pdfKey) {
    ConfigSection thisDict = this;
    return thisDict.TryGetTextByKey(new NamedKey(pdfKey));
  }

  public virtual string TryGetTextByKey(NamedKey pdfName) {
    DocumentItem dictValue = GetEntry((DocumentItem)pdfName);
    if (dictValue != null) {
      if (dictValue is TextSegment6) {
        return ((TextSegment6)dictValue).GetString();
      }
      if (dictValue is NamedKey) {
        return ((NamedKey)dictValue).Name();
      }
    }
    return null;
  }

  /// <summary>
  /// Direct cast: a stored value of another type throws InvalidCastException.
  /// </summary>
  public virtual ActionTypeBase GetGroup(string pdfKey) {
    DocumentItem dictValue = GetEntryByName(pdfKey);
    if (dictValue != null) {
      return (ActionTypeBase)dictValue;
    }
    return null;
  }

  /// <summary>
  /// Returns 0 for a missing key. A present non-IntegerValue throws on the cast.
  /// </summary>
  public virtual int GetInt(string pdfKey) {
    DocumentItem dictValue = GetEntryByName(pdfKey);
    if (dictValue != null) {
      return ((IntegerValue)dictValue).GetInt();
    }
    return 0;
  }

  /// <summary>
  /// Reads a fixed key from the string table and defaults to 1 when it is absent.
  /// </summary>
  public virtual int GetDefaultInt() {
    DocumentItem dictValue = GetEntryByName(StringTable5.Lookup(-844776370));
    if (dictValue != null) {
      return ((IntegerValue)dictValue).GetInt();
    }
    return 1;
  }

  /// <summary>
  /// Returns 0.0 for a missing key. A stored non-DoubleValue throws on the cast.
  /// </summary>
  public virtual double GetDouble(string pdfKey) {
    DocumentItem dictValue = GetEntryByName(pdfKey);
    if (dictValue != null) {
      return ((DoubleValue)dictValue).GetValue();
    }
    return .0d;
  }

  /// <summary>
  /// Returns false for a missing key. A stored non-BoolValue throws on the cast.
  /// </summary>
  public virtual bool GetBool(string pdfKey) {
    DocumentItem dictValue = GetEntryByName(pdfKey);
    return dictValue != null && ((BoolValue)dictValue).GetValue();
  }

  /// <summary>
  /// Delegates to the stored value's GetParent and returns null only when the key is missing.
  /// </summary>
  public virtual ValueList3 GetStream(string pdfKey) {
    DocumentItem dictValue = GetEntryByName(pdfKey);
    if (dictValue != null) {
      return dictValue.GetParent();
    }
    return null;
  }

  public virtual ConfigSection GetNode(string pdfKey) {
    DocumentItem dictValue = GetEntryByName(pdfKey);
    if (dictValue != null) {
      return dictValue.GetDetails();
    }
    return null;
  }

  /// <summary>
  /// Requires every value to be an IntegerValue and returns {minimum, maximum}. Values 5, 2 and 9
  /// give {2, 9}. An empty map gives {int.MaxValue, 0}, and because the maximum starts at 0,
  /// all-negative values such as -3 and -1 give {-3, 0}.
  /// </summary>
  public int[] GetRange() {
    int firstPageObjNum = int.MaxValue;
    int numPages = 0;
    foreach (DocumentItem pdfValue in Entries.Values) {
      if (!(pdfValue is IntegerValue))
        throw new InvalidCastException(StringTable5.Lookup(-845023856));
      IntegerValue pagenum = (IntegerValue)pdfValue;
      if (pagenum.GetInt() < firstPageObjNum) {
        firstPageObjNum = pagenum.GetInt();
      }
      if (pagenum.GetInt() > numPages) {
        numPages = pagenum.GetInt();
      }
    }
    return new int[]{ firstPageObjNum, numPages };
  }

  /// <summary>
  /// A linear scan in map order that returns the first key whose integer value equals page_num, or
  /// null. Any non-NamedKey key or non-IntegerValue value met before a match throws.
  /// </summary>
  public NamedKey FindKeyByValue(int page_num) {
    NamedKey key = null;
    NamedKey found = null;
    foreach (DocumentItem pdfKey in Entries.GetKeys()) {
      if (!(pdfKey is NamedKey))
        throw new InvalidCastException(StringTable5.Lookup(-845023810));
      key = (NamedKey)pdfKey;
      DocumentItem pdfValue = Entries[key];
      if (!(pdfValue is IntegerValue))
        throw new InvalidCastException(StringTable5.Lookup(-845023664));
      if (((IntegerValue)pdfValue).GetInt() == page_num) {
        NamedKey t = key;
        found = t;
        return found;
      }
    }
    return found;
  }

  /// <summary>
  /// Drops this from a nested section's referrers before removing the key. List Bindings are left
  /// as they are. Returns whatever RemoveKey reports.
  /// </summary>
  public virtual bool RemoveEntry(DocumentItem pdfKey) {
    ConfigSection thisDict = this;
    DocumentItem value;
    thisDict.Entries.TryGetValue(pdfKey, out value);
    if (value != null && value.IsHidden()) {
      value.GetDetails().referrers.Remove(this);
    }
    return thisDict.Entries.RemoveKey(pdfKey);
  }

  public virtual bool RemoveEntryByName(string pdfKey) {
    NamedKey pdfName = new NamedKey(pdfKey);
    DocumentItem value;
    Entries.TryGetValue((DocumentItem)pdfName, out value);
    if (value != null && value.IsHidden()) {
      value.GetDetails().referrers.Remove(this);
    }
    return Entries.RemoveKey((DocumentItem)pdfName);
  }

  /// <summary>
  /// Writes each pair into desDict's map directly, overwriting equal keys. The value references are
  /// shared, and desDict's referrer bookkeeping is not updated.
  /// </summary>
  public virtual void CopyEntriesTo(ConfigSection desDict) {
    foreach (var de in Entries) {
      DocumentItem key = de.Key;
      DocumentItem value = de.Value;
      desDict.Entries[key] = value;
    }
  }

  /// <summary>
  /// For each pair it pushes the key, then the value, then lets docArray.Apply consume them from
  /// the visitor.
  /// </summary>
  public virtual void WriteEntries(ArrayNode docArray, EvalStack docVisitor) {
    foreach (var de in Entries) {
      DocumentItem key = de.Key;
      docVisitor.Push(key);
      docVisitor.Push(Entries[key]);
      docArray.Apply(docVisitor);
    }
  }

  /// <summary>
  /// Delegates to the map. CloneTree keys its tracking tables by this value.
  /// </summary>
  public override int GetHashCode() {
    ConfigSection thisDict = this;
    int result = thisDict.Entries.GetHashCode();
    return result;
  }

  /// <summary>
  /// Needs equal counts and every key present in the other map. Two null values count as equal.
  /// When the other value is an ILayoutBuilder2 that is not a TextSegment6, the comparison is
  /// skipped, so nested sections never decide the result. For example, {A: 1, B: section X} equals
  /// {A: 1, B: section Y}.
  /// </summary>
  public override bool Equals(object obj) {
    if (obj is ConfigSection) {
      if (ReferenceEquals(this, obj)) {
        return true;
      }
      ConfigSection dict = (ConfigSection)obj;
      Dictionary<DocumentItem, DocumentItem> dicTo = dict.Entries;
      if (this.Entries.Count != dicTo.Count) {
        return false;
      }
      foreach (DocumentItem key1 in Entries.GetKeys()) {
        DocumentItem value1 = Entries[key1];
        if (dicTo.ContainsKey(key1)) {
          DocumentItem value2 = dicTo[key1];
          if ((value1 != null || value2 != null) && !(value2 is ILayoutBuilder2 && (!(value2 is TextSegment6))) && !object.Equals(value1, value2)) {
            return false;
          }
        }
        else {
          return false;
        }
      }
      return true;
    }
    return false;
  }

  /// <summary>
  /// Reports the deep flag.
  /// </summary>
  public bool IsDirty() {
    ConfigSection thisDict = this;
    bool result = thisDict.deep;
    return result;
  }

  /// <summary>
  /// Builds a section from this section's map and deep flag through the two-argument constructor.
  /// </summary>
  public override object Clone() {
    ConfigSection thisDict = this;
    ConfigSection result = new ConfigSection(thisDict.Entries, IsDirty());
    return result;
  }

  /// <summary>
  /// Entries are copied one level deep, so the new section holds the same value references. Its
  /// constructor registers it as a referrer of nested sections, and deep and marked carry over.
  /// </summary>
  public override DocumentItem DeepCopy() {
    OrderedMap<DocumentItem, DocumentItem> hashtable = CopyEntries();
    ConfigSection thisDict = this;
    bool bImage = thisDict.deep;
    ConfigSection thisDict2 = this;
    ConfigSection result = new ConfigSection(hashtable, bImage, thisDict2.marked);
    return result;
  }

  protected OrderedMap<DocumentItem, DocumentItem> CopyEntries() {
    OrderedMap<DocumentItem, DocumentItem> tempCollection = new OrderedMap<DocumentItem, DocumentItem>();
    foreach (DocumentItem key in Entries.GetKeys()) {
      tempCollection[key] = Entries[key];
    }
    return tempCollection;
  }

  /// <summary>
  /// Clones the full tree through SnapshotTree with bImage set to true.
  /// </summary>
  public virtual AttributeBase CreateLayout(bool bClone) {
    ConfigSection thisDict = this;
    AttributeBase result = thisDict.SnapshotTree(bClone, true);
    return result;
  }

  /// <summary>
  /// Starts CloneTree with fresh tracking tables and recursion on, so deferred references get
  /// patched before the result returns.
  /// </summary>
  public virtual AttributeBase SnapshotTree(bool bClone, bool bImage) {
    ConfigSection thisDict = this;
    OrderedMap<int, Dictionary<int, List<DocumentItem>>> dictCloneItems = new OrderedMap<int, Dictionary<int, List<DocumentItem>>>();
    Dictionary<int, DocumentItem> objectList = new Dictionary<int, DocumentItem>();
    bool bImage1 = bImage;
    AttributeBase result = thisDict.CloneTree(dictCloneItems, objectList, bImage1, true);
    return result;
  }

  /// <summary>
  /// A dirty builder is kept by reference when bImage is true. Any other builder is rebuilt through
  /// CreateLayout, and other values go through Copy, with null kept as null.
  /// </summary>
  protected OrderedMap<DocumentItem, DocumentItem> CopyWithFlags(bool bClone, bool bImage) {
    OrderedMap<DocumentItem, DocumentItem> tempCollection = new OrderedMap<DocumentItem, DocumentItem>();
    foreach (DocumentItem key in Entries.GetKeys()) {
      if (Entries[key] is ILayoutBuilder2) {
        ILayoutBuilder2 item = (ILayoutBuilder2)Entries[key];
        if (item.IsDirty() && bImage) {
          tempCollection[key] = Entries[key];
        }
        else {
          tempCollection[key] = item.CreateLayout(bClone);
        }
      }
      else {
        tempCollection[key] = (Entries[key] == null ? null : Entries[key].Copy());
      }
    }
    return tempCollection;
  }

  /// <summary>
  /// For one label from the string table, an empty map is written in place of the entries. The
  /// value names match the ones the serialization constructor reads.
  /// </summary>
  public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
    ConfigSection thisDict = this;
    if (Label.Equals(StringTable5.Lookup(-845029736))) {
      info.AddValue(StringTable5.Lookup(-844717856), (object)(new OrderedMap<DocumentItem, DocumentItem>()), typeof(OrderedMap<DocumentItem, DocumentItem>));
    }
    else {
      info.AddValue(StringTable5.Lookup(-844717856), (object)thisDict.Entries, typeof(OrderedMap<DocumentItem, DocumentItem>));
    }
    info.AddValue(StringTable5.Lookup(-844749392), (object)Label, typeof(string));
    info.AddValue(StringTable5.Lookup(-845027185), (object)ObjectNumber, typeof(int));
    info.AddValue(StringTable5.Lookup(-845023748), (object)deep, typeof(bool));
  }

  public virtual OrderedMap<DocumentItem, DocumentItem> GetEntries() {
    ConfigSection thisDict = this;
    return thisDict.Entries;
  }

  /// <summary>
  /// Names keys by NamedKey.Name, TextSegment6.GetString or ToString. Distinct keys with the same
  /// name collapse, and the later one in map order wins: NamedKey "A" then text "A" leaves one
  /// entry holding the second value.
  /// </summary>
  internal Dictionary<string, object> ToDictionary() {
    Dictionary<string, object> dict = new Dictionary<string, object>();
    foreach (DocumentItem key in Entries.GetKeys()) {
      string name = key.ToString();
      if (key is NamedKey) {
        name = ((NamedKey)key).Name();
      }
      else if (key is TextSegment6) {
        name = ((TextSegment6)key).GetString();
      }
      dict[name] = Entries[key];
    }
    return dict;
  }

  public override string ToDisplayString() {
    ConfigSection thisDict = this;
    string returnString = thisDict.ToString();
    return returnString;
  }

  /// <summary>
  /// Joins table strings with an optional disabled marker and the entry count from NodeCount.
  /// </summary>
  public override string ToString() {
    string returnString = StringTable5.Lookup(-844955915) + (IsDisabled() ? StringTable5.Lookup(-844755688) : string.Empty) + StringTable5.Lookup(-845023620) + (NodeCount().ToString()) + StringTable5.Lookup(-845023735);
    return returnString;
  }

  /// <summary>
  /// Appends each key's ToString followed by ';' in map order. Keys rendering as a and b give
  /// "a;b;", and an empty map gives an empty string.
  /// </summary>
  public virtual string ToSerialString() {
    StringBuilder sbfValue = new StringBuilder();
    foreach (DocumentItem o in Entries.GetKeys()) {
      sbfValue.Append(o);
      sbfValue.Append(';');
    }
    return sbfValue.ToString();
  }

  /// <summary>
  /// Stores the flag, then hands it to the parent when one is set. Otherwise it writes the boolean
  /// into a nested section under a fixed key when one exists, or into this map. An existing
  /// BoolValue is updated in place, and a missing one is added.
  /// </summary>
  public void SetMarked(bool enabled) {
    marked = enabled;
    if (parent != null) {
      parent.SetMarked(enabled);
      return;
    }
    DocumentItem acro_form = GetEntryByName(StringTable5.Lookup(-844877577));
    if (acro_form != null) {
      // The cast throws if the nested entry is not a ConfigSection.
      ConfigSection temp_form = (ConfigSection)acro_form;
      DocumentItem need_appearances = temp_form.GetEntryByName(StringTable5.Lookup(-845037692));
      if (need_appearances != null) {
        ((BoolValue)need_appearances).SetValue(enabled);
      }
      else {
        temp_form.SetEntryByName(StringTable5.Lookup(-845037692), (DocumentItem)new BoolValue(enabled));
      }
    }
    else {
      DocumentItem need_objects = GetEntryByName(StringTable5.Lookup(-845037692));
      if (need_objects != null) {
        ((BoolValue)need_objects).SetValue(enabled);
      }
      else {
        // Added directly to the map, so no SetEntry bookkeeping or label check runs here.
        Entries[new NamedKey(StringTable5.Lookup(-845037692))] = new BoolValue(enabled);
      }
    }
  }

  /// <summary>
  /// Sets a text entry on the nested section only when it exists. Without it, the call does
  /// nothing.
  /// </summary>
  public void SetDescription(string s) {
    DocumentItem acro_form = GetEntryByName(StringTable5.Lookup(-844877577));
    if (acro_form != null) {
      ConfigSection temp_form = (ConfigSection)acro_form;
      temp_form.SetText(StringTable5.Lookup(-845037655), s);
    }
  }

  /// <summary>
  /// The nested section's boolean replaces this section's own entry when present, and the result is
  /// ORed with the field. With the field false, its own entry true and the nested entry false, the
  /// result is false.
  /// </summary>
  public bool IsMarked() {
    bool result = GetBool(StringTable5.Lookup(-845037692));
    DocumentItem acro_form = GetEntryByName(StringTable5.Lookup(-844877577));
    if (acro_form != null) {
      result = ((ConfigSection)acro_form).GetBool(StringTable5.Lookup(-845037692));
    }
    return this.marked || result;
  }

  [SpecialName]
  public IFlagHolder2 Parent() {
    ConfigSection thisDict = this;
    IFlagHolder2 result = thisDict.parent;
    return result;
  }

  [SpecialName]
  public void Parent(IFlagHolder2 value) {
    parent = value;
  }

  /// <summary>
  /// Stores through SetEntry, then calls ForgetKey if the value's section already holds this
  /// section as a value. This is the mutual-reference case that CloneTree patches.
  /// </summary>
  public void MergeNodes(DocumentItem pdfKey, DocumentItem pdfValue) {
    ConfigSection thisDict = this;
    DocumentItem actionKey = pdfKey;
    DocumentItem actionValue = pdfValue;
    thisDict.SetEntry(actionKey, actionValue);
    if (pdfValue != null && pdfValue.IsHidden() && HasReferrer(pdfValue.GetDetails())) {
      Entries.ForgetKey(pdfKey);
    }
  }

  /// <summary>
  /// The tracking table maps a target hash to holder hashes, each with a list of keys. Every
  /// section registers its own hash on entry, so a value whose hash is already registered was
  /// already reached. That value is recorded as deferred instead of recursed into, which stops
  /// cycles.
  /// </summary>
  public virtual AttributeBase CloneTree(OrderedMap<int, Dictionary<int, List<DocumentItem>>> dictCloneItems, Dictionary<int, DocumentItem> objectList, bool bImage, bool bRecursion = true) {
    OrderedMap<DocumentItem, DocumentItem> tempCollection = new OrderedMap<DocumentItem, DocumentItem>();
    if (!dictCloneItems.ContainsKey(GetHashCode())) {
      dictCloneItems[GetHashCode()] = new Dictionary<int, List<DocumentItem>>();
    }
    foreach (DocumentItem key in Entries.GetKeys()) {
      DocumentItem obj = Entries[key];
      // A dirty builder is kept by reference when bImage is true. Other builders are cloned
      // recursively with recursion off, so only the outermost call patches.
      if (obj is ILayoutBuilder2) {
        ILayoutBuilder2 item = (ILayoutBuilder2)obj;
        if (item.IsDirty() && bImage) {
          tempCollection[key] = obj;
        }
        else {
          if (dictCloneItems.ContainsKey(obj.GetHashCode())) {
            if (!dictCloneItems[obj.GetHashCode()].ContainsKey(GetHashCode())) {
              dictCloneItems[obj.GetHashCode()][GetHashCode()] = new List<DocumentItem>();
            }
            dictCloneItems[obj.GetHashCode()][GetHashCode()].Add(key);
          }
          else {
            tempCollection[key] = item.CloneTree(dictCloneItems, objectList, true, false);
          }
        }
      }
      else {
        // Non-builder values are cloned individually, and a null value stays null.
        tempCollection[key] = (Entries[key] == null ? null : (DocumentItem)Entries[key].Clone());
      }
    }
    ConfigSection clone = new ConfigSection(tempCollection, this.deep);
    clone.SetLabel(Label);
    clone.ObjectNumber = ObjectNumber;
    // Registers the clone under this section's hash so patching can find it as either a holder or
    // a target.
    objectList[GetHashCode()] = (DocumentItem)clone;
    // Example: A holds B under K, and B holds A under P. B finds A's hash registered and records
    // A→B→[P]. Afterwards clone-of-B gets clone-of-A under P, through a direct map write for a
    // FontMap or MergeNodes otherwise.
    if (bRecursion) {
      foreach (int key1 in dictCloneItems.GetKeys()) {
        Dictionary<int, List<DocumentItem>> ht1 = dictCloneItems[key1];
        foreach (int key2 in ht1.Keys) {
          foreach (DocumentItem key3 in ht1[key2]) {
            ILayoutBuilder2 v = (ILayoutBuilder2)objectList[key2];
            if (v is FontMap) {
              ((FontMap)v).GetEntries()[key3] = objectList[key1];
            }
            else {
              ((ILayoutBuilder2)objectList[key2]).MergeNodes(key3, objectList[key1]);
            }
          }
        }
      }
    }
    return clone;
  }

  /// <summary>
  /// Creates the shared comparer on first use and returns the same instance afterwards.
  /// </summary>
  private static ComparerCache<ValueList3> GetStreamComparer() {
    if (streamComparer == null) {
      streamComparer = new ComparerCache<ValueList3>();
    }
    return streamComparer;
  }

  private static ComparerCache<ConfigSection> GetSectionComparer() {
    if (sectionComparer == null) {
      sectionComparer = new ComparerCache<ConfigSection>();
    }
    return sectionComparer;
  }

  /// <summary>
  /// Checks whether this section tracks the given list. SetEntry calls it on referring sections.
  /// </summary>
  private bool HasReferrer(ValueList3 stream) {
    ConfigSection thisDict = this;
    bool result = thisDict.StreamReferrers.ContainsKey(stream);
    return result;
  }

  /// <summary>
  /// True when dict holds this section as a value, as registered in referrers.
  /// </summary>
  internal bool HasReferrer(ConfigSection dict) {
    ConfigSection thisDict = this;
    bool result = thisDict.referrers.ContainsKey(dict);
    return result;
  }

  public override ConfigSection AsNode() {
    ConfigSection thisDict = this;
    return thisDict;
  }

  [SpecialName]
  public override bool IsNode() {
    return true;
  }

}
