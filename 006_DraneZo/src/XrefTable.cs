/*
 * Keeps the object table for one file read through a single stream reader: a set of entries keyed
 * by object number and generation, a cache of loaded objects, and a register of object streams.
 * GetObject loads objects on demand. It either takes them from an object stream or seeks to the
 * stored offset, checks the "N G obj" header there, searches nearby if the header is missing, then
 * parses, caches and restores the reader position. When entries are missing or wrong, LoadXref
 * scans the whole file for object headers and RepairEntries puts those scanned entries into the
 * table. SliceWithFlag also falls back to scanned entries for numbers below the first newly
 * allocated one. Objects can also be renumbered (two maps are kept in step), freed, marked, or
 * unpacked out of their object stream.
 */
using DraneZo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

#nullable disable

internal sealed class XrefTable : IDocumentCursor
{
  /// <summary>
  /// Reader shared by loading, header checks and scanning. GetObject seeks it and restores the
  /// caller's position after each load.
  /// </summary>
  private readonly IStreamReader2 source;
  private readonly DocumentContext context;
  private FontResolverBase fontResolver;
  private bool isEmpty;
  private bool isCollapsed;
  private bool isRepaired;
  private bool isXrefLoaded;
  /// <summary>
  /// Loaded objects keyed by number and generation. Insert fills it, GetObject reads it first, and
  /// Remove5, ForgetObject and Select drop from it.
  /// </summary>
  private readonly DefaultValueDictionary<XrefTable.ObjectKey, IChannelState> cachedObjects = new DefaultValueDictionary<XrefTable.ObjectKey, IChannelState>();
  /// <summary>
  /// Object streams keyed by the stream's own object number, registered by the Insert overload that
  /// takes a collection and read through GetItem.
  /// </summary>
  private readonly DefaultValueDictionary<int, IIndexedCollection2> objectStreams = new DefaultValueDictionary<int, IIndexedCollection2>();
  private Dictionary<XrefTable.ObjectKey, IStreamObject> children = new Dictionary<XrefTable.ObjectKey, IStreamObject>();
  /// <summary>
  /// Maps an original object number to its current number after InsertAt renumbering; numbers never
  /// moved are absent and map to themselves.
  /// </summary>
  private readonly Dictionary<int, int> currentNumbers = new Dictionary<int, int>();
  /// <summary>
  /// Reverse of currentNumbers: current number to original number, so GetObject can find cached
  /// objects under their original key.
  /// </summary>
  private readonly Dictionary<int, int> originalNumbers = new Dictionary<int, int>();
  /// <summary>
  /// Entries flagged through SetMarked; read by IsEqual and GetNodes.
  /// </summary>
  private readonly QirHashSet markedEntries = new QirHashSet();
  /// <summary>
  /// Main entry table returned by GetRange; most lookups go through GetNode on this set.
  /// </summary>
  private readonly QirHashSet entries = new QirHashSet();
  /// <summary>
  /// Entries found by the raw header scan in LoadXref, used by RepairEntries and FindScannedEntry.
  /// </summary>
  private readonly QirHashSet scannedEntries = new QirHashSet();
  /// <summary>
  /// A value of -1 means no number has been allocated yet; GetStart initialises it from the table's
  /// highest number.
  /// </summary>
  private int nextNumber = -1;
  private object numberLock = new object();
  private bool isReadOnly = true;
  private int instanceId;
  private Document document;
  private bool isRebuilt;
  /// <summary>
  /// First number handed out by GetStart. Numbers below it are treated as coming from the file and
  /// may fall back to scanned entries; until GetStart runs every number counts as such.
  /// </summary>
  private int firstNewNumber = int.MaxValue;
  private static object instanceLock = new object();
  /// <summary>
  /// Shared counter that gives each table a distinct instanceId; guarded by instanceLock so
  /// concurrent constructors cannot take the same value.
  /// </summary>
  private static int instanceCounter = 1;

  public XrefTable(DocumentContext document, IStreamReader2 stream)
  {
    // The id is taken before the argument checks, so a constructor that throws still uses up one
    // id.
    lock (XrefTable.instanceLock)
    {
      this.instanceId = XrefTable.instanceCounter;
      ++XrefTable.instanceCounter;
    }
    if (document == null)
      throw new ArgumentNullException("document");
    if (stream == null)
      throw new ArgumentNullException("stream");
    this.context = document;
    this.source = stream;
  }

  /// <summary>
  /// Hash is the per-instance id (1 for the first table created, 2 for the next), not derived from
  /// the table's contents.
  /// </summary>
  public override int GetHashCode() => this.instanceId;

  internal void SetDocument(Document document) => this.document = document;

  internal bool IsXrefLoaded() => this.isXrefLoaded;

  public IStreamReader2 GetSource() => this.source;

