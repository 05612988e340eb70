/// <summary>
/// Holds two byte counts and lazily builds three item arrays, a table and a matrix, each created on
/// its first Build call and kept afterwards. The Get methods return the stored value, which is null
/// before the matching Build call. UsePrimaryCount picks which count sizes the arrays.
/// </summary>
abstract class LazyLayoutBase : BinaryRecord
{
    protected byte PrimaryCount;
    protected byte SecondaryCount;
    protected vlv[] PrimaryItems;
    protected vlv[] SecondaryItems;
    protected vlv[] TertiaryItems;
    private wkt cachedTable;
    private bmz cachedMatrix;
    /// <summary>
    /// When true, the secondary and tertiary arrays use PrimaryCount while the primary array uses
    /// SecondaryCount; false swaps this.
    /// </summary>
    protected bool UsePrimaryCount = true;
    private ColorSpaceKind2 primaryState = ColorSpaceKind2.UnknownData;
    private ColorSpaceKind2 secondaryState = ColorSpaceKind2.UnknownData;

    protected LazyLayoutBase()
    {
    }

    public vlv[] BuildPrimaryItems()
    {
        if (PrimaryItems == null)
        {
            // The test is the reverse of the other two builders, so with UsePrimaryCount true this
            // array gets SecondaryCount slots.
            PrimaryItems = new vlv[!UsePrimaryCount ? PrimaryCount : SecondaryCount];
        }
        return PrimaryItems;
    }

    /// <summary>
    /// The arguments only matter on the first call; later calls return the cached table whatever is
    /// passed.
    /// </summary>
    public wkt BuildCachedTable(byte white1, byte white2)
    {
        if (cachedTable == null)
        {
            cachedTable = wkt.fssa(PrimaryCount, SecondaryCount, white1, white2);
        }
        return cachedTable;
    }

    public vlv[] BuildSecondaryItems()
    {
        if (SecondaryItems == null)
        {
            SecondaryItems = new vlv[UsePrimaryCount ? PrimaryCount : SecondaryCount];
        }
        return SecondaryItems;
    }

    /// <summary>
    /// The decode array is only used on the first call; later calls return the same matrix.
    /// </summary>
    public bmz BuildCachedMatrix(float[] decode)
    {
        if (cachedMatrix == null)
        {
            cachedMatrix = new bmz(decode);
        }
        return cachedMatrix;
    }

    public vlv[] BuildTertiaryItems()
    {
        if (TertiaryItems == null)
        {
            TertiaryItems = new vlv[UsePrimaryCount ? PrimaryCount : SecondaryCount];
        }
        return TertiaryItems;
    }

    public virtual void SetStates(ColorSpaceKind2 a, ColorSpaceKind2 b)
    {
        primaryState = a;
        secondaryState = b;
    }

    public bool GetUsePrimaryCount()
    {
        return UsePrimaryCount;
    }

    public byte GetPrimaryCount()
    {
        return PrimaryCount;
    }

    public byte GetSecondaryCount()
    {
        return SecondaryCount;
    }

    public vlv[] GetPrimaryItems()
    {
        return PrimaryItems;
    }

    public vlv[] GetSecondaryItems()
    {
        return SecondaryItems;
    }

    public vlv[] GetTertiaryItems()
    {
        return TertiaryItems;
    }

    public wkt GetCachedTable()
    {
        return cachedTable;
    }

    public bmz GetCachedMatrix()
    {
        return cachedMatrix;
    }

    public virtual bool IsCustomLayout()
    {
        return false;
    }
}
