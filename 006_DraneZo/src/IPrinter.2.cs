/// <summary>
/// Prints the single job object passed to Print.
/// </summary>
internal interface IPrinter
{
    void Print(prx job);
}
