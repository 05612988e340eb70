/// <summary>
/// Four positions, First through Fourth, with values 0 to 3.
/// </summary>
internal enum OptionIndex
{
    First,
    Second,
    Third,
    Fourth
}
