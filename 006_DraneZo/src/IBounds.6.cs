/// <summary>
/// Four double getters for the left, top, right and bottom edges.
/// </summary>
internal interface IBounds{
double GetLeft();
double GetTop();
double GetRight();
double GetBottom();
}
