/*
 * Builds hnh bounds whose third value is always the integer stored in fche under a fixed key.
 * CreateBounds passes that same stored value in as d and applies no insets.
 */
using System;

internal sealed class BoundsProvider : tkq
{
    public override hnh CreateBounds(
        int a,
        int b,
        int c,
        int d)
    {
        int num = Convert.ToInt32(fche[StringTable.aeqn(-566614841)]);
        return CreateBoundsWithInsets(a, b, c, num, false, false, 0, 0);
    }

    public override void RegisterSelf()
    {
        fcht(this);
    }

    public override void __nfee8e964e77274511907990a(
        bxw a)
    {
        fchp = a;
    }

    public override string GetKind()
    {
        return StringTable.aeqn(-566589081);
    }

    public int GetStoredValue()
    {
        return Convert.ToInt32(fche[StringTable.aeqn(-566614841)]);
    }

    public override string GetCategory()
    {
        return StringTable.aeqn(-566589720);
    }

    public override string __n23fa42139c730f177de7bede()
    {
        return StringTable.aeqn(-566612376);
    }

    /// <summary>
    /// c is not read. b loses g when e is set, and d loses g when e is set and h when f is set. For
    /// example, with a stored 20, (5,100,_,50,true,true,4,6) gives hnh(5,96,20,40).
    /// </summary>
    public hnh CreateBoundsWithInsets(
        int a,
        int b,
        int c,
        int d,
        bool e,
        bool f,
        int g,
        int h)
    {
        int height = Convert.ToInt32(fche[StringTable.aeqn(-566614841)]);
        int num = b;
        int num2 = d;
        if (e)
        {
            num -= g;
            num2 -= g;
        }

        if (f)
        {
            num2 -= h;
        }

        return new hnh(a, num, height, num2);
    }
}
