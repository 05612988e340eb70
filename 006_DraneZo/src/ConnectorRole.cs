/// <summary>
/// Flags enum of connector roles: Active, Closer and Opener each take a separate bit, and Undefined
/// is zero.
/// </summary>
[System.Flags]
[System.Runtime.InteropServices.ComVisible(true)]
[Exposure(ExposureLevel.Members)]
internal enum ConnectorRole : int
{
    Undefined = 0,
    Active = 1,
    Closer = 2,
    Opener = 4,
}
