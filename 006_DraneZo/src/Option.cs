/// <summary>
/// Four options with implicit values 0 through 3.
/// </summary>
enum Option
{
    Option0,
    Option1,
    Option2,
    Option3
}
