/*
 * Serializable, mutable holder for one ElementBase5, set in the constructor and replaceable
 * through SetValue; null is stored without checks.
 */
using System;

[Serializable]
internal sealed class ValueHolder24
{
    private ElementBase5 value;

    public ValueHolder24(ElementBase5 keyWordCollection)
    {
        this.SetValue(keyWordCollection);
    }

    public ElementBase5 GetValue()
    {
        return this.value;
    }

    public void SetValue(ElementBase5 keyWordCollection)
    {
        this.value = keyWordCollection;
    }
}
