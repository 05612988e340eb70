/// <summary>
/// Flag set in which Active, Closer and Opener combine; for example, Closer | Opener is 6.
/// </summary>
[System.Flags]
[System.Runtime.InteropServices.ComVisible(true)]
    [Config(ElementFlags.Exposed)]
    internal enum TagState {
    Undefined = 0,
    Active = 1,
    Closer = 2,
    Opener = 4

    }
