/*
 * Surrogate whose ReadObject unwraps a value from the evaluation context, casts it to ResultValue
 * and hands it back. Any other value type throws InvalidCastException.
 */
using System;

[Serializable]
internal sealed class WrappedItemSurrogate : shw
{
    public override string GetSurrogateName()
    {
        return StringTable.agcb(1671189338);
    }

    public override bool ReadObject(IEvaluationContext context)
    {
        context.__n8c6788b4dde4d0d59716cc80((ResultValue)context.__ndbc267b4b619cf2145165c1f().__n498cc5a69dac1e305e5f3ef7());
        return true;
    }
}
