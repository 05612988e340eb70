/// <summary>
/// Holds three remembered characters, a depth counter and a step starting at 1.
/// </summary>
internal sealed class ParseState
{
    internal char OpenerChar = '\0';

    internal char SecondChar = '\0';

    internal char ThirdChar = '\0';

    internal int Depth;

    internal int Step = 1;
}