  /// <summary>
  /// Created lazily on first call from the shared context; later calls return the same resolver.
  /// </summary>
  [SpecialName]
  public FontResolverBase GetSelection()
  {
    if (this.fontResolver == null)
      this.fontResolver = new FontResolver5(this.context);
    return this.fontResolver;
  }

  [SpecialName]
  public QirHashSet GetRange() => this.entries;

  /// <summary>
  /// Requires the object's pool to be this table. The object is stored in the cache under its
  /// number and generation, replacing any earlier object with that key, but a table entry is added
  /// only if none exists yet.
  /// </summary>
  public void Insert(IChannelState obj)
  {
    if (!object.ReferenceEquals(obj.GetPool(), this))
      throw new ArgumentException("Object doesn't belong to this pool");
    if (obj.GetAbma() is LayeredContent layered)
      layered.SetCachedStream(obj);
    this.cachedObjects[new XrefTable.ObjectKey(obj.ObjectNumber(), obj.Generation())] = obj;
    if (this.GetNode(obj.ObjectNumber(), obj.Generation()) != null)
      return;
    this.GetRange().Add(new RecordHeader6(obj));
    obj.IsCached(true);
  }

  /// <summary>
  /// Each node that NodeTraversal2 collects from obj is resolved and wrapped with a freshly
  /// allocated number from GetStart; obj itself is handled last and its wrapper is returned.
  /// </summary>
  public IChannelState Append(IChannelState obj)
  {
    IStreamObject resolved;
    foreach (IStreamObject node in NodeTraversal2.CollectNodes((IStreamObject) obj))
    {
      resolved = ((IChannelState) node).Resolve();
      PdfObjectFactory.CreateDictionaryWithParent(this.context, this.GetStart(), 0, resolved);
    }
    resolved = obj.Resolve();
    return PdfObjectFactory.CreateDictionaryWithParent(this.context, this.GetStart(), 0, resolved);
  }

  /// <summary>
  /// Unpacks the object stream named by header. Every object it holds gets its entry fields
  /// cleared, so GetObject no longer routes it through a stream, and then the stream's own entry is
  /// freed.
  /// </summary>
  public void Attach(RecordHeader6 header)
  {
    IChannelState obj = null;
    try
    {
      // Any failure to load the stream object ends the call silently, and so does a loaded object
      // that has no GetAbma value.
      obj = this.Slice(header);
    }
    catch
    {
      return;
    }
    if (obj == null || obj.GetAbma() == null)
      return;
    // Reuses the registered stream collection if present; otherwise one is built from the object
    // and registered.
    IIndexedCollection2 objectStream = this.GetItem(header.GetSequence());
    if (objectStream == null)
    {
      obj = this.Slice(header);
      objectStream = PdfObjectFactory.CreateReference(obj);
      this.Insert(objectStream);
    }
    objectStream.LoadAll();
    // Objects inside a stream are looked up with generation 0.
    foreach (int number in objectStream.GetIndices())
    {
      RecordHeader6 entry = this.GetNode(number, 0);
      this.Slice(entry).SetCompressed(false);
      // Zeroing GetQuaternary and clearing IsBigEndian is what stops GetObject from calling
      // LoadFromObjectStream for this entry.
      entry.SetQuaternary(0);
      entry.SetTertiary(0);
      entry.SetBigEndian(false);
    }
    this.Remove5(header);
  }

  /// <summary>
  /// Moves obj to a new object number; obj must belong to this table.
  /// </summary>
  public void InsertAt(IChannelState obj, int newNumber)
  {
    if (!object.ReferenceEquals(obj.GetPool(), this))
      throw new ArgumentException("Object is not from this pool!");
    this.InsertAt(obj.ObjectNumber(), obj.Generation(), newNumber);
  }

  /// <summary>
  /// Example: moving 5 to 9 sets currentNumbers[5]=9 and originalNumbers[9]=5. Moving 9 on to 12
  /// then finds original 5, so currentNumbers[5]=12, key 9 is removed and originalNumbers[12]=5.
  /// Same number does nothing and numbers of 0 or less throw.
  /// </summary>
  public void InsertAt(int number, int generation, int newNumber)
  {
    if (number == newNumber)
      return;
    if (newNumber <= 0)
      throw new ArgumentException("Wrong id!");
    RecordHeader6 occupied = this.GetNode(newNumber, generation);
    // If another entry already holds the target number with this generation, it is first moved to
    // a fresh number from GetStart, recursively.
    if (occupied != null)
      this.InsertAt(occupied.GetSequence(), occupied.GetSecondary(), this.GetStart());
    this.MoveEntry(number, generation, newNumber);
    int originalNumber = this.GetOriginalNumber(number);
    this.currentNumbers[originalNumber] = newNumber;
    this.originalNumbers.Remove(number);
    this.originalNumbers[newNumber] = originalNumber;
  }

  /// <summary>
  /// Original number to current number; returns the input when the object was never renumbered.
  /// </summary>
  public int GetOffset(int originalNumber)
  {
    int number;
    return !this.currentNumbers.TryGetValue(originalNumber, out number) ? originalNumber : number;
  }

