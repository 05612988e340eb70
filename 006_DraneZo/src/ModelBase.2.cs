/*
 * Models a numbered indirect object whose content lives in a lazily filled value cell. Most value
 * getters call ResolveObject, which runs Load when NeedsLoad says so. Load reads either from the
 * object table's reader at the entry offset or from inside a compressed container stream. The
 * object table maps each number and generation pair to one registered instance, and other
 * instances with the same pair resolve and set values through it. The nested ObjectSerializer
 * writes and reads either the full top-level object form or the short "R" reference form,
 * depending on whether a scope is open.
 */
using System.IO;
using System;
using System.Text;

/// <summary>
/// Indirect object which passes all invoked methods to the referenced object
/// </summary>
internal class ModelBase : PdfObjectBase, IValueDetector, Host, IPdfValue, FormContext, IIndirectObject
{
    /// <summary>
    /// Stays -1 until a constructor or ObjectSerializer.Read sets it; Clone resets it to 0.
    /// </summary>
    private int generationNumber;
    /// <summary>
    /// Raw stored number; ObjectNumber() passes it through the table's MapObjectNumber, so
    /// comparisons and output should use that method.
    /// </summary>
    private int objectNumber;
    /// <summary>
    /// A null cell means this instance holds no value of its own, so ResolvedValue and SetValue
    /// fall back to the object table; reading the reference form sets it back to null.
    /// </summary>
    private ValueCell valueCell;
    /// <summary>
    /// Cached Number-kind value, created on first use by GetNumberProbe and used to test byte
    /// tokens in IsMatch(byte[]).
    /// </summary>
    private IPdfValue nullValue;
    internal static StringBuilder sharedBuffer = new StringBuilder();
    /// <summary>
    /// While true, NeedsLoad reports true even when the cell is loaded; Load clears it after a
    /// successful read.
    /// </summary>
    private bool isDirty;
    /// <summary>
    /// Counts Load runs on this instance and is never decremented, so from the eleventh load on,
    /// each load marks the cell unloaded again.
    /// </summary>
    private int depth;
    /// <summary>
    /// True only while Load runs, so Refresh calls made during a load leave the cell's loaded flag
    /// alone.
    /// </summary>
    private bool isWriting;

    /// <summary>
    /// Default constructor
    /// </summary>
    internal ModelBase()
    {
        // -1 marks an object that has no number or generation yet.
        objectNumber = -1;
        generationNumber = -1;
    }

    /// <summary>
    /// Constructor which accepts a context
    /// </summary>
    /// <param name="context"></param>
    internal ModelBase(FormContext context) : base(context)
    {
        // The base constructor has already run with the context, so this check only rejects null
        // before the numbers are initialised.
        if (context == null)
        {
            throw new ArgumentNullException(StringTable.Get(-320442641));
        }

        objectNumber = -1;
        generationNumber = -1;
    }

    internal ModelBase(FormContext context, int number, int generation, IPdfValue value) : this(context)
    {
        // Both numbers must be zero or more; zero is accepted.
        if (number < 0)
        {
            throw new ArgumentException(StringTable.Get(-320442636), StringTable.Get(-320442735));
        }

        objectNumber = number;

        if (generation < 0)
        {
            throw new ArgumentException(StringTable.Get(-320442714), StringTable.Get(-320442815));
        }

        generationNumber = generation;

        // With a value, it is wrapped, registered in the table under this identity and parented to
        // this object; with null, as FormFieldModel passes, nothing is registered and the value is
        // found later through the table or Load.
        if (value != null)
        {
            valueCell = new ValueCell(value);
            // Register the object
            context.GetObjectTable().Add((Host)this);

            // Set the object
            value.SetParent(this);
        }
    }

    /// <summary>
    /// Without content there is nothing to wait on, so the object counts as ready; otherwise
    /// readiness is the cell's loaded flag.
    /// </summary>
    internal bool IsReady()
    {
        if (!HasValue())
        {
            return true;
        }
        return valueCell.IsLoaded();
    }

    /// <summary>
    /// Lazily creates a single probe and reuses it for later calls.
    /// </summary>
    private IPdfValue GetNumberProbe()
    {
        if (nullValue == null)
        {
            nullValue = CurveFactory.CreateValue(ValueKind.Number);
        }
        return nullValue;
    }

