/// <summary>
/// Builds an frc paint from an hcb source.
/// </summary>
internal interface IPaintFactory {
    frc CreatePaint(hcb source);
}
