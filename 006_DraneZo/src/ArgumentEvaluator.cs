/// <summary>
/// Returns the smaller of a limit and a command's aork.eiut value; each argument is taken from its
/// double or its object, chosen by comparing the object to StringOps.ahgf.
/// </summary>
internal sealed class ArgumentEvaluator : ArgumentDispatcher
{
    public static ArgumentEvaluator Instance;

    public override double CallTwoDouble(double first, object firstArgument, double second, object secondArgument)
    {
        int limit = ((secondArgument == StringOps.ahgf) ? ((int)second) : StringOps.ahgp(secondArgument));
        Command command = (firstArgument == StringOps.ahgf) ? ((Command)(object)first) : ((Command)firstArgument);
        return PixelMath.Min(limit, command.aork.eiut);
    }
}
