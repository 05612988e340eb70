/// <summary>
/// Zoom choices in which Unset is minus one and Automatic is zero.
/// </summary>
enum ZoomMode
{
    Unset = -1,
    Automatic = 0,
    FitPage = 1,
    FitWidth = 2,
    FitHeight = 3,
    Actual = 4,
    Custom = 5,
    Reserved = 6
}