  /// <summary>
  /// Current number to original number; returns the input when not renumbered.
  /// </summary>
  public int GetOriginalNumber(int number)
  {
    int originalNumber;
    return !this.originalNumbers.TryGetValue(number, out originalNumber) ? number : originalNumber;
  }

  private void MoveEntry(int number, int generation, int newNumber)
  {
    RecordHeader6 entry = this.GetNode(number, generation);
    // With no existing entry, a new one is created at the target number with offset 0.
    if (entry == null)
    {
      this.GetRange().Add(new RecordHeader6(newNumber, generation, 0L));
    }
    else
    {
      // The entry is taken out of the set, renumbered and added back rather than changed while
      // inside the set.
      this.RemoveEntry(entry);
      entry.SetSequence(newNumber);
      this.GetRange().Add(entry);
    }
  }

  private void RemoveEntry(RecordHeader6 entry) => this.GetRange().Remove(entry);

  /// <summary>
  /// Frees the table entry of obj; if obj has no entry, Remove5 receives null and does nothing.
  /// </summary>
  public void Remove4(IChannelState obj)
  {
    if (obj == null)
      throw new ArgumentNullException("obj");
    RecordHeader6 entry = this.GetNode(obj.ObjectNumber(), obj.Generation());
    this.Remove5(entry);
  }

  /// <summary>
  /// Marks the entry Free with offset 0, removes it from its object stream when it lives in one,
  /// and drops the cached object, so later GetObject calls return null for it.
  /// </summary>
  public void Remove5(RecordHeader6 entry)
  {
    if (entry == null)
      return;
    entry.SetValueKind(CertificateStatus.Free);
    entry.SetTicks(0L);
    // Entries with IsBigEndian set and a nonzero GetQuaternary are treated throughout as stored in
    // the object stream numbered GetQuaternary.
    if (entry.IsBigEndian() && entry.GetQuaternary() != 0)
    {
      IIndexedCollection2 objectStreamHeader = this.GetItem(entry.GetQuaternary());
      if (objectStreamHeader != null)
        objectStreamHeader.RemoveAt(entry.GetSequence());
    }
    this.cachedObjects.Remove(new XrefTable.ObjectKey(entry.GetSequence(), entry.GetSecondary()));
  }

  public bool IsEqual(IChannelState obj)
  {
    RecordHeader6 entry = this.GetNode(obj);
    return entry != null && this.markedEntries.Contains(entry);
  }

  /// <summary>
  /// Marking an object stored in an object stream also marks that stream's entry (generation 0).
  /// Unmarking never unmarks the stream. An object without an entry is ignored.
  /// </summary>
  public void SetMarked(IChannelState obj, bool marked)
  {
    RecordHeader6 entry = this.GetNode(obj);
    if (entry == null)
      return;
    if (entry.IsBigEndian() && entry.GetQuaternary() != 0)
    {
      RecordHeader6 streamEntry = this.GetNode(entry.GetQuaternary(), 0);
      if (streamEntry != null && !this.markedEntries.Contains(streamEntry) & marked)
        this.markedEntries.Add(streamEntry);
    }
    bool flag = this.markedEntries.Contains(entry);
    // Already marked and asked to mark again: nothing to do.
    if (flag & marked)
      return;
    if (marked)
      this.markedEntries.Add(entry);
    else
    {
      if (!flag)
        return;
      this.markedEntries.Remove(entry);
    }
  }

  [SpecialName]
  public RecordHeader6[] GetNodes() => this.markedEntries.ToArray();

  [SpecialName]
  public bool IsEmpty() => this.isEmpty;

  [SpecialName]
  public void SetEmpty(bool value) => this.isEmpty = value;

  [SpecialName]
  public bool IsCollapsed() => this.isCollapsed;

  [SpecialName]
  public void SetCollapsed(bool value) => this.isCollapsed = value;

  [SpecialName]
  public bool IsReadOnly() => this.isReadOnly;

  [SpecialName]
  public void SetReadOnly(bool value) => this.isReadOnly = value;

  /// <summary>
  /// Registers an object stream under the number of its own object.
  /// </summary>
  public void Insert(IIndexedCollection2 objectStream)
  {
    this.objectStreams.Add(objectStream.GetCurrent().ObjectNumber(), objectStream);
  }

  /// <summary>
  /// Clears only the object-stream register; cached objects and entries stay.
  /// </summary>
  public void Reset() => this.objectStreams.Clear();

  /// <summary>
  /// Drops every cached object whose number differs from number, keeping all generations of that
  /// number. The keys are copied first so entries are removed while iterating the copy, not the
  /// live key collection.
  /// </summary>
  public void Select(int number)
  {
    XrefTable.ObjectKey[] array = new XrefTable.ObjectKey[this.cachedObjects.Keys.Count];
    this.cachedObjects.Keys.CopyTo(array, 0);
    foreach (XrefTable.ObjectKey key in array)
    {
      if (key.Number != number)
        this.cachedObjects.Remove(key);
    }
  }

