/// <summary>
/// Nine int-backed modes named Mode0 through Mode8, with values zero to eight.
/// </summary>
internal enum LayoutMode : int
{
    Mode0 = 0,
    Mode1 = 1,
    Mode2 = 2,
    Mode3 = 3,
    Mode4 = 4,
    Mode5 = 5,
    Mode6 = 6,
    Mode7 = 7,
    Mode8 = 8,
}
