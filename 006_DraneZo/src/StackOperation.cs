/// <summary>
/// Stack operations: init, current, set, push and pop, with default value 0 being Init.
/// </summary>
internal enum StackOperation : int
{
    Init = 0,
    Current = 1,
    Set = 2,
    Push = 3,
    Pop = 4
}