  public RecordHeader6 GetNode(int number, int generation)
  {
    return this.GetRange().Find(number, generation);
  }

  public RecordHeader6 GetNode(IChannelState obj)
  {
    // Null throws instead of returning null.
    return obj != null ? this.GetNode(obj.ObjectNumber(), obj.Generation()) : throw new ArgumentNullException(nameof (obj));
  }

  private bool IsNotDigit(char ch) => !char.IsNumber(ch);

  /// <summary>
  /// Tries every position in [start, end) and accepts a match only when the byte before it is not a
  /// digit, so searching for "12 0 obj" rejects "112 0 obj". The reader is left wherever the last
  /// check put it.
  /// </summary>
  private long FindObjectHeader(string text, long start, long end)
  {
    for (long pos = start; pos < end; ++pos)
    {
      this.GetSource().Seek(pos, SeekOrigin.Begin);
      if (this.GetSource().MatchString(text, false))
      {
        this.GetSource().Seek(pos - 1L, SeekOrigin.Begin);
        if (this.IsNotDigit(this.GetSource().PeekChar()))
          return pos;
      }
    }
    return -1;
  }

  /// <summary>
  /// Searches roughly 500 bytes either side of the current position. Example: position 300 in a
  /// 1000-byte file, looking for "12 0 obj" (8 chars), gives start max(-200,1)=1 and end min(800,
  /// 992)=800. Starting at 1 keeps the pos-1 digit check inside the file.
  /// </summary>
  private long FindObjectHeader(int number, int generation)
  {
    string stringToFind = PdfUtility.IntToString(number) + " " + PdfUtility.IntToString(generation) + " obj";
    if (this.GetSource().MatchString(stringToFind, false))
      return this.GetSource().Position();
    long streamPos1 = this.GetSource().Position() - 500L;
    long num = 1;
    long startOffset = streamPos1 > num ? streamPos1 : 1L;
    long streamPos2 = this.GetSource().Position() + 500L;
    long length = this.GetSource().Length();
    long count = (long) stringToFind.Length;
    long val2 = length - count;
    long endOffset = streamPos2 > val2 ? length - count : this.GetSource().Position() + 500L;
    return this.FindObjectHeader(stringToFind, startOffset, endOffset);
  }

  private List<long> ScanObjectOffsets()
  {
    XrefTable.XrefScanner scanner = new XrefTable.XrefScanner(this.GetSource());
    scanner.Scan();
    return scanner.GetOffsets();
  }

  /// <summary>
  /// Runs once: isXrefLoaded is set in finally, so a scan that throws, including the one that finds
  /// no headers, is not retried.
  /// </summary>
  internal void LoadXref()
  {
    if (this.isXrefLoaded)
      return;
    try
    {
      List<long> allCrossRefOffsets = this.ScanObjectOffsets();
      if (allCrossRefOffsets.Count == 0)
        throw new InvalidPdfFileFormatException("Missing 'xref' object");
      // Offsets are walked from the end of the file backwards, so later occurrences are registered
      // before earlier ones.
      for (int index = allCrossRefOffsets.Count - 1; index >= 0; --index)
      {
        this.GetSource().Seek(allCrossRefOffsets[index], SeekOrigin.Begin);
        int objNum;
        int objGen;
        if (new LazyPdfObject().ParseReferenceHeader(this.GetSource(), false, out objNum, out objGen))
          this.RegisterScannedObject(objNum, objGen, allCrossRefOffsets[index]);
      }
    }
    finally
    {
      this.isXrefLoaded = true;
    }
  }

  /// <summary>
  /// Records a scanned entry, then loads the object through Slice, which also caches it, and
  /// registers it if it is an object stream. Any exception is swallowed so one bad object does not
  /// stop the scan.
  /// </summary>
  private void RegisterScannedObject(int number, int generation, long offset)
  {
    IChannelState obj = null;
    RecordHeader6 data = new RecordHeader6(number, generation, offset);
    try
    {
      if (!this.scannedEntries.Contains(data))
        this.scannedEntries.Add(data);
      obj = this.Slice(data);
      if (obj == null)
        return;
      // The object stays in the cache but is flagged as not cached.
      obj.IsCached(false);
      this.RegisterObjectStream(obj, offset);
    }
    catch (Exception)
    {
    }
  }

