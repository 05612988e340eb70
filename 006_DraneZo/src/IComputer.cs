/// <summary>
/// Computes an integer result from an input integer and a context argument.
/// </summary>
internal interface IComputer
{
    int Compute(int value, pug context);
}
