/// <summary>
/// MessageRouter2 is a base for binary records whose body starts with a 16-bit kind code that
/// selects one of two reader callbacks. Read seeks to the position held in Checksum, reads the
/// kind, and passes the reader to the first handler for kind 1 or the second for kind 2. Any other
/// kind throws a BindingException that includes the subclass's GetTypeName. Subclasses also fill
/// Entries, a sorted map from GlyphInfo keys to ints ordered by KeyComparer. Whether a duplicate
/// key throws or is dropped depends on the allow-duplicates flag.
/// </summary>
internal abstract class MessageRouter2 : BinaryRecordBase
{
    protected System.Collections.Generic.SortedDictionary<GlyphInfo, int> Entries;

    protected int MessageKind;

    private bool allowDuplicates;

    private MessageRouter2.FirstCallback firstHandler;

    private MessageRouter2.SecondCallback secondHandler;

    internal MessageRouter2(long offset, long length, string ownerName) : base(offset, length)
    {
        Initialize(ownerName);
    }

    internal MessageRouter2(long offset, string ownerName) : base(offset)
    {
        Initialize(ownerName);
    }

    internal bool GetAllowDuplicates()
    {
        return allowDuplicates;
    }

    internal void SetAllowDuplicates(bool value)
    {
        allowDuplicates = value;
    }

    private void Initialize(string ownerName)
    {
        // The comparer gets the owner name only for its error message, and duplicates start out
        // disallowed.
        Entries = new System.Collections.Generic.SortedDictionary<GlyphInfo, int>(new MessageRouter2.KeyComparer(ownerName));
        SetAllowDuplicates(false);
    }

    protected void AddEntry(GlyphInfo key, int value)
    {
        try
        {
            // SortedDictionary.Add throws ArgumentException for a duplicate key; the comparer
            // throws the same type when a key's GetSelf is null, so both land in this catch.
            Entries.Add(key, value);
        }
        catch (System.ArgumentException ex)
        {
            // When duplicates are allowed, the first stored value is kept and the new one is
            // dropped without any notice.
            if (!GetAllowDuplicates())
            {
                throw new QualifiedNameFormatter(key, GetTypeName(), (System.Exception)ex);
            }
        }
    }

    protected int FindEntry(GlyphInfo key)
    {
        try
        {
            // A missing key gives -1 instead of an exception, so callers test for -1.
            return Entries[key];
        }
        catch (System.Collections.Generic.KeyNotFoundException)
        {
            return -1;
        }
    }

    protected abstract string GetTypeName();

    internal override void Read(BigEndianReader reader)
    {
        reader.Seek(Checksum);
        MessageKind = reader.ReadUInt16();
        // Kind 1 or 2 with no handler set returns without reading past the kind code.
        if (MessageKind == 1)
        {
            if (GetFirstHandler() != null)
            {
                GetFirstHandler().Invoke(reader);
                return;
            }
        }
        else
        {
            if (MessageKind == 2)
            {
                if (GetSecondHandler() != null)
                {
                    GetSecondHandler().Invoke(reader);
                    return;
                }
            }
            else
            {
                throw new BindingException(string.Format(StringDecoder2.GetString(1580478858), (object)MessageKind, (object)GetTypeName()));
            }
        }
    }

    internal MessageRouter2.FirstCallback GetFirstHandler()
    {
        return firstHandler;
    }

    internal void SetFirstHandler(MessageRouter2.FirstCallback handler)
    {
        firstHandler = handler;
    }

    internal MessageRouter2.SecondCallback GetSecondHandler()
    {
        return secondHandler;
    }

    internal void SetSecondHandler(MessageRouter2.SecondCallback handler)
    {
        secondHandler = handler;
    }

    protected sealed class KeyComparer : System.Collections.Generic.IComparer<GlyphInfo>
    {
        private string ownerName;

        public KeyComparer(string ownerName)
        {
            this.ownerName = ownerName;
        }

        public int Compare(GlyphInfo x, GlyphInfo y)
        {
            // Keys are ordered by the raw value of the object each GetSelf returns. A null on
            // either side aborts the comparison, and with it the Add or lookup in progress.
            var first = x.GetSelf();
            var second = y.GetSelf();
            if (first == null || second == null)
            {
                throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1580478932), (object)ownerName));
            }
            return first.GetRawValue().CompareTo(second.GetRawValue());
        }
    }

    internal delegate void FirstCallback(BigEndianReader reader);

    internal delegate void SecondCallback(BigEndianReader reader);
}
