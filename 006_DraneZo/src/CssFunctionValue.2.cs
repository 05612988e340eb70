/*
 * Represents a function-style CSS value built from three terms and exposes it both as CSS text and
 * as a triple.
 */
using System.Text;

internal sealed class CssFunctionValue : CssValue2
{
    /// <summary>
    /// value2 is the optional term; value1 and value3 are used without null checks, so a null there
    /// throws NullReferenceException.
    /// </summary>
    private Term value1;
    private Term value2;
    private Term value3;

    internal CssFunctionValue(Term valueObject1, Term valueObject2, Term valueObject3) : base(25)
    {
        this.value1 = valueObject1;
        this.value2 = valueObject2;
        this.value3 = valueObject3;
    }

    #region implemented abstract members of CssValue2
    public override string CSSText {
        get {
            StringBuilder stringBuilder = new StringBuilder(StringTable.agcb(1671356901));
            stringBuilder.Append(this.value1.__n7058660ee439493aac692eb0());
            stringBuilder.Append(StringTable.agcb(1671161611));
            stringBuilder.Append(this.value3.__n7058660ee439493aac692eb0());

            // The middle constructor argument is written last: for terms a, b, c the text is the
            // prefix, a, separator, c, then separator and b only when b is non-null, then ")".
            if (this.value2 != null)
            {
                stringBuilder.Append(StringTable.agcb(1671161611));
                stringBuilder.Append(this.value2.__n7058660ee439493aac692eb0());
            }
            stringBuilder.Append(")");
            return stringBuilder.ToString();
        }
        set {
            // Nothing is stored; the setter only calls ReadOnlyGuard.diuz.
            ReadOnlyGuard.diuz();
        }
    }

    public override CssTriple ToTriple()
    {
        // Unlike the text form, the triple keeps constructor order and passes null for an absent
        // second term.
        return new CssTriple(this.value1.__n7058660ee439493aac692eb0(), (this.value2 == null) ? null : this.value2.__n7058660ee439493aac692eb0(), this.value3.__n7058660ee439493aac692eb0());
    }
    #endregion
}