  /// <summary>
  /// Acts only on objects whose Type is ObjStm.
  /// </summary>
  private void RegisterObjectStream(IChannelState obj, long offset)
  {
    INamedValueMap dictionary = obj.GetDictionary();
    if (dictionary == null || dictionary["Type"] == null || dictionary["Type"].ToString() != "ObjStm")
      return;
    // An object stream with empty data is evicted from the cache and the reader is moved to just
    // before its offset. Otherwise every object inside is loaded and cached through Insert.
    if (obj.GetAbma() != null && obj.GetAbma().Source().GetData().Length == 0L)
    {
      this.cachedObjects.Remove(new XrefTable.ObjectKey(obj.ObjectNumber(), obj.Generation()));
      this.GetSource().Seek(offset - 1L, SeekOrigin.Begin);
    }
    else
    {
      IIndexedCollection2 objectStream = PdfObjectFactory.CreateReference(obj);
      foreach (int index in objectStream.GetIndices())
        this.Insert(objectStream[index]);
    }
  }

  /// <summary>
  /// Same checks as RepairEntries but only reports. True if a scanned entry is missing from the
  /// table, if an in-use direct entry's offset has no matching header within the search window, or
  /// if the table marks it Free.
  /// </summary>
  private bool HasBrokenEntries()
  {
    foreach (RecordHeader6 scanned in this.scannedEntries)
    {
      if (!this.GetRange().Contains(scanned))
        return true;
      RecordHeader6 current = this.GetNode(scanned.GetSequence(), scanned.GetSecondary());
      if (current.GetValueKind() == CertificateStatus.InUse && !current.IsBigEndian())
      {
        this.GetSource().Seek(current.GetTicks(), SeekOrigin.Begin);
        if (this.FindObjectHeader(scanned.GetSequence(), scanned.GetSecondary()) == -1L)
          return true;
      }
      else if (current.GetValueKind() == CertificateStatus.Free)
        return true;
    }
    return false;
  }

  /// <summary>
  /// For each scanned entry that is missing, unreadable at its offset, or Free in the table, the
  /// matching table entry is removed and the scanned one added in its place. Cached and child
  /// objects are forgotten so they are reloaded. Entries stored in object streams are left alone.
  /// </summary>
  private void RepairEntries()
  {
    if (this.isRepaired)
      return;
    try
    {
      foreach (RecordHeader6 scanned in this.scannedEntries)
      {
        if (!this.GetRange().Contains(scanned))
        {
          this.GetRange().Add(scanned);
          continue;
        }
        RecordHeader6 current = this.GetNode(scanned.GetSequence(), scanned.GetSecondary());
        if (current.GetValueKind() == CertificateStatus.InUse && !current.IsBigEndian())
        {
          this.GetSource().Seek(current.GetTicks(), SeekOrigin.Begin);
          if (this.FindObjectHeader(scanned.GetSequence(), scanned.GetSecondary()) == -1L)
          {
            this.GetRange().Remove(scanned);
            this.ForgetObject(scanned);
            this.GetRange().Add(scanned);
          }
        }
        else if (current.GetValueKind() == CertificateStatus.Free)
        {
          this.GetRange().Remove(scanned);
          this.ForgetObject(scanned);
          this.GetRange().Add(scanned);
        }
      }
    }
    finally
    {
      // Set even on failure. Once set, GetObject returns null instead of throwing when a header
      // cannot be found.
      this.isRepaired = true;
    }
  }

  /// <summary>
  /// Drops both the cached object and any child registered for this number and generation.
  /// </summary>
  private void ForgetObject(RecordHeader6 entry)
  {
    XrefTable.ObjectKey key = new XrefTable.ObjectKey(entry.GetSequence(), entry.GetSecondary());
    this.cachedObjects.Remove(key);
    this.children.Remove(key);
  }

  public void Normalize()
  {
    this.LoadXref();
    this.RepairEntries();
  }

  public bool NeedsRepair()
  {
    this.LoadXref();
    return this.HasBrokenEntries();
  }

  /// <summary>
  /// Skips leading comment tokens, then reads two numbers and expects "obj" after them. The reader
  /// is always put back at offset, so a true result leaves it ready to parse the object from there.
  /// </summary>
  private bool IsObjectHeaderAt(int number, int generation, long offset)
  {
    IAsyncWriter serializer = ObjectSerializer2.GetDefaultSerializer();
    IStreamObject comment = null;
    while (this.GetSource().Owner().PeekKind() == PdfObjectKind.Comment)
    {
      if (comment == null)
        comment = new TextToken3();
      serializer.Transfer(this.GetSource(), ref comment);
      this.GetSource().Reset();
    }
    bool flag = false;
    IStreamObject token = new NumericValue4();
    serializer.Transfer(this.GetSource(), ref token);
    if (token.GetSm().IntValue() == number)
    {
      serializer.Transfer(this.GetSource(), ref token);
      if (token.GetSm().IntValue() == generation)
      {
        this.GetSource().Reset();
        flag = this.GetSource().MatchString("obj", false);
      }
    }
    this.GetSource().Seek(offset, SeekOrigin.Begin);
    return flag;
  }

  public void ClearCache() => this.cachedObjects.Clear();

  /// <summary>
  /// Loads the object for header without object-stream mode.
  /// </summary>
  public IChannelState Slice(RecordHeader6 header)
  {
    return this.GetObject(header, false);
  }

