/*
 * Defines six shared tiers, each a label paired with a code from 0 to 5, and finds one by label or
 * by code. The constructor is protected on a sealed class, so the static fields create the only
 * instances. Both lookups return those shared instances rather than new ones.
 */
using System;

internal sealed class Tier {
    private string label;
    private int code;
    protected Tier(string label, int code) {
        this.label = label;
        this.code = code;
    }
    public static Tier Alpha = new Tier(StringTable5.Lookup(-844208925), 0);
    public static Tier Beta = new Tier(StringTable5.Lookup(-845038711), 1);
    public static Tier Gamma = new Tier(StringTable5.Lookup(-844715623), 2);
    public static Tier Delta = new Tier(StringTable5.Lookup(-844127989), 3);
    public static Tier Epsilon = new Tier(StringTable5.Lookup(-844715627), 4);
    public static Tier Zeta = new Tier(StringTable5.Lookup(-844715431), 5);
    /// <summary>
    /// Lowercases both sides and checks tiers in declaration order, so the first equal label wins.
    /// A label with no match throws ArgumentException with the input appended, and a null label
    /// fails at ToLower.
    /// </summary>
    public static Tier FromLabel(string label) {
        string lowered = label.ToLower();
        if (lowered == Alpha.GetLabel().ToLower()) {
            return Alpha;
        }
        if (lowered == Beta.GetLabel().ToLower()) {
            return Beta;
        }
        if (lowered == Gamma.GetLabel().ToLower()) {
            return Gamma;
        }
        if (lowered == Delta.GetLabel().ToLower()) {
            return Delta;
        }
        if (lowered == Epsilon.GetLabel().ToLower()) {
            return Epsilon;
        }
        if (lowered == Zeta.GetLabel().ToLower()) {
            return Zeta;
        }
        throw new ArgumentException(StringTable5.Lookup(-843829631) + label);
    }
    /// <summary>
    /// A linear check over the six codes, so 3 returns Delta, while 6 or -1 throws
    /// ArgumentException.
    /// </summary>
    public static Tier FromCode(int code) {
        if (code == Alpha.GetCode()) {
            return Alpha;
        }
        if (code == Beta.GetCode()) {
            return Beta;
        }
        if (code == Gamma.GetCode()) {
            return Gamma;
        }
        if (code == Delta.GetCode()) {
            return Delta;
        }
        if (code == Epsilon.GetCode()) {
            return Epsilon;
        }
        if (code == Zeta.GetCode()) {
            return Zeta;
        }
        throw new ArgumentException(StringTable5.Lookup(-843829631) + code);
    }
    public string GetLabel() {
        return label;
    }
    public int GetCode() {
        return code;
    }
}
