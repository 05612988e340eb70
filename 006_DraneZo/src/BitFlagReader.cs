using System;

/// <summary>
/// Reads stored flags one after another.
/// </summary>
internal sealed class BitFlagReader : ArgumentFilterBase
{
    /// <summary>
    /// Holds the current index, the default flag and the flags
    /// </summary>
    private readonly Triple2<int, bool, bool[]> flag;

    /// <summary>
    /// Initializes a new instance of the <see cref="BitFlagReader"/> class.
    /// </summary>
    /// <param name="filter">The filter.</param>
    public BitFlagReader(ItemFilter filter)
        : base(filter)
    {
        int i = 0;
        // The index starts at the category count and there are always seven flags, so with seven
        // or more categories no stored flag is ever returned.
        this.flag = new Triple2<int, bool, bool[]>(filter.GetCategories().Count, false, new bool[7]);
        using (ScopeHelpers2.ScopeFactory.CreateScope(this.flag))
        {
            for (i = 0; i < this.flag.GetThird().Length; i++)
            {
                // Every flag starts equal to the default flag, which is false here.
                this.flag.GetThird()[i] = this.flag.GetSecond();
            }
        }
    }

    /// <summary>
    /// Reads the next flag.
    /// </summary>
    /// <param name="provider">The provider.</param>
    /// <returns>the next flag</returns>
    public override bool TryNext(ProviderBase3 provider)
    {
        // While the default flag is false, every call returns true and the index never moves.
        if (this.flag.GetSecond())
        {
            if (this.flag.GetFirst() < this.flag.GetThird().Length)
            {
                bool[] items = this.flag.GetThird();
                Triple2<int, bool, bool[]> temporaryflagList = this.flag;
                int localflagIndex = temporaryflagList.GetFirst();
                // The index is advanced past the flag being returned, so each flag is read only
                // once.
                temporaryflagList.SetFirst(localflagIndex + 1);
                return items[localflagIndex];
            }
        }
        else
        {
            return true;
        }

        // Once all flags are used up, every later call returns false.
        return false;
    }
}
