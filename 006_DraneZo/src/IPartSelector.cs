/// <summary>
/// Contract giving access to four distinct part types, one getter each.
/// </summary>
internal interface IPartSelector {
    PrimaryPart GetPrimary();
    SecondaryPart GetSecondary();
    TertiaryPart GetTertiary();
    QuaternaryPart GetQuaternary();
}
