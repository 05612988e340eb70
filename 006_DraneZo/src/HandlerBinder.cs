/// <summary>
/// Builds a disposable binding from a node, a value provider and a step callback, using a delegate
/// fetched from TypeRegistry7.
/// </summary>
static class HandlerBinder
{
    public static System.IDisposable CreateBinding(Triple2<TreeNode18, ValueProvider, System.Func<TreeNode18, ValueProvider, StepEnumerator>> a)
    {
        return TypeRegistry7<System.Func<Triple2<TreeNode18, ValueProvider, System.Func<TreeNode18, ValueProvider, StepEnumerator>>, System.IDisposable>>.Get<int>()(a);
    }
}
