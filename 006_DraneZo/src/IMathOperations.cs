/// <summary>
/// Declares a unary integer computation and a combination of two integers.
/// </summary>
internal interface IMathOperations
{
    int Compute(int value);
    int Combine(int first, int second);
}
