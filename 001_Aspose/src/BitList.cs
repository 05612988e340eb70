/// <summary>
/// Encapsulates a growable <see cref="FlagSet2"/>
/// </summary>
internal class BitList
{
    /// <summary>
    /// Backing flags; Add, AddRange, SetRange, SetCount and EnsureCapacity check its ajtb() value
    /// before replacing it with a larger FlagSet2.
    /// </summary>
    private FlagSet2 bits;
    private int count;

    public BitList()
    {
        this.count = 0;
        this.bits = FlagSet2.ajss(32);
    }


    public BitList(int i)
    {
        this.count = 0;
        this.bits = FlagSet2.ajss(i);
    }

    public int GetCount()
    {
        return this.count;
    }

    public bool this[int i] { get { return this.bits[i]; } set { this.bits[i] = value; } }

    public void Add(bool flag)
    {
        // When count reaches ajtb(), bits is replaced by ajtb(count << 1), so a list holding 32
        // flags moves to 64.
        if (this.count == this.bits.ajtb())
        {
            this.bits = this.bits.ajtb(this.count << 1);
        }
        this.bits[this.count] = flag;
        this.count++;
    }

    public void AddRange(bool flag, int i)
    {
        int j = i + this.count;
        if (j > this.bits.ajtb())
        {
            this.Grow(j);
            if (flag)
            {
                this.bits.ajsu(this.count, j, flag);
            }
            else
            {
                // When growing for a false flag, the span from count to the new ajtb() is cleared,
                // not just the span up to j.
                if (this.count < this.bits.ajtb())
                {
                    this.bits.ajsu(this.count, this.bits.ajtb(), flag);
                }
            }
        }
        else
        {
            this.bits.ajsu(this.count, j, flag);
        }
        this.count = j;
    }

    public void SetRange(int i, int j, bool flag)
    {
        // When j is past ajtb(), storage grows and count becomes j; otherwise an empty range (j <=
        // i) changes nothing, and count can only rise.
        if (j > this.bits.ajtb())
        {
            this.Grow(j);
            this.bits.ajsu(i, j, flag);
            this.count = j;
        }
        else if (j > i)
        {
            this.bits.ajsu(i, j, flag);
            if (j > this.count)
            {
                this.count = j;
            }
        }
    }

    public bool AllTrue()
    {
        return this.bits.ajta(0, this.count);
    }

    public bool AllSetInRange(int i, int j)
    {
        return this.bits.ajta(i, j);
    }

    public bool AllFalse()
    {
        return this.bits.ajsz(0, this.count);
    }

    public bool AllTrueInRange(int i, int j)
    {
        return this.bits.ajsz(i, j);
    }

    /// <summary>
    /// When count equals ajsv(), the internal instance itself is returned, so later changes to this
    /// list show through it; otherwise the result of ajtb(count) is returned.
    /// </summary>
    public FlagSet2 GetBits()
    {
        if (this.count == this.bits.ajsv())
        {
            return this.bits;
        }
        return this.bits.ajtb(this.count);
    }

    /// <summary>
    /// Shrinking only lowers count, and the flags past it stay in bits.
    /// </summary>
    public void SetCount(int i)
    {
        if (i > this.bits.ajtb())
        {
            this.Grow(i);
        }
        this.count = i;
    }

    /// <summary>
    /// i is the room wanted beyond the current count, not a total size.
    /// </summary>
    public void EnsureCapacity(int i)
    {
        if (i + this.count > this.bits.ajtb())
        {
            this.Grow(i + this.count);
        }
    }

    private void Grow(int i)
    {
        // Rounds the request up to a multiple of 32: (33 + 31) >> 5 << 5 gives 64, while 32 stays
        // 32.
        this.bits = this.bits.ajtb(i + 31 >> 5 << 5);
    }

}
