/// <summary>
/// Values rise from 0 to 2. NoVenture is zero, so it is the default.
/// </summary>
internal enum LicenseMode {
    NoVenture = 0,
    Evaluation = 1,
    Licensed = 2
}
