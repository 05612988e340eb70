/// <summary>
/// Three exposure levels; None is 0, so it is what a default ExposureMode holds.
/// </summary>
internal enum ExposureMode
{

    None,

    Small,

    All
}