    /// <summary>
    /// Round-trips this object through ToStream into a fresh reference from CreateValue, which
    /// takes the table's next object number. Read overwrites the numbers with those found in the
    /// stream, so the new number and generation 0 are put back afterwards; a copy of object 12
    /// generation 3, made when the table hands out 57, ends as 57 generation 0.
    /// </summary>
    public override IPdfValue Clone()
    {
        using (Stream stream = ToStream())
        {
            IValueSerializer serializer = CurveFactory.CreateSerializer();
            ITokenReader reader = CurveFactory.CreateReader(stream);
            try
            {
                IPdfValue copy = CreateValue();
                ModelBase model = (ModelBase)copy;
                int number = model.ObjectNumber();
                serializer.Read(reader, ref copy);
                model.objectNumber = number;
                model.generationNumber = 0;
                return copy;
            }
            finally
            {
                // The token reader is disposed here and the stream by the using block.
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
        }
    }

    public override ValueKind GetValueKind()
    {
        return ValueKind.Object;
    }

    /// <summary>
    /// isDirty forces a load; a missing cell means there is nothing of its own to load; otherwise a
    /// load is needed only while the cell is not loaded.
    /// </summary>
    internal bool NeedsLoad()
    {
        if (isDirty)
        {
            return true;
        }
        if (valueCell == null)
        {
            return false;
        }
        return !valueCell.IsLoaded();
    }

    /// <summary>
    /// Returns the underlying object
    /// </summary>
    public IPdfValue ResolvedValue()
    {
        // Resolution order: load if needed, then the own cell's value, then the object table.
        if (NeedsLoad())
        {
            Load();
        }

        if (valueCell != null && valueCell.GetValue() != null)
        {
            return valueCell.GetValue();
        }

        // If the table holds this very instance, its own cell or the shared null value is
        // returned; another instance with the same identity answers for it; an unregistered object
        // yields null.
        Host stored = GetObjectTable().Find(ObjectNumber(), Generation());
        if (stored != null && object.ReferenceEquals(stored, this))
        {
            if (valueCell != null)
            {
                return valueCell.GetValue();
            }
            return CurveFactory.GetNullValue();
        }
        if (stored != null)
        {
            return stored.ResolvedValue();
        }
        return null;
    }

    /// <summary>
    /// Sets the underlying object
    /// </summary>
    public void SetValue(IPdfValue value)
    {
        // An existing cell is simply replaced. Without a cell, the value is kept here when this
        // instance is the stored one or none is stored; otherwise it is handed to the stored
        // instance. Either way this instance is then added to the table.
        if (valueCell != null)
        {
            valueCell = new ValueCell(value);
        }
        else
        {
            Host stored = GetObjectTable().Find(ObjectNumber(), Generation());
            if (stored != null && object.ReferenceEquals(stored, this))
            {
                valueCell = new ValueCell(value);
            }
            else if (stored != null)
            {
                stored.SetValue(value);
            }
            else
            {
                valueCell = new ValueCell(value);
            }
            GetObjectTable().Add((Host)this);
        }

        // The parent link is set only when this instance holds the value; when the value was
        // handed on, the stored instance's own SetValue handles it.
        if (valueCell != null && valueCell.GetValue() != null)
        {
            valueCell.GetValue().SetParent(this);
        }
        SetModified(true);
    }

    public override Host AsInterface()
    {
        return this;
    }

    /// <summary>
    /// An indirect object cannot be nested under a parent, so this always throws.
    /// </summary>
    public override void SetParent(Host parent)
    {
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Unlike ResolvedValue, this never returns null, so the forwarding getters below can call into
    /// the result directly.
    /// </summary>
    public IPdfValue ResolveObject()
    {
        IPdfValue value = ResolvedValue();
        if (value != null)
        {
            return value;
        }
        return CurveFactory.GetNullValue();
    }

    public bool IsRegistered()
    {
        return GetObjectTable().IsRegistered(this);
    }

    public void SetRegistered(bool registered)
    {
        GetObjectTable().SetRegistered(this, registered);
    }

    public XrefEntry GetCapabilities()
    {
        return GetObjectTable().GetEntry((Host)this);
    }

    /// <summary>
    /// Equality, hashing and writing all use this mapped number rather than the raw field.
    /// </summary>
    public int ObjectNumber()
    {
        return GetObjectTable().MapObjectNumber(objectNumber);
    }

    public int Generation()
    {
        return generationNumber;
    }

    ValueKind IValueDetector.GetKind()
    {
        return ValueKind.Object;
    }

    /// <summary>
    /// Checks for a header and then rewinds, so detection consumes no input.
    /// </summary>
    bool IValueDetector.IsMatch(ITokenReader reader)
    {
        int number, generation;
        return TryReadHeader(reader, true, out number, out generation);
    }

    /// <summary>
    /// The method checks whether the passed reader starts with object number and generation number
    /// </summary>
    /// <param name="reader">reader to check</param>
    /// <param name="restorePosition">allows to move the pointer to its initial position after check</param>
    /// <param name="number">object number</param>
    /// <param name="generation">generation number</param>
    /// <returns>True if the reader starts with an object header, otherwise - false.</returns>
    internal bool TryReadHeader(ITokenReader reader, bool restorePosition, out int number, out int generation)
    {
        // The start position, used to rewind when restorePosition is set.
        long position = ((IStreamCursor)reader).GetPosition();
        number = -1;
        generation = -1;

        bool result = false;
        IPdfValue value = new PdfNumberValue();
        IValueSerializer serializer = new NumberSerializer();
        try
        {
            // Reads the object number and then the generation as two consecutive numbers; a parse
            // failure lands in the catch and gives false.
            serializer.Read(reader, ref value);
            number = value.GetBaseValue().ToInt();
            IPdfValue next = value;
            serializer.Read(reader, ref next);
            generation = next.GetBaseValue().ToInt();
            char c;
            // Leaves c holding the first non-whitespace character after the generation.
            do
            {
                c = reader.ReadChar();
            }
            while (char.IsWhiteSpace(c));

            // Nested inside another value, only the reference form "12 0 R" matches. At top level
            // the reader steps back one character, and the three characters starting at c must
            // equal the keyword string.
            if (((IStreamCursor)reader).GetScopeStack().Count() > 0)
            {
                if (c == 'R')
                {
                    result = true;
                }
            }
            else
            {
                ((IStreamCursor)reader).Seek(-1L, SeekOrigin.Current);
                char[] buf = new char[3];
                reader.Read(buf, 0, 3);
                if (new string(buf) == StringTable.Get(-319886825))
                {
                    result = true;
                }
            }
        }
        catch (Exception)
        {
            // Any exception means no header; number and generation keep whatever was parsed before
            // the failure.
            result = false;
        }
        //Reposition appropriately
        if (restorePosition)
        {
            ((IStreamCursor)reader).Seek(position, SeekOrigin.Begin);
        }

        return result;
    }

    /// <summary>
    /// Splits the bytes on spaces and needs at least three parts: two number tokens and a third
    /// that starts with 'R' or matches the keyword. For example, "5 0 R" splits into "5", "0" and
    /// "R" and matches.
    /// </summary>
    bool IValueDetector.IsMatch(byte[] data)
    {
        IPdfValue probe = GetNumberProbe();
        byte[][] parts = CacheRegistry.Split(data, ' ');
        if (parts.Length < 3)
        {
            return false;
        }
        if (((IValueDetector)probe).IsMatch(parts[0]) && ((IValueDetector)GetNumberProbe()).IsMatch(parts[1]))
        {
            if (parts[2][0] == 'R' || CacheRegistry.Matches(parts[2], StringTable.Get(-319886825)))
            {
                return true;
            }
        }
        return false;
    }

    bool IValueDetector.CanWrite(IObjectWriter writer)
    {
        return true;
    }

    /// <summary>
    /// Each getter below resolves the object, which may trigger Load, and delegates to the resolved
    /// value.
    /// </summary>
    public override ITagSet GetTagSet()
    {
        return ResolveObject().GetTagSet();
    }

    public override FontProgram GetCatalog()
    {
        return ResolveObject().GetCatalog();
    }

    public override IPageRef GetFont()
    {
        return ResolveObject().GetFont();
    }

    public override PdfDictionary GetDictionary()
    {
        return ResolveObject().GetDictionary();
    }

    public override EntryList GetArray()
    {
        return ResolveObject().GetArray();
    }

    public override PdfNameValue GetName()
    {
        return ResolveObject().GetName();
    }

    public override NumericValue GetNumber()
    {
        return ResolveObject().GetNumber();
    }

    public override Host AsSelf()
    {
        return this;
    }

    public override PdfStringValue GetString()
    {
        return ResolveObject().GetString();
    }

    public override IContentValue GetBaseValue()
    {
        return ResolveObject().GetBaseValue();
    }

    /// <summary>
    /// Creates a new reference with the table's next object number and generation 0; Clone relies
    /// on this.
    /// </summary>
    protected override IPdfValue CreateValue()
    {
        return CurveFactory.CreateReference(this, GetObjectTable().NextObjectNumber(), 0);
    }

    /// <summary>
    /// Prints the resolved content, not the "number generation R" reference.
    /// </summary>
    public override string ToString()
    {
        return ResolveObject().ToString();
    }

    /// <summary>
    /// Any Host with the same mapped number and generation is equal, even a different instance or
    /// class.
    /// </summary>
    public override bool Equals(object obj)
    {
        Host other = obj as Host;
        if (other == null)
            return false;
        return ObjectNumber() == other.ObjectNumber() && Generation() == other.Generation();
    }

    /// <summary>
    /// Method returns the hash code
    /// </summary>
    /// <returns>Returns the object hash code</returns>
    public override int GetHashCode()
    {
        // The hash comes from object number and generation, matching Equals.
        return ObjectNumber().GetHashCode() ^ Generation().GetHashCode();
    }

    /// <summary>
    /// Method creates the object serializer
    /// </summary>
    /// <returns>Returns the object's serializer</returns>
    public override IValueSerializer CreateSerializer()
    {
        return new ObjectSerializer();
    }

    protected bool HasValueCell()
    {
        return valueCell != null;
    }

    /// <summary>
    /// How many times Load has run on this instance; see the field.
    /// </summary>
    internal int GetDepth()
    {
        return depth;
    }

    /// <summary>
    /// Reads the underlying object from the document
    /// </summary>
    internal void Load()
    {
        // Returns early when NeedsLoad is false, so repeated calls on a loaded object do no
        // reading.
        IValueSerializer serializer;
        if (!NeedsLoad())
        {
            return;
        }
        // Set for the whole load and cleared in the finally, so it is reset even when reading
        // throws.
        isWriting = true;
        try
        {
            depth = depth + 1;
            serializer = CurveFactory.CreateSerializer();
            ITokenReader reader = (GetObjectTable() as DocumentStorage).GetReader();
            Host target = this;
            XrefEntry entry = GetCapabilities();
            // A compressed entry lives inside another stream object, always looked up with
            // generation 0. That container is loaded first, and its data is opened and read from
            // the entry's offset within it.
            if (entry.IsCompressed())
            {
                Host container = GetObjectTable().Find(entry.GetStreamObjectNumber(), 0);
                (container as ModelBase).Load();
                StreamHandle handle = container.GetTagSet().OpenData();
                try
                {
                    ITokenReader streamReader = CurveFactory.CreateReader(handle.GetStream());
                    ((IStreamCursor)streamReader).Seek(entry.GetOffsetInStream(), SeekOrigin.Begin);
                    // The value kind is peeked before reading, and this object is passed to the
                    // factory so the new value can link to it.
                    IPdfValue value = CurveFactory.CreateValue(((IStreamCursor)streamReader).GetTokenizer().PeekKind(), new object[] { this });
                    serializer.Read(streamReader, ref value);
                    target.SetValue(value);
                }
                finally
                {
                    if (handle != null)
                    {
                        handle.Dispose();
                    }
                }
            }
            else
            {
                // The reader is shared through the object table, so its position is saved and
                // restored in the finally, leaving other readers of the document undisturbed.
                long position = ((IStreamCursor)reader).GetPosition();
                ((IStreamCursor)reader).Seek(entry.GetOffset(), SeekOrigin.Begin);
                IPdfValue self = this;
                try
                {
                    // Reads the full top-level object form into this instance through
                    // ObjectSerializer.Read, which fills the numbers and the cell.
                    serializer.Read(reader, ref self);
                }
                finally
                {
                    ((IStreamCursor)reader).Seek(position, SeekOrigin.Begin);
                }
            }

            // After more than 10 loads the cell is marked unloaded, so the next access reads the
            // object again.
            if (depth > 10)
            {
                SetCached(false);
            }
            isDirty = false;
        }
        finally
        {
            isWriting = false;
        }
    }

    /// <summary>
    /// With no cell the object reports content; with a cell, the cell decides.
    /// </summary>
    internal bool HasValue()
    {
        bool result = true;
        if (valueCell != null)
        {
            result = valueCell.HasContent();
        }
        return result;
    }

    /// <summary>
    /// Does nothing when there is no cell.
    /// </summary>
    internal void SetCached(bool cached)
    {
        if (valueCell != null)
        {
            valueCell.SetLoaded(cached);
        }
    }

    internal void Refresh()
    {
        // Skipped while Load is running so that a load in progress is not marked stale.
        if (!isWriting)
        {
            SetCached(false);
        }
    }

    /// <summary>
    /// The class is used to read and write indirect objects
    /// </summary>
    private sealed class ObjectSerializer : IValueSerializer
    {
        /// <summary>
        /// The method is used to write indirect content of object
        /// </summary>
        /// <param name="writer">writer</param>
        /// <param name="value">value to write</param>
        public void Write(IObjectWriter writer, IPdfValue value)
        {
            // The first two Write overloads both funnel into the third; only the out overload
            // records the start offset.
            long offset = 0L;
            Write(writer, value, false, ref offset);
        }

        /// <summary>
        /// The method is used to write indirect content of object
        /// </summary>
        /// <param name="writer">writer</param>
        /// <param name="value">value to write</param>
        /// <param name="offset">offset</param>
        public void Write(IObjectWriter writer, IPdfValue value, out long offset)
        {
            offset = 0L;
            Write(writer, value, true, ref offset);
        }

        /// <summary>
        /// The method is used to write indirect content of object
        /// </summary>
        /// <param name="writer">writer</param>
        /// <param name="value">value to write</param>
        /// <param name="createOffset">create offsets</param>
        /// <param name="offset">offset</param>
        public void Write(IObjectWriter writer, IPdfValue value, bool createOffset, ref long offset)
        {
            try
            {
                // A value that is not a ModelBase fails this cast and is rethrown as
                // ParseException below.
                ModelBase model = (ModelBase)value;
                IValueSerializer serializer = CurveFactory.CreateSerializer();
                if (createOffset)
                {
                    // The offset is taken before the numbers are written, so it points at the
                    // start of the object header.
                    offset = ((IStreamCursor)writer).GetPosition();
                }

                serializer.Write(writer, CurveFactory.CreateValue(ValueKind.Number, new object[] { model.ObjectNumber() }));
                serializer.Write(writer, CurveFactory.CreateValue(ValueKind.Number, new object[] { model.Generation() }));

                // With no open scope the whole object is written; inside another value only
                // "number generation R" is written.
                if (((IStreamCursor)writer).GetScopeStack().Count() == 0)
                {
                    // The expand-references flag is saved here and restored in the finally, even
                    // if writing fails.
                    bool expand = ((IStreamCursor)writer).GetScopeStack().GetExpandReferences();
                    // When the resolved value is the same object that ToStream returns, reference
                    // expansion is switched off while the body is written.
                    if ((object)model.ResolvedValue() == (object)model.ToStream())
                    {
                        ((IStreamCursor)writer).GetScopeStack().SetExpandReferences(false);
                    }
                    try
                    {
                        const string eol = "\n";
                        // Pushing an Object scope makes nested indirect values in the body see a
                        // non-empty stack, so they write as references instead of expanding.
                        WriterScope scope = CurveFactory.CreateScope(ValueKind.Object);
                        ((IStreamCursor)writer).GetScopeStack().Push(scope);
                        writer.WriteText(" " + StringTable.Get(-319886825) + eol);
                        IPdfValue resolved = model.ResolvedValue();
                        serializer.Write(writer, resolved);
                        // The second string written here is the same six-character terminator that
                        // Read consumes at the end.
                        writer.WriteText(StringTable.Get(-319888266) + eol + StringTable.Get(-319942768) + eol);
                    }
                    finally
                    {
                        // Pops only when something is on the stack, and then restores the saved
                        // expand flag.
                        if (((IStreamCursor)writer).GetScopeStack().Count() != 0)
                        {
                            ((IStreamCursor)writer).GetScopeStack().Pop();
                        }
                        ((IStreamCursor)writer).GetScopeStack().SetExpandReferences(expand);
                    }
                }
                else
                {
                    writer.WriteText(" R");
                }
            }
            catch (InvalidCastException ex)
            {
                throw new ParseException(ex.Message);
            }
        }

        /// <summary>
        /// The method is used to read an indirect object or a reference to it
        /// </summary>
        /// <param name="reader">reader</param>
        /// <param name="value">value to fill</param>
        public void Read(ITokenReader reader, ref IPdfValue value)
        {
            try
            {
                // Fills the passed ModelBase in place; value is replaced only when a reference has
                // a missing or negative number.
                ModelBase model = (ModelBase)value;
                IPdfValue numberValue = CurveFactory.CreateValue(ValueKind.Number);
                IPdfValue generationValue = CurveFactory.CreateValue(ValueKind.Number);
                IValueSerializer serializer = CurveFactory.CreateSerializer();
                ValueKind kind = ((IStreamCursor)reader).GetTokenizer().PeekKind();
                // Comments before the header are read and discarded.
                while (kind == ValueKind.Comment)
                {
                    IPdfValue comment = CurveFactory.CreateValue(kind);
                    serializer.Read(reader, ref comment);
                    reader.SkipWhitespace();
                    kind = ((IStreamCursor)reader).GetTokenizer().PeekKind();
                }

                serializer.Read(reader, ref numberValue);
                serializer.Read(reader, ref generationValue);
                // Both numbers are stored on the model before the form is known, for reference and
                // full object alike.
                long position = ((IStreamCursor)reader).GetPosition();
                model.objectNumber = numberValue.GetBaseValue().ToInt();
                model.generationNumber = generationValue.GetBaseValue().ToInt();
                if (position != ((IStreamCursor)reader).GetPosition())
                {
                    ((IStreamCursor)reader).Seek(0L, SeekOrigin.Begin);
                    ((IStreamCursor)reader).Seek(position, SeekOrigin.Begin);
                }

                // Nested inside a value, the next token must be 'R'. The cell is cleared so the
                // object later resolves through the table, and a missing or negative number turns
                // value into a NullValue.
                if (((IStreamCursor)reader).GetScopeStack().Count() > 0)
                {
                    reader.SkipWhitespace();
                    if (reader.Peek() != 'R')
                    {
                        throw new ParseException(StringTable.Get(-320442678));
                    }
                    reader.ReadChar();
                    model.valueCell = null;
                    if (numberValue.GetBaseValue() == null || numberValue.GetBaseValue().ToInt() < 0)
                    {
                        value = new NullValue();
                    }
                }
                else
                {
                    try
                    {
                        // The scope pushed here makes nested references inside the body parse as
                        // references, and it is popped in the finally.
                        WriterScope scope = CurveFactory.CreateScope(ValueKind.Object);
                        ((IStreamCursor)reader).GetScopeStack().Push(scope);
                        reader.SkipWhitespace();
                        // The three-character keyword must follow the generation; otherwise the
                        // input is rejected.
                        if (reader.Peek(3) != StringTable.Get(-319886825))
                        {
                            throw new ParseException(StringTable.Get(-320442678));
                        }
                        reader.Read(new char[3], 0, 3);
                        reader.SkipWhitespace();
                        kind = ((IStreamCursor)reader).GetTokenizer().PeekKind();
                        while (kind == ValueKind.Comment)
                        {
                            IPdfValue comment = CurveFactory.CreateValue(kind);
                            serializer.Read(reader, ref comment);
                            reader.SkipWhitespace();
                            kind = ((IStreamCursor)reader).GetTokenizer().PeekKind();
                        }

                        // A null body is stored as a NullValue whose cell is not marked loaded;
                        // any other kind is created with the model, parented before reading and
                        // marked loaded.
                        if (kind == ValueKind.Null)
                        {
                            reader.SkipWhitespace();
                            IPdfValue nullObject = new NullValue();
                            serializer.Read(reader, ref nullObject);
                            nullObject.SetParent(model);
                            model.valueCell = new ValueCell(nullObject);
                        }
                        else
                        {
                            IPdfValue content = CurveFactory.CreateValue(kind, new object[] { model });
                            content.SetParent(model);
                            serializer.Read(reader, ref content);
                            model.valueCell = new ValueCell(content);
                            model.valueCell.SetLoaded(true);
                        }

                        reader.SkipWhitespace();
                        kind = ((IStreamCursor)reader).GetTokenizer().PeekKind();
                        while (kind == ValueKind.Comment)
                        {
                            IPdfValue comment = CurveFactory.CreateValue(kind);
                            serializer.Read(reader, ref comment);
                            reader.SkipWhitespace();
                            kind = ((IStreamCursor)reader).GetTokenizer().PeekKind();
                        }

                        // Whitespace is skipped only when the six-character terminator does not
                        // follow at once; the next six characters are then consumed without being
                        // checked.
                        if (reader.Peek(6) != StringTable.Get(-319942768))
                        {
                            reader.SkipWhitespace();
                        }
                        reader.Read(new char[6], 0, 6);
                    }
                    finally
                    {
                        // The scope is popped even when parsing throws.
                        if (((IStreamCursor)reader).GetScopeStack().Count() != 0)
                        {
                            ((IStreamCursor)reader).GetScopeStack().Pop();
                        }
                    }
                }
            }
            catch (InvalidCastException ex)
            {
                throw new ParseException(ex.Message);
            }
        }
    }
}
