/// <summary>
/// Fifteen option slots, numbered zero to fourteen in declaration order.
/// </summary>
internal enum OptionIndex
{
    Option0,
    Option1,
    Option2,
    Option3,
    Option4,
    Option5,
    Option6,
    Option7,
    Option8,
    Option9,
    Option10,
    Option11,
    Option12,
    Option13,
    Option14
}
