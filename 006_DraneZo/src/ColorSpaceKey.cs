/// <summary>
/// Combines an integer index, a color and an owner block into one key, with every field set only in
/// the constructor. The public FromResource reads these three values from a parse context. The
/// private overload then builds a candidate and passes it through the shared static cache,
/// returning the cached match when one comes back. Equality compares all three fields, and the hash
/// code is computed from the same fields once, on first request.
/// </summary>
internal sealed class ColorSpaceKey
{
    private int index;
    private System.Drawing.Color color;
    private BlockValue owner;
    private int hashCode = -1;
    private static PermissionGate cache = new PermissionGate();

    public static ColorSpaceKey FromResource(ParseContext A_0)
    {
        DocumentContext2 documentContext = A_0.alap().ajwn();
        return FromResource(A_0.alau(279).GetCount(), A_0.alau(278).__na0ba9654c4432c8d4b8ad9cf(), A_0.alau(280).__n4514872972cfc64c08ffca8e(documentContext));
    }
    private static ColorSpaceKey FromResource(int A_0, BlockValue A_1, System.Drawing.Color A_2)
    {
        ColorSpaceKey value = new ColorSpaceKey(A_0, A_1, A_2);
        // A null result from the filter means there is no cached match, so the freshly built key
        // is returned as it is.
        ColorSpaceKey cached = (ColorSpaceKey)cache.Filter(value);
        if (cached == null)
        {
            return value;
        }
        return cached;
    }
    private ColorSpaceKey(int A_0, BlockValue A_1, System.Drawing.Color A_2)
    {
        index = A_0;
        owner = A_1;
        color = A_2;
    }
    public int GetIndex()
    {
        return index;
    }
    public System.Drawing.Color GetColor()
    {
        return color;
    }
    public BlockValue GetOwner()
    {
        return owner;
    }
    public int GetSlotIndex()
    {
        // Indexes 95 and 57 give slot 0 without touching the owner; any other index casts the
        // owner to ITimingValues, which throws if the owner does not implement it.
        if (index == 95 || index == 57)
        {
            return 0;
        }
        return ((ITimingValues)owner).GetSlot();
    }
    public override string ToString()
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringDecoder2.GetString(1580205687));
        stringBuilder.Append(StringDecoder2.GetString(1580725741));
        stringBuilder.Append(index);
        stringBuilder.Append(StringDecoder2.GetString(1580704150));
        stringBuilder.Append(color);
        stringBuilder.Append(StringDecoder2.GetString(1580704150));
        stringBuilder.Append(owner);
        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }
    public override bool Equals(object A_0)
    {
        if (this == A_0)
        {
            return true;
        }
        ColorSpaceKey other = A_0 as ColorSpaceKey;
        if (other == null)
        {
            return false;
        }
        return EqualityHelper.ObjectsEqual(color, other.color) && index == other.index && EqualityHelper.ObjectsEqual(owner, other.owner);
    }
    public override int GetHashCode()
    {
        // -1 marks the hash as not yet computed; a key whose real hash is -1 recomputes the same
        // value on each call.
        if (hashCode == -1)
        {
            int num = 17;
            // An empty color and a null owner each add 0, so such keys still hash consistently
            // with Equals.
            num = 37 * num + ((!color.IsEmpty) ? color.GetHashCode() : 0);
            num = 37 * num + index;
            num = 37 * num + ((owner != null) ? owner.GetHashCode() : 0);
            hashCode = num;
        }
        return hashCode;
    }
}
