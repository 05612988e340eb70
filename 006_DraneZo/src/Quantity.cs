using System.Runtime.InteropServices;
// ReSharper disable All

#pragma warning disable 1591

[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal sealed class Quantity : NumericTypeBase
{
    #region Static Fields

    /// <summary>
    /// Converter between units
    /// </summary>
    private static readonly UnitConverter converter = new UnitConverter();
    #endregion
    #region Constructors

    internal Quantity(double value, Unit unit)
        : base(value, unit)
    {
        // The state from ckug() is applied only after the base has stored value and unit.
        ApplyState(ckug());
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// Applies the given state to this instance
    /// </summary>
    /// <param name="state">State to apply</param>
    internal void ApplyState(UnitConverter4.ChangeArgs state)
    {
        ckuj(state);
    }

    /// <summary>
    /// Converts a value to the target units
    /// </summary>
    /// <param name="sourceValue">Source value</param>
    /// <param name="originalUnit">Source unit</param>
    /// <param name="targetUnit">Target unit</param>
    /// <returns>Result of conversion</returns>
    protected override double ConvertValue(double sourceValue, Unit originalUnit, Unit targetUnit)
    {
        return converter.__n5b830ae4569c5727e238a5c3(sourceValue, originalUnit, targetUnit);
    }

    public static implicit operator Quantity(double value)
    {
        return UnitConverter4.egfz(value);
    }

    public static implicit operator Quantity(float value)
    {
        return UnitConverter4.egfz(value);
    }

    /// <summary>
    /// Addition operator
    /// </summary>
    public static Quantity operator +(Quantity obj1, Quantity obj2)
    {
        // The result from ckup is converted from obj1.egfg().fjby() back to obj1's unit, so the
        // sum always carries the left operand's unit.
        var val = CssCalcHelper.Arithmetic.ckup(obj1, obj2);

        val = converter.__n5b830ae4569c5727e238a5c3(val, obj1.egfg().fjby(), obj1.egfg());

        return new Quantity(val, obj1.egfg());
    }

    /// <summary>
    /// Subtraction operator
    /// </summary>
    public static Quantity operator -(Quantity obj1, Quantity obj2)
    {
        // Like addition, the difference always carries the left operand's unit.
        var val = CssCalcHelper.Arithmetic.ckuq(obj1, obj2);

        val = converter.__n5b830ae4569c5727e238a5c3(val, obj1.egfg().fjby(), obj1.egfg());
        return new Quantity(val, obj1.egfg());
    }

    /// <summary>
    /// Less operator
    /// </summary>
    public static bool operator <(Quantity obj1, Quantity obj2)
    {
        // Ordering operators delegate fully to CssCalcHelper.Arithmetic, with no null handling
        // here.
        return CssCalcHelper.Arithmetic.ckus(obj1, obj2);
    }

    /// <summary>
    /// Greater operator
    /// </summary>
    public static bool operator >(Quantity obj1, Quantity obj2)
    {
        return CssCalcHelper.Arithmetic.ckuu(obj1, obj2);
    }

    /// <summary>
    /// Not greater operator
    /// </summary>
    public static bool operator <=(Quantity left, Quantity right)
    {
        return CssCalcHelper.Arithmetic.ckut(left, right);
    }

    /// <summary>
    /// Not less operator
    /// </summary>
    public static bool operator >=(Quantity left, Quantity right)
    {
        return CssCalcHelper.Arithmetic.ckuv(left, right);
    }

    /// <summary>
    /// Equality operator
    /// </summary>
    public static bool operator ==(Quantity obj1, Quantity obj2)
    {
        // Reference-equal operands, two nulls included, are equal; a null left with a non-null
        // right is not.
        if ((object)obj1 == (object)obj2)
        {
            return true;
        }

        if ((object)obj1 == null)
        {
            return false;
        }

        // The cast picks the Equals overload taking UnitConverter4; a null right is passed on.
        return obj1.Equals((UnitConverter4)obj2);
    }

    /// <summary>
    /// Non equality operator
    /// </summary>
    public static bool operator !=(Quantity obj1, Quantity obj2)
    {
        return !(obj1 == obj2);
    }
    #endregion
}
