/// <summary>
/// Four directions with default numbering: RIGHT 0, LEFT 1, UP 2, DOWN 3.
/// </summary>
enum Direction
{
  RIGHT,

  LEFT,

  UP,

  DOWN,
}
