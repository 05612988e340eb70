/// <summary>
/// Bit flags that combine with bitwise OR: Active 1, Closer 2, Opener 4; Undefined is zero, meaning
/// no flag is set.
/// </summary>
[System.Flags]
[System.Runtime.InteropServices.ComVisible(true)]
[pmt((kar)1)]
internal enum ElementState : int
{
    Undefined = 0,
    Active = 1,
    Closer = 2,
    Opener = 4,
}
