/// <summary>
/// Single parameterless Run method for work that a caller invokes.
/// </summary>
internal interface IRunnable {
    void Run();
}
