/*
 * Holds one value of the bottom-left corner radius property as a CssValueBase subclass, which
 * keeps a byte code and a BorderSpacing. Equality, the operators and IsSameKind all delegate to
 * CssValueBase helpers, so the comparison rules live in the base class. WithDefault builds code 0
 * around any spacing. Primary, Secondary and Tertiary are shared instances with codes 1 to 3 and
 * BorderSpacing.Default.
 */
#nullable disable
using System;

internal sealed class BottomLeftRadiusValue : CssValueBase, IEquatable<BottomLeftRadiusValue>
{
    public const string Name = "border-bottom-left-radius";

    public BottomLeftRadiusValue()
    {
    }

    private BottomLeftRadiusValue(byte code, BorderSpacing spacing)
      : base(code, spacing)
    {
    }

    public override string GetDataType() => StringResolver.bsm(-1069120962);

    public bool Equals(BottomLeftRadiusValue another) => CssValueBase.AreSameValue((CssValueBase) this, (CssValueBase) another);

    public override bool Equals(object another) => CssValueBase.AreEqual((CssValueBase) this, another);

    protected override bool IsSameKind(CssValueBase another) => CssValueBase.AreSameValue((CssValueBase) this, another);

    public override bool Equals(IOptionalValue another) => CssValueBase.AreEqual((CssValueBase) this, (object) another);

    /// <summary>
    /// The hash is the base hash scaled by 551, so two values that the base hashes alike still hash
    /// alike here.
    /// </summary>
    public override int GetHashCode() => 551 * base.GetHashCode();

    public static bool operator ==(BottomLeftRadiusValue a, BottomLeftRadiusValue b) => CssValueBase.AreSameValue((CssValueBase) a, (CssValueBase) b);

    public static bool operator !=(BottomLeftRadiusValue a, BottomLeftRadiusValue b) => !CssValueBase.AreSameValue((CssValueBase) a, (CssValueBase) b);

    public static BottomLeftRadiusValue WithDefault(BorderSpacing spacing) => new BottomLeftRadiusValue((byte) 0, spacing);

    public static readonly BottomLeftRadiusValue Primary = new BottomLeftRadiusValue((byte) 1, BorderSpacing.Default);
    public static readonly BottomLeftRadiusValue Secondary = new BottomLeftRadiusValue((byte) 2, BorderSpacing.Default);
    public static readonly BottomLeftRadiusValue Tertiary = new BottomLeftRadiusValue((byte) 3, BorderSpacing.Default);
}