  /// <summary>
  /// Result order: cache hit, null for Free entries, object-stream lookup, else a direct read at
  /// the stored offset. A successful direct read is cached through Insert.
  /// </summary>
  internal IChannelState GetObject(RecordHeader6 header, bool objectStreamMode)
  {
    if (header == null)
      return null;
    RecordHeader6 entry = header;
    // The cache is keyed by the original number, so a renumbered object is still found under the
    // key it was loaded with.
    int number = this.GetOriginalNumber(entry.GetSequence());
    IChannelState cached;
    if (this.cachedObjects.TryGetValue(new XrefTable.ObjectKey(number, entry.GetSecondary()), out cached))
      return cached;
    if (entry.GetValueKind() == CertificateStatus.Free)
      return null;
    if (entry.GetQuaternary() != 0 && entry.IsBigEndian())
      return this.LoadFromObjectStream(entry, number, objectStreamMode);
    IStreamObject target = new LazyPdfObject(this.context);
    // The reader context is cloned here and restored in finally, so parsing cannot leave it
    // changed whether loading succeeds or throws.
    IOptions options = this.GetSource().Context().Clone();
    try
    {
      long num1 = this.GetSource().Position();
      // The stored offset is relative; the reader's GetPosition value is added to it.
      long offset = entry.GetTicks() + this.GetSource().GetPosition();
      this.GetSource().Seek(offset, SeekOrigin.Begin);
      if (!this.IsObjectHeaderAt(number, entry.GetSecondary(), offset))
      {
        this.GetSource().Seek(offset, SeekOrigin.Begin);
        long num2 = this.FindObjectHeader(number, entry.GetSecondary());
        if (num2 == -1L)
        {
          // Before repair a missing header throws, which lets SliceWithFlag fall back to scanned
          // entries; after repair the caller gets null with the position restored.
          if (!this.isRepaired)
            throw ObjectReferenceCorruptedException.Create(number, entry.GetSecondary(), true);
          this.GetSource().Seek(num1, SeekOrigin.Begin);
          return null;
        }
        // A header found elsewhere in the window updates the entry's offset, stored relative
        // again, so the next load goes straight there.
        if (entry.GetTicks() != num2 - this.GetSource().GetPosition())
          entry.SetTicks(num2 - this.GetSource().GetPosition());
        this.GetSource().Seek(num2, SeekOrigin.Begin);
      }
      ObjectSerializer2.GetDefaultSerializer().Transfer(this.GetSource(), ref target);
      IChannelState loaded = target.GetWav();
      this.Insert(loaded);
      this.GetSource().Seek(num1, SeekOrigin.Begin);
      if (this.GetSource().Position() != num1)
        throw new InvalidOperationException("Streampos was not restored!");
      return loaded;
    }
    finally
    {
      this.GetSource().Context().CopyFrom(options);
    }
  }

  /// <summary>
  /// If the stream is not registered or is registered with no items, it is loaded by its current
  /// number (GetOffset), wrapped and registered, replacing an empty registration. A missing stream
  /// object throws a corruption exception for the requested object.
  /// </summary>
  private IChannelState LoadFromObjectStream(RecordHeader6 entry, int number, bool objectStreamMode)
  {
    IIndexedCollection2 objectStreamHeader = this.GetItem(entry.GetQuaternary());
    if (objectStreamHeader == null || objectStreamHeader.GetCount() == 0)
    {
      int streamNumber = this.GetOffset(entry.GetQuaternary());
      IChannelState stream = this.Slice(streamNumber, 0);
      if (stream == null)
        throw ObjectReferenceCorruptedException.Create(number, entry.GetSecondary(), false);
      if (objectStreamHeader != null && objectStreamHeader.GetCount() == 0)
        this.objectStreams.Remove(entry.GetQuaternary());
      objectStreamHeader = PdfObjectFactory.CreateReference(stream);
      this.Insert(objectStreamHeader);
    }
    // objectStreamMode forbids this path and throws; otherwise the object is taken from the stream
    // by its original number.
    return objectStreamMode ? throw new ArgumentException("ObjectStreamMode enabled while attempting to load object from stream! Can't load object from stream when stream is null!") : objectStreamHeader[number];
  }

  public IChannelState Slice(int number, int generation)
  {
    return this.SliceWithFlag(number, generation, false);
  }

  /// <summary>
  /// For numbers below firstNewNumber, a missing entry is looked up among scanned entries, and a
  /// failed load is retried from the scanned entry. For newer numbers the failure is rethrown.
  /// </summary>
  public IChannelState SliceWithFlag(int number, int generation, bool objectStreamMode)
  {
    IChannelState result;
    RecordHeader6 entry = this.GetNode(number, generation);
    if (entry == null && number < this.firstNewNumber)
      entry = this.FindScannedEntry(number, generation);
    try
    {
      result = this.GetObject(entry, objectStreamMode);
    }
    catch (Exception)
    {
      if (number < this.firstNewNumber)
        return this.LoadScannedObject(number, generation);
      throw;
    }
    return result;
  }

