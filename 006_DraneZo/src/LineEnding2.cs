/// <summary>
/// Four line-end shapes as int codes: flat, round, square and triangle.
/// </summary>
internal enum LineEnding2 : int {
    Flat = 0,
    Round = 1,
    Square = 2,
    Triangle = 3,
}
