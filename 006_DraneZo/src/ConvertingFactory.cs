/// <summary>
/// Builds animated T0 values from plain T1 values through the abstract CreateWith. A finished
/// sequence with exactly one item passes a clone of that item to ecui.
/// </summary>
internal abstract class ConvertingFactory<T0, T1> : SequenceConverter<T0, T1> where T0 : AnimatedValue<T1>
{
    protected override ItemList5<T0> Finish(ItemList5<T0> a)
    {
        if (a.Length == 1uL)
        {
            a.ecui((T0)((ICloneableValue)a[0uL]).Clone());
        }
        return a;
    }

    protected override T0 Resolve(T1 a)
    {
        // CreateWith receives the function returned by aptz for T1.
        return this.CreateWith(a, this.aptz<T1>());
    }

    protected abstract T0 CreateWith(T1 a, System.Func<T1, T1> b);
}