  /// <summary>
  /// In collapsed mode only the main table is consulted. Otherwise the scan and repair run first,
  /// once each, before searching the scanned entries.
  /// </summary>
  private RecordHeader6 FindScannedEntry(int number, int generation)
  {
    if (this.IsCollapsed())
      return this.GetNode(number, generation);
    this.LoadXref();
    this.RepairEntries();
    return this.scannedEntries.Find(number, generation);
  }

  private IChannelState LoadScannedObject(int number, int generation)
  {
    RecordHeader6 entry = this.FindScannedEntry(number, generation);
    return this.Slice(entry);
  }

  /// <summary>
  /// Callers treat a null result as "stream not registered".
  /// </summary>
  public IIndexedCollection2 GetItem(int number) => this.objectStreams[number];

  /// <summary>
  /// True only when the cache holds this same instance. A different instance under the same number
  /// and generation throws, and a missing key gives false.
  /// </summary>
  public bool Contains4(IChannelState obj)
  {
    IChannelState cached;
    if (!this.cachedObjects.TryGetValue(new XrefTable.ObjectKey(obj.ObjectNumber(), obj.Generation()), out cached) || cached == null)
      return false;
    if (object.ReferenceEquals(cached, obj))
      return true;
    throw new ArgumentException("Different objects has equal reference numbers.", "Document.CacheObject(object, referenceId)");
  }

  /// <summary>
  /// The first call sets the counter to the table's highest number plus one and records it as
  /// firstNewNumber. Example: highest 41 gives 42, then 43, and so on. Guarded by numberLock.
  /// </summary>
  public int GetStart()
  {
    lock (this.numberLock)
    {
      if (this.nextNumber < 0)
      {
        this.nextNumber = this.GetRange().GetMaxIndex() + 1;
        this.firstNewNumber = this.nextNumber;
      }
      return this.nextNumber++;
    }
  }

  public int GetEnd() => this.GetRange().GetMaxIndex();

  public void Collapse()
  {
  }

  [SpecialName]
  public Document GetDocument() => this.document;

  /// <summary>
  /// Collects the table entries of the object streams that hold at least one entry, each stream
  /// added once.
  /// </summary>
  public QirHashSet GetParentRange()
  {
    QirHashSet streams = new QirHashSet();
    foreach (RecordHeader6 entry in this.GetRange())
    {
      if (entry.GetQuaternary() != 0 && entry.IsBigEndian())
      {
        RecordHeader6 streamEntry = this.GetNode(entry.GetQuaternary(), 0);
        if (!streams.Contains(streamEntry))
          streams.Add(streamEntry);
      }
    }
    return streams;
  }

  internal IChannelState FindCachedObject(int number, int generation)
  {
    IChannelState cached;
    return this.cachedObjects.TryGetValue(new XrefTable.ObjectKey(number, generation), out cached) ? cached : null;
  }

  /// <summary>
  /// Counts cached objects that report themselves not loaded.
  /// </summary>
  internal int CountUnloaded()
  {
    int count = 0;
    foreach (IChannelState obj in this.cachedObjects.Values)
    {
      if (!obj.IsLoaded())
        ++count;
    }
    return count;
  }

  internal int CountFlagged()
  {
    int count = 0;
    foreach (IChannelState obj in this.cachedObjects.Values)
    {
      if (obj.IsFlagged())
        ++count;
    }
    return count;
  }

  internal int CountCachedObjects() => this.cachedObjects.Keys.Count;

  internal bool IsRebuilt() => this.isRebuilt;

  internal void SetRebuilt(bool value) => this.isRebuilt = value;

  /// <summary>
  /// Returns null when no child is registered for the key.
  /// </summary>
  public IStreamObject GetChild(int number, int generation)
  {
    IStreamObject child;
    this.children.TryGetValue(new XrefTable.ObjectKey(number, generation), out child);
    return child;
  }

  /// <summary>
  /// Uses Dictionary.Add, so registering a second child for the same number and generation throws.
  /// </summary>
  public void SetChild(int number, int generation, IStreamObject child)
  {
    this.children.Add(new XrefTable.ObjectKey(number, generation), child);
  }

  /// <summary>
  /// Scans the whole source in 64 KiB blocks for "N G obj" headers separated by spaces and collects
  /// the file offset of each header's first digit.
  /// </summary>
  private sealed class XrefScanner
  {
    private int position;
    private int count;
    private byte[] buffer = new byte[65536];
    private List<long> offsets = new List<long>();
    private IStreamReader2 stream;

    public XrefScanner(IStreamReader2 stream) => this.stream = stream;

    public List<long> GetOffsets() => this.offsets;

    /// <summary>
    /// Past the filled part of the buffer it yields char.MinValue, which matches nothing, so reads
    /// off the end fail a match instead of throwing.
    /// </summary>
    private char Peek() => this.position < this.count ? (char) this.buffer[this.position] : char.MinValue;

