/// <summary>
/// Passes one string to a member named by a fixed string, invoked through the ResourceProvider
/// cache against its resource stream, and casts the result to int, so a result that is not an int
/// throws InvalidCastException.
/// </summary>
internal static class DynamicInvoker
{
    internal static int InvokeWithArgument(string argument)
    {
        object[] arguments = new object[1];
        arguments[0] = argument;
        return (int)ResourceProvider.GetCache().Invoke(ResourceProvider.GetResourceStream(), "UnjocU%\"fb", arguments);
    }
}
