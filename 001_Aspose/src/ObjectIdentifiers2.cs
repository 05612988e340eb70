/// <summary>
/// A static tree of ObjectIdentifier values in which each child is made by ausj from its parent and
/// a StringTable string, so one string, such as the one used for IsoBranch, recurs under several
/// parents. Static field initializers run in textual order, so every parent must be declared above
/// its children; moving a child above its parent would make ausj run on null. CountryBranch and
/// OrgBranch are siblings under MemberBodyBranch. SecondaryBeta hangs below SecondaryAlpha, one
/// level deeper than the other leaves.
/// </summary>
internal static class ObjectIdentifiers2
{
    /// <summary>
    /// The root is built directly from a string, and every other field descends from it.
    /// </summary>
    public static readonly ObjectIdentifier Root = new ObjectIdentifier(StringTable.xjd(-301970984));

    public static readonly ObjectIdentifier IsoBranch = Root.ausj(StringTable.xjd(-301362082));

    public static readonly ObjectIdentifier MemberBodyBranch = IsoBranch.ausj(StringTable.xjd(-301377800));

    public static readonly ObjectIdentifier CountryBranch = MemberBodyBranch.ausj(StringTable.xjd(-301355666));

    public static readonly ObjectIdentifier CountryAlpha = CountryBranch.ausj(StringTable.xjd(-301362082));

    public static readonly ObjectIdentifier CountryBeta = CountryBranch.ausj(StringTable.xjd(-301377800));

    public static readonly ObjectIdentifier CountryGamma = CountryBranch.ausj(StringTable.xjd(-301262335));

    public static readonly ObjectIdentifier OrgBranch = MemberBodyBranch.ausj(StringTable.xjd(-301362082));

    public static readonly ObjectIdentifier OrgAlpha = OrgBranch.ausj(StringTable.xjd(-301355666));

    public static readonly ObjectIdentifier OrgBeta = OrgBranch.ausj(StringTable.xjd(-301362082));

    public static readonly ObjectIdentifier OrgGamma = OrgBranch.ausj(StringTable.xjd(-301377800));

    public static readonly ObjectIdentifier OrgDelta = OrgBranch.ausj(StringTable.xjd(-301262335));

    public static readonly ObjectIdentifier OrgEpsilon = OrgBranch.ausj(StringTable.xjd(-301293011));

    public static readonly ObjectIdentifier OrgZeta = OrgBranch.ausj(StringTable.xjd(-301075442));

    public static readonly ObjectIdentifier OrgEta = OrgBranch.ausj(StringTable.xjd(-300957604));

    public static readonly ObjectIdentifier OrgTheta = OrgBranch.ausj(StringTable.xjd(-300956103));

    public static readonly ObjectIdentifier IsoSecondaryBranch = IsoBranch.ausj(StringTable.xjd(-301262335));

    public static readonly ObjectIdentifier SecondaryAlpha = IsoSecondaryBranch.ausj(StringTable.xjd(-301362082));

    public static readonly ObjectIdentifier SecondaryBeta = SecondaryAlpha.ausj(StringTable.xjd(-301362082));
}
