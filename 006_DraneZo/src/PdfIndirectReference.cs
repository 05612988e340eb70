/*
 * Models an indirect reference to a PDF object as an object number plus a generation, and resolves
 * it lazily to a target kept in an ObjectHolder. When the holder is empty or stale, LoadFromSource
 * reads the target through the document's xref table. Otherwise GetPrevious looks up a shared node
 * for the same number and generation. Most object queries are forwarded to the resolved target
 * through GetNext. ReferenceSerializer writes and reads either the short reference form or the
 * full object definition, choosing by whether the reader or writer state's count is nonzero.
 * ParseReferenceHeader and the byte-array Matches recognise the reference syntax before
 * deserialisation.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

internal class PdfIndirectReference : ObjectBase, ICosObject, IListNode, IPdfObject, INodeInfo, IReferenceOwner
{
  private int generation;
  private int objectNumber;
  private ObjectHolder holder;
  /// <summary>
  /// When set, NeedsLoading reports true even if the holder already has a loaded object;
  /// LoadFromSource clears it only after a load finishes without throwing.
  /// </summary>
  private bool needsReload;
  /// <summary>
  /// Counts the LoadFromSource calls that got past the NeedsLoading check; after more than 10 of
  /// them, the holder flag is cleared.
  /// </summary>
  private int loadCount;
  /// <summary>
  /// True only while LoadFromSource runs, so EnsureLoaded leaves the holder flag alone during a
  /// load.
  /// </summary>
  private bool isLoading;

  internal PdfIndirectReference()
  {
    // -1 marks both numbers as unset until a constructor argument or deserialisation fills them
    // in.
    objectNumber = -1;
    generation = -1;
  }

  internal PdfIndirectReference(INodeInfo info)
    : base(info)
  {
    if (info == null)
    {
      throw new ArgumentNullException(StringDecoder.Decode(-1297342977));
    }
    objectNumber = -1;
    generation = -1;
  }

  internal PdfIndirectReference(INodeInfo info, int number, int generationNumber, IPdfObject target)
    : this(info)
  {
    if (number < 0)
    {
      throw new ArgumentException(StringDecoder.Decode(-1297343030), StringDecoder.Decode(-1297343063));
    }
    objectNumber = number;
    if (generationNumber < 0)
    {
      throw new ArgumentException(StringDecoder.Decode(-1297343052), StringDecoder.Decode(-1297343079));
    }
    generation = generationNumber;
    // Only a reference built with a target registers itself in the xref table and calls
    // SetColorSpace(this) on the target; without one, the holder stays null and resolution goes
    // through the table later.
    if (target != null)
    {
      holder = new ObjectHolder(target);
      info.XrefTable().Register(this);
      target.SetColorSpace(this);
    }
  }

  [SpecialName]
  public bool IsLast()
  {
    // IsFirst returns true whenever the holder is null, so the holder is never null on this
    // branch.
    if (!IsFirst())
    {
      return holder.IsLoaded();
    }
    return true;
  }

  internal static ICosObject GetDefaultMatcher()
  {
    // The field is ThreadStatic, so each thread lazily gets its own NumberValue matcher.
    if (defaultMatcher == null)
    {
      defaultMatcher = new NumberValue();
    }
    return defaultMatcher;
  }

  public override IPdfObject GetClone()
  {
    using (System.IO.Stream stream = OpenStream())
    {
      ISerializer2 serializer = PdfObjectFactory.CreateSerializer();
      ITextReader reader = PdfObjectFactory.CreateReader(stream);
      try
      {
        // The clone is a fresh reference from CreateResolved; its start index is read before
        // Deserialize overwrites objectNumber and generation, then written back with the
        // generation forced to 0.
        IPdfObject clone = CreateResolved();
        PdfIndirectReference reference = (PdfIndirectReference)clone;
        int number = reference.GetStartIndex();
        serializer.Deserialize(reader, ref clone);
        reference.objectNumber = number;
        reference.generation = 0;
        return clone;
      }
      finally
      {
        if (reader != null)
        {
          reader.Dispose();
        }
      }
    }
  }

  [SpecialName]
  public override PdfTokenType GetStyle()
  {
    return PdfTokenType.Object;
  }

  [SpecialName]
  public override bool IsVisibleOnScreen()
  {
    return true;
  }

  internal bool NeedsLoading()
  {
    if (needsReload)
    {
      return true;
    }
    // A reference with no holder never reports that it needs loading; GetPrevious resolves it
    // through the xref table instead.
    if (holder != null)
    {
      return !holder.IsLoaded();
    }
    return false;
  }

  [SpecialName]
  public IPdfObject GetPrevious()
  {
    if (NeedsLoading())
    {
      LoadFromSource();
    }
    if (holder != null && holder.GetObject() != null)
    {
      return holder.GetObject();
    }
    // Lookup uses the mapped object number and the generation, the same pair Equals compares.
    IListNode node = XrefTable().FindReference(GetStartIndex(), GetEndIndex());
    if (node != null)
    {
      // When the table returns this same reference, the holder or the factory null is returned
      // instead of calling GetPrevious again.
      if (node == this)
      {
        if (holder != null)
        {
          return holder.GetObject();
        }
        return PdfObjectFactory.GetNull();
      }
    }
    if (node != null)
    {
      return node.GetPrevious();
    }
    // Unlike GetNext, this returns a plain null when nothing is found.
    return null;
  }

  [SpecialName]
  public void SetPrevious(IPdfObject value)
  {
    // An existing holder is replaced directly, and the table is not touched.
    if (holder != null)
    {
      holder = new ObjectHolder(value);
    }
    else
    {
      IListNode node = XrefTable().FindReference(GetStartIndex(), GetEndIndex());
      if (node != null)
      {
        holder = new ObjectHolder(value);
        // If the table holds a different node with the same number and generation, the value is
        // pushed to that node too, so both resolve to the same target.
        if (node != this)
        {
          node.SetPrevious(value);
        }
      }
      else
      {
        holder = new ObjectHolder(value);
      }
      XrefTable().Register(this);
    }
    if (holder != null && holder.GetObject() != null)
    {
      // The new target is linked back to this reference, and the change is marked as a
      // modification.
      holder.GetObject().SetColorSpace(this);
    }
    SetModified(true);
  }

  [SpecialName]
  public override IListNode GetColorSpace()
  {
    return this;
  }

  [SpecialName]
  public override void SetColorSpace(IListNode node)
  {
    // A reference acts as its own owner, as GetColorSpace shows, so assigning it another owner is
    // rejected.
    throw new InvalidOperationException();
  }

  [SpecialName]
  public IPdfObject GetNext()
  {
    // The forwarding getters and ToString call through here, so each of them may trigger
    // LoadFromSource.
    IPdfObject target = GetPrevious();
    if (target != null)
    {
      return target;
    }
    return PdfObjectFactory.GetNull();
  }

  [SpecialName]
  public bool HasNext()
  {
    return XrefTable().GetHasNext(this);
  }

  [SpecialName]
  public void SetHasNext(bool value)
  {
    XrefTable().SetHasNext(this, value);
  }

  [SpecialName]
  public ObjectEntry GetKind()
  {
    return XrefTable().GetEntry(this);
  }

  [SpecialName]
  public int GetStartIndex()
  {
    // Equality, hashing, table lookups and serialisation all see the number after MapObjectNumber,
    // not the raw field.
    return XrefTable().MapObjectNumber(objectNumber);
  }

  [SpecialName]
  public int GetEndIndex()
  {
    return generation;
  }

  #region ICosObject Members
  [ThreadStatic]
  private static ICosObject defaultMatcher;

  PdfTokenType ICosObject.Kind()
  {
    return PdfTokenType.Object;
  }

  bool ICosObject.Matches(ITextReader reader)
  {
    int number;
    int generationNumber;
    // Passing true rewinds the reader, so matching never consumes input.
    return ParseReferenceHeader(reader, true, out number, out generationNumber);
  }

  /// <summary>
  /// Accepts optional whitespace, a decimal number, whitespace, a decimal generation, whitespace,
  /// then a terminator. For "12 0 R", number becomes 1, then 1*10+2=12, and the generation becomes
  /// 0. Any exception thrown while reading, such as running out of input, makes the result false.
  /// </summary>
  internal bool ParseReferenceHeader(ITextReader reader, bool restorePosition, out int number, out int generationNumber)
  {
    long position = reader.GetPosition();
    number = -1;
    generationNumber = -1;
    bool flag = false;
    char current;
    do
    {
      current = reader.ReadChar();
    }
    while (char.IsWhiteSpace(current));
    try
    {
      if (!ByteMatcher.IsDigit(current))
      {
        return false;
      }
      // Subtracting 48, the code of '0', turns a digit character into its value.
      number = current - 48;
      while (char.IsDigit(current = reader.ReadChar()))
      {
        number = number * 10 + (current - 48);
      }
      if (!char.IsWhiteSpace(current))
      {
        return false;
      }
      do
      {
        current = reader.ReadChar();
      }
      while (char.IsWhiteSpace(current));
      if (!ByteMatcher.IsDigit(current))
      {
        return false;
      }
      generationNumber = current - 48;
      while (char.IsDigit(current = reader.ReadChar()))
      {
        generationNumber = generationNumber * 10 + (current - 48);
      }
      if (!char.IsWhiteSpace(current))
      {
        return false;
      }
      do
      {
        current = reader.ReadChar();
      }
      while (char.IsWhiteSpace(current));
      // With a nonzero state count, a single 'R' is enough. Otherwise the code steps back one
      // character, since the loop already consumed it, and tests for a longer keyword string.
      if (reader.GetReader().GetCount() > 0)
      {
        if (current == 'R')
        {
          flag = true;
        }
      }
      else
      {
        reader.Seek(-1L, SeekOrigin.Current);
        flag = reader.StartsWith(StringDecoder.Decode(-1297773600));
        if (flag && !restorePosition)
        {
          // When the position is kept, the three characters of the matched keyword are skipped so
          // the reader sits just past it.
          reader.Seek(3L, SeekOrigin.Current);
        }
      }
    }
    catch (Exception)
    {
      flag = false;
    }
    finally
    {
      // Rewinding happens in finally, so failures and exceptions also leave the reader where it
      // started.
      if (restorePosition)
      {
        reader.Seek(position, SeekOrigin.Begin);
      }
    }
    return flag;
  }

  bool ICosObject.Matches(byte[] data)
  {
    // "12 0 R" splits into three parts. The first two must satisfy the number matcher, and the
    // third must start with byte 82 ('R') or with the keyword string; fewer than three parts fails
    // at once.
    byte[][] array = ByteMatcher.Split(data, ' ');
    if (array.Length < 3)
    {
      return false;
    }
    ICosObject matcher = GetDefaultMatcher();
    if (matcher.Matches(array[0]) && matcher.Matches(array[1]) && (array[2][0] == 82 || ByteMatcher.StartsWith(array[2], StringDecoder.Decode(-1297773600))))
    {
      return true;
    }
    return false;
  }

  bool ICosObject.CanWrite(ContentWriter writer)
  {
    return true;
  }
  #endregion

  public override ICompositeList GetComposite()
  {
    return GetNext().GetComposite();
  }

  public override IBookmarkItem GetBookmark()
  {
    return GetNext().GetBookmark();
  }

  public override INamedValue GetItems()
  {
    return GetNext().GetItems();
  }

  public override IDictionaryNode GetParent()
  {
    return GetNext().GetParent();
  }

  public override IObjectList GetRect()
  {
    return GetNext().GetRect();
  }

  public override IPdfBooleanObject GetBorder()
  {
    return GetNext().GetBorder();
  }

  public override IToggleable3 GetAction()
  {
    return GetNext().GetAction();
  }

  /// <summary>
  /// Unlike the surrounding getters, this is answered by the reference itself and does not resolve
  /// the target.
  /// </summary>
  public override IListNode GetDefaultColorSpace()
  {
    return this;
  }

  public override IRecordWithText GetResources()
  {
    return GetNext().GetResources();
  }

  public override INumericValue GetFilter()
  {
    return GetNext().GetFilter();
  }

  protected override IPdfObject CreateResolved()
  {
    // The new reference is built from this one and the xref table's document, with 0 as the last
    // argument.
    return PdfObjectFactory.CreateReference(this, XrefTable().GetDocument(), 0);
  }

  public override string ToString()
  {
    return GetNext().ToString();
  }

  public override bool Equals(object obj)
  {
    // Any IListNode with the same mapped number and generation counts as equal, whatever its
    // target. Two references to object 5 generation 0 are equal even if only one is loaded.
    IListNode other = obj as IListNode;
    if (other == null)
    {
      return false;
    }
    if (GetStartIndex() == other.GetStartIndex())
    {
      return GetEndIndex() == other.GetEndIndex();
    }
    return false;
  }

  public override int GetHashCode()
  {
    // The hash comes from mapped number and generation, matching Equals.
    return GetStartIndex().GetHashCode() ^ GetEndIndex().GetHashCode();
  }

  public override ISerializer2 GetMetadata()
  {
    // Each call returns a new serializer, so each one gets its own scratch buffer.
    return new ReferenceSerializer();
  }

  protected bool HasHolder()
  {
    return holder != null;
  }

  internal int GetLoadDepth()
  {
    return loadCount;
  }

  internal void LoadFromSource()
  {
    if (!NeedsLoading())
    {
      return;
    }
    isLoading = true;
    try
    {
      loadCount++;
      ISerializer2 serializer = ContentSerializer.GetInstance();
      ITextReader reader = (XrefTable() as IPdfDocumentReader).OpenReader();
      ObjectEntry entry = GetKind();
      // A compressed entry is read from inside its container stream. The container is looked up by
      // stream number with generation 0 and loaded first, so its archive can be opened.
      if (entry.IsCompressed())
      {
        IListNode container = XrefTable().FindReference(entry.GetStreamNumber(), 0);
        (container as PdfIndirectReference).LoadFromSource();
        using (IStreamArchive archive = container.GetComposite().GetItems2())
        {
          ITextReader streamReader = PdfObjectFactory.CreateReader(archive.OpenRead());
          try
          {
            streamReader.Seek(entry.GetStreamOffset(), SeekOrigin.Begin);
            // The object is created for the peeked token type before being filled, then installed
            // through SetPrevious, which registers and marks the reference as modified.
            IPdfObject loaded = PdfObjectFactory.CreateObject(streamReader.GetLexer().PeekType(), this);
            serializer.Deserialize(streamReader, ref loaded);
            SetPrevious(loaded);
          }
          finally
          {
            if (streamReader != null)
            {
              streamReader.Dispose();
            }
          }
        }
      }
      else
      {
        long position = reader.GetPosition();
        try
        {
          reader.Seek(entry.GetOffset(), SeekOrigin.Begin);
          // Deserializing into this reference runs ReferenceSerializer.Deserialize, which reads
          // the full definition and fills the holder.
          IPdfObject self = this;
          serializer.Deserialize(reader, ref self);
        }
        finally
        {
          // The shared document reader is put back at its earlier position even if reading fails.
          reader.Seek(position, SeekOrigin.Begin);
        }
      }
      // For example, the eleventh load of the same reference calls SetFirst(false).
      if (loadCount > 10)
      {
        SetFirst(false);
      }
      needsReload = false;
    }
    finally
    {
      isLoading = false;
    }
  }

  [SpecialName]
  public bool IsFirst()
  {
    if (holder != null)
    {
      // Without a holder, the reference reports true.
      return holder.GetFlag();
    }
    return true;
  }

  [SpecialName]
  public void SetFirst(bool value)
  {
    if (holder != null)
    {
      holder.SetFlag(value);
    }
  }

  /// <summary>
  /// Clears the holder flag, except while LoadFromSource is running.
  /// </summary>
  internal void EnsureLoaded()
  {
    if (!isLoading)
    {
      SetFirst(false);
    }
  }

  private sealed class ReferenceSerializer : ISerializer2
  {
    /// <summary>
    /// Scratch space for consuming keyword characters: 3 after the opening keyword and 6 at the
    /// closing one. The bytes themselves are never inspected.
    /// </summary>
    private byte[] buffer = new byte[6];

    /// <summary>
    /// Always writes the mapped number and the generation first, and returns the writer position
    /// from before writing.
    /// </summary>
    public long Serialize(ContentWriter writer, IPdfObject obj)
    {
      long position = writer.GetPosition();
      try
      {
        PdfIndirectReference reference = (PdfIndirectReference)obj;
        ISerializer2 serializer = PdfObjectFactory.CreateSerializer();
        serializer.Serialize(writer, new NumberValue(reference.GetStartIndex()));
        serializer.Serialize(writer, new NumberValue(reference.GetEndIndex()));
        IBooleanState state = writer.GetReader();
        // A zero count means the full definition is written between ObjectStart and ObjectEnd;
        // otherwise only ReferenceSuffix follows the two numbers.
        if (state.GetCount() == 0)
        {
          bool locked = state.IsLocked();
          // The state is unlocked while writing only when the target is the very object returned
          // by DocumentInfo(); the earlier lock value is restored in finally.
          if ((object)reference.GetPrevious() == (object)reference.DocumentInfo())
          {
            state.SetLocked(false);
          }
          try
          {
            state.SetItem(PdfObjectFactory.CreateFilter(PdfTokenType.Object));
            writer.Write(ByteMatcher.ObjectStart);
            serializer.Serialize(writer, reference.GetPrevious());
            writer.Write(ByteMatcher.ObjectEnd);
            return position;
          }
          finally
          {
            // The filter item set before writing is taken back with GetItem if the count is still
            // nonzero, so the state ends as it began.
            if (state.GetCount() != 0)
            {
              state.GetItem();
            }
            state.SetLocked(locked);
          }
        }
        writer.Write(ByteMatcher.ReferenceSuffix);
        return position;
      }
      catch (InvalidCastException ex)
      {
        // A non-reference argument surfaces as InvalidObjectException rather than a cast error.
        throw new InvalidObjectException(ex.Message);
      }
    }

    public void Deserialize(ITextReader reader, ref IPdfObject obj)
    {
      try
      {
        PdfIndirectReference reference = (PdfIndirectReference)obj;
        IPdfObject comment = null;
        IPdfObject number = new NumberValue();
        IPdfObject generationValue = new NumberValue();
        ISerializer2 serializer = ContentSerializer.GetInstance();
        PdfTokenType tokenType = reader.GetLexer().PeekType();
        // Leading comments are read into a single PdfComment and then skipped.
        while (tokenType == PdfTokenType.Comment)
        {
          if (comment == null)
          {
            comment = new PdfComment();
          }
          serializer.Deserialize(reader, ref comment);
          reader.Skip();
          tokenType = reader.GetLexer().PeekType();
        }
        serializer.Deserialize(reader, ref number);
        serializer.Deserialize(reader, ref generationValue);
        long position = reader.GetPosition();
        reference.objectNumber = number.GetFilter().GetInt();
        reference.generation = generationValue.GetFilter().GetInt();
        if (position != reader.GetPosition())
        {
          reader.Seek(0L, SeekOrigin.Begin);
          reader.Seek(position, SeekOrigin.Begin);
        }
        // With a nonzero state count, only "number generation R" is accepted. The holder is
        // cleared so the target is resolved later, and a negative number turns the result into a
        // PdfNull.
        if (reader.GetReader().GetCount() > 0)
        {
          reader.Skip();
          if (reader.ReadChar() != 'R')
          {
            // Steps back over the wrong character before throwing.
            reader.Seek(-1L, SeekOrigin.Current);
            throw new InvalidObjectException(StringDecoder.Decode(-1297343008));
          }
          reference.holder = null;
          if (reference.objectNumber < 0)
          {
            obj = new PdfNull();
          }
        }
        else
        {
          try
          {
            // Parses a full definition: a filter item is set, the opening keyword must be present,
            // then the body follows, with comments allowed before and after it.
            ContentFilter filter = PdfObjectFactory.CreateFilter(PdfTokenType.Object);
            reader.GetReader().SetItem(filter);
            reader.Skip();
            if (!reader.StartsWith(StringDecoder.Decode(-1297773600)))
            {
              throw new InvalidObjectException(StringDecoder.Decode(-1297343008));
            }
            reader.ReadBuffer(buffer, 0, 3);
            reader.Skip();
            while ((tokenType = reader.GetLexer().PeekType()) == PdfTokenType.Comment)
            {
              if (comment == null)
              {
                comment = new PdfComment();
              }
              serializer.Deserialize(reader, ref comment);
              reader.Skip();
            }
            // A null body is stored without setting the holder flag. Any other body is linked to
            // the reference before it is filled, and its holder is flagged.
            if (tokenType == PdfTokenType.Null)
            {
              reader.Skip();
              IPdfObject nullObject = new PdfNull();
              serializer.Deserialize(reader, ref nullObject);
              nullObject.SetColorSpace(reference);
              reference.holder = new ObjectHolder(nullObject);
            }
            else
            {
              IPdfObject target = PdfObjectFactory.CreateObject(tokenType, reference);
              target.SetColorSpace(reference);
              serializer.Deserialize(reader, ref target);
              reference.holder = new ObjectHolder(target);
              reference.holder.SetFlag(true);
            }
            reader.Skip();
            while ((tokenType = reader.GetLexer().PeekType()) == PdfTokenType.Comment)
            {
              if (comment == null)
              {
                comment = new PdfComment();
              }
              serializer.Deserialize(reader, ref comment);
              reader.Skip();
            }
            // Whitespace is skipped only when the reader is not already at the closing keyword,
            // and then its six characters are consumed.
            if (!reader.StartsWith(StringDecoder.Decode(-1297908078)))
            {
              reader.Skip();
            }
            reader.ReadBuffer(buffer, 0, 6);
          }
          finally
          {
            // The filter item is taken back even when parsing throws.
            if (reader.GetReader().GetCount() != 0)
            {
              reader.GetReader().GetItem();
            }
          }
        }
      }
      catch (InvalidCastException ex)
      {
        throw new InvalidObjectException(ex.Message);
      }
    }
  }
}
