/// <summary>
/// Names four directions, whose underlying values run 0 to 3 in declared order.
/// </summary>
internal enum Direction5
{
RIGHT,
LEFT,
UP,
DOWN,
}
