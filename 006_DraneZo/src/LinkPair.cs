/// <summary>
/// Keeps a first value and an interned key, readable and writable through numbered slots, and
/// freezes them once canonicalized. The nested factory builds empty pairs and passes Node6 results
/// through unchanged. Canonicalize runs only when the first value's target is ready: it hands the
/// pair to a shared static gate and freezes it if the same instance comes back. Target and slot
/// queries go through the first value, and Clone returns the same object.
/// </summary>
internal class LinkPair : Value2, IIndexedStore
{
    internal sealed class LinkPairFactory : SlotTable2
    {
        public override Value2 ResolveSelf()
        {
            return new LinkPair();
        }

        /// <summary>
        /// Node6 values come back untouched; every other value is handled by the base table.
        /// </summary>
        public override Value2 ApplyResult(Value2 a, ParseContext b, TreeNodeBase c)
        {
            if (a is Node6)
            {
                return a;
            }

            return base.ApplyResult(a, b, c);
        }

        public override object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// Shared by every LinkPair; Canonicalize passes instances through it.
    /// </summary>
    private static PermissionGate gate = new PermissionGate();

    private Value2 first;

    private InternedKey second;

    /// <summary>
    /// Set by Canonicalize; once true, every SetItem call throws.
    /// </summary>
    private bool isImmutable;

    /// <summary>
    /// -1 marks the hash as not yet computed, so a computed hash of exactly -1 is recomputed on
    /// every call.
    /// </summary>
    private int hashCode = -1;

    public virtual void SetItem(int a, Value2 b, bool c)
    {
        if (isImmutable)
        {
            throw new System.Exception("Immutable object is being modified.");
        }

        // Slot keys other than 2048 and 1024 are silently ignored; the 1024 slot throws
        // InvalidCastException unless the value is an InternedKey.
        switch (a)
        {
            case 2048:
                first = b;
                break;
            case 1024:
                second = (InternedKey)b;
                break;
        }
    }

    public virtual Value2 GetItem(int a)
    {
        switch (a)
        {
            case 2048:
                return first;
            case 1024:
                return second;
            default:
                return null;
        }
    }

    public virtual Value2 GetSecondPort()
    {
        return second;
    }

    public virtual Value2 GetFirstPort()
    {
        return first;
    }

    public virtual bool IsSecondActive()
    {
        return second.GetId() == 32;
    }

    public virtual int GetSlot()
    {
        return ((ITimingValues)first.GetTarget()).GetSlot();
    }

    public virtual int GetSlot(Argument2 argument)
    {
        return ((ITimingValues)first.GetTarget()).GetSlot(argument);
    }

    public override string ToString()
    {
        string[] obj = new string[5]
        {
            "A = ",
            null,
            null,
            null,
            null
        };
        obj[1] = first.Clone().ToString();
        string secondText = IsSecondActive() ? second.ToString().ToLower() : second.ToString();
        obj[2] = ", S = ";
        obj[3] = secondText;
        obj[4] = ",";
        return string.Concat(obj);
    }

    public override LinkPair Canonicalize()
    {
        if (first.GetTarget().IsReady())
        {
            LinkPair text = (LinkPair)gate.Filter(this);
            // Only the instance the gate hands back as itself is frozen; if another instance is
            // returned, this one stays writable.
            if (text == this)
            {
                isImmutable = true;
            }

            return text;
        }

        return this;
    }

    public override BlockValue GetTarget()
    {
        return first.GetTarget();
    }

    public override object Clone()
    {
        return this;
    }

    public override bool Equals(object o)
    {
        if (this == o)
        {
            return true;
        }

        LinkPair other = o as LinkPair;
        if (other == null)
        {
            return false;
        }

        if (first == other.first)
        {
            return second == other.second;
        }

        return false;
    }

    public override int GetHashCode()
    {
        if (hashCode == -1)
        {
            int num = 17;
            // With field hashes h1 and h2 the result is 37*(37*17+h1)+h2, with 0 for a null field.
            num = 37 * num + ((first != null) ? first.GetHashCode() : 0);
            num = 37 * num + ((second != null) ? second.GetHashCode() : 0);
            hashCode = num;
        }

        return hashCode;
    }
}