    private char Next()
    {
      char ch = this.Peek();
      if (this.position < this.count)
        ++this.position;
      return ch;
    }

    private bool IsSpace(char ch) => ch == ' ';

    private bool IsSpace() => this.IsSpace(this.Peek());

    private byte CurrentByte() => this.position < this.count ? this.buffer[this.position] : (byte) 0;

    /// <summary>
    /// At the last filled byte it returns 0 without advancing, which ends digit runs.
    /// </summary>
    private byte NextByte()
    {
      if (this.position + 1 >= this.count)
        return 0;
      ++this.position;
      return this.buffer[this.position];
    }

    private bool IsDigit(byte value)
    {
      return value >= 48 && value <= 57;
    }

    private bool IsSpace(byte value) => value == 32;

    /// <summary>
    /// Reads a decimal number starting at the current byte and succeeds only if the digit run is
    /// followed by a space (byte 32). Example: "12 " gives 12 and true, while "12o" gives false.
    /// </summary>
    private bool TryReadNumber(out int value, byte maxDigits)
    {
      value = 0;
      if (maxDigits == 0)
        return false;
      byte current = this.CurrentByte();
      if (!this.IsDigit(current))
        return false;
      byte digits = 0;
      do
      {
        value = value * 10 + (current - 48);
        current = this.NextByte();
        ++digits;
        if (!this.IsDigit(current))
          break;
      }
      while (digits <= maxDigits);
      return this.IsSpace(current);
    }

    private void SkipSpaces()
    {
      while (this.IsSpace())
        this.Next();
    }

    private bool MatchText(string text)
    {
      for (int index = 0; index < text.Length; ++index)
      {
        if (this.Peek() != text[index])
          return false;
        this.Next();
      }
      return true;
    }

    /// <summary>
    /// Matches number, spaces, number, spaces, "obj"; on success position is just past "obj".
    /// </summary>
    private bool IsObjectHeader()
    {
      int number;
      if (!this.TryReadNumber(out number, (byte) 10))
        return false;
      this.SkipSpaces();
      int generation;
      if (!this.TryReadNumber(out generation, (byte) 10))
        return false;
      this.SkipSpaces();
      return this.MatchText("obj");
    }

    /// <summary>
    /// Headers are tried only at starts before the last 32 bytes of a block, and the next block is
    /// read from 32 bytes back so a header across the boundary is still found.
    /// </summary>
    public void Scan()
    {
      this.stream.Seek(0L, SeekOrigin.Begin);
      while (!this.stream.EndOfStream())
      {
        long blockStart = this.stream.Position();
        this.count = this.stream.ReadBuffer(this.buffer, 0, this.buffer.Length);
        int index = 0;
        bool flag = false;
        long resumeAt = 0;
        while (index < this.count - 32)
        {
          this.position = index;
          if (this.IsObjectHeader())
          {
            // If a header found near the end ran 7 or more bytes past the boundary, the next block
            // resumes after it. Otherwise rereading from 32 bytes back could match its tail: "12 0
            // obj" starting one byte before the boundary would reappear as "2 0 obj". Fewer than 7
            // bytes cannot hold a header, since "0 0 obj" is already 7.
            if (this.position - (this.count - 32) >= 7)
            {
              flag = true;
              resumeAt = blockStart + (long) this.position;
            }
            this.offsets.Add(blockStart + (long) index);
            index = this.position;
          }
          else
            ++index;
        }
        if (this.stream.EndOfStream())
          break;
        if (!flag)
          this.stream.Seek(-32L, SeekOrigin.Current);
        else
          this.stream.Seek(resumeAt, SeekOrigin.Begin);
      }
    }
  }

  /// <summary>
  /// Cache and child key: two keys are equal when both number and generation match.
  /// </summary>
  private struct ObjectKey
  {
    internal readonly int Number;
    internal readonly int Generation;

    public ObjectKey(int number, int generation)
    {
      this.Number = number;
      this.Generation = generation;
    }

    /// <summary>
    /// XOR hash: (5,0) and (0,5) both hash to 5 and are told apart by Equals.
    /// </summary>
    public override int GetHashCode()
    {
      return this.Number.GetHashCode() ^ this.Generation.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      XrefTable.ObjectKey other = (XrefTable.ObjectKey) obj;
      return this.Number == other.Number && this.Generation == other.Generation;
    }

    public bool MatchesKey(XrefTable.ObjectKey other)
    {
      return this.Number == other.Number && this.Generation == other.Generation;
    }

    public static bool operator ==(XrefTable.ObjectKey left, XrefTable.ObjectKey right)
    {
      return left.Number == right.Number && left.Generation == right.Generation;
    }

    public static bool operator !=(XrefTable.ObjectKey left, XrefTable.ObjectKey right)
    {
      return left.Number != right.Number || left.Generation != right.Generation;
    }
  }
}
