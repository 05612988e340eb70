/// <summary>
/// Runs one IndexedAction per Execute call and returns nothing.
/// </summary>
interface IActionExecutor
{
    void Execute(IndexedAction p0);
}
