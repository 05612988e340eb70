/*
 * Value-type composite key of three ints and three CssValue parts, compared and hashed field by
 * field so it can key hashed collections. The setters mutate the struct, so changing a copy leaves
 * the original alone. Changing a key already stored in a dictionary changes its hash and can make
 * it unfindable.
 */
using System;

internal struct LookupKey4 : IEquatable<LookupKey4>
{
    private int firstNumber;
    private int secondNumber;
    private int thirdNumber;
    private CssValue firstPart;
    private CssValue secondPart;
    private CssValue thirdPart;
    internal int GetFirstNumber()
    {
        return this.firstNumber;
    }
    internal void SetFirstNumber(int value)
    {
        this.firstNumber = value;
    }
    internal int GetSecondNumber()
    {
        return this.secondNumber;
    }
    internal void SetSecondNumber(int value)
    {
        this.secondNumber = value;
    }
    internal int GetThirdNumber()
    {
        return this.thirdNumber;
    }
    internal void SetThirdNumber(int value)
    {
        this.thirdNumber = value;
    }
    internal CssValue GetFirstPart()
    {
        return this.firstPart;
    }
    internal void SetFirstPart(CssValue value)
    {
        this.firstPart = value;
    }
    internal CssValue GetSecondPart()
    {
        return this.secondPart;
    }
    internal void SetSecondPart(CssValue value)
    {
        this.secondPart = value;
    }
    internal CssValue GetThirdPart()
    {
        return this.thirdPart;
    }
    internal void SetThirdPart(CssValue value)
    {
        this.thirdPart = value;
    }
    public override bool Equals(object obj)
    {
        // Any object that is not a LookupKey4, including null, compares unequal.
        if (obj != null && obj is LookupKey4)
        {
            return this.Equals((LookupKey4)obj);
        }
        return false;
    }
    public bool Equals(LookupKey4 other)
    {
        // Parts are compared by calling Equals on this key's parts. A null part on this side, as
        // in default(LookupKey4), therefore throws NullReferenceException, while a null part only
        // on the other side is just passed as an argument.
        return this.GetFirstNumber() == other.GetFirstNumber() && this.GetSecondNumber() == other.GetSecondNumber() && this.GetThirdNumber() == other.GetThirdNumber()
               && this.GetFirstPart().Equals(other.GetFirstPart()) && this.GetSecondPart().Equals(other.GetSecondPart())
               && this.GetThirdPart().Equals(other.GetThirdPart());
    }
    public override int GetHashCode()
    {
        // Seed 17, multiplier 23. With numbers 1, 2 and 3, the running hash is 17×23+1 = 392, then
        // 392×23+2 = 9018, then 9018×23+3 = 207417 before the parts are added. Overflow wraps in
        // the default unchecked context, and null parts throw here too.
        int hash = 17;
        hash = hash * 23 + this.GetFirstNumber().GetHashCode();
        hash = hash * 23 + this.GetSecondNumber().GetHashCode();
        hash = hash * 23 + this.GetThirdNumber().GetHashCode();
        hash = hash * 23 + this.GetFirstPart().GetHashCode();
        hash = hash * 23 + this.GetSecondPart().GetHashCode();
        hash = hash * 23 + this.GetThirdPart().GetHashCode();
        return hash;
    }
}
