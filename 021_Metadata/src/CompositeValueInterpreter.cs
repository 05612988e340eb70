/*
 * Chains two value interpreters so that a source value is passed through the first and then the
 * second, while the reverse mapping undoes them in the opposite order. The composite reports the
 * second interpreter's interpreted type and the first one's descriptor, and setting a descriptor
 * passes it to both.
 */
using GalnoRas.Metadata.Common;

/// <summary>
/// Represents value interpreter, which applied the specified value interpreter to source value of <see cref="T:GalnoRas.Metadata.Common.MetadataProperty" /> with descriptor
/// to obtain interpreted value of <see cref="T:GalnoRas.Metadata.Common.MetadataProperty" /> as value of another <see cref="T:GalnoRas.Metadata.Common.PropertyDescriptor" />.
/// </summary>
internal class CompositeValueInterpreter : ValueInterpreter
{
    private ValueInterpreter first;

    private ValueInterpreter second;

    internal CompositeValueInterpreter(ValueInterpreter valuesInterpreter, ValueInterpreter newValuesInterpreter)
    {
        this.SetFirst(valuesInterpreter);
        this.SetSecond(newValuesInterpreter);
    }

    public override MetadataPropertyType InterpretedValueType
    {
        get
        {
            // The final value type comes from the second interpreter, because it produces the
            // composite's output.
            return this.GetSecond().InterpretedValueType;
        }
    }

    internal override PropertyDescriptor GetPropertyDescriptor()
    {
        return this.GetFirst().GetPropertyDescriptor();
    }

    internal override void SetPropertyDescriptor(PropertyDescriptor value)
    {
        this.GetFirst().SetPropertyDescriptor(value);
        // The same descriptor goes to both interpreters, so the getter can read it back from the
        // first alone.
        this.GetSecond().SetPropertyDescriptor(value);
    }

    internal ValueInterpreter GetFirst()
    {
        return first;
    }

    private void SetFirst(ValueInterpreter value)
    {
        first = value;
    }

    internal ValueInterpreter GetSecond()
    {
        return second;
    }

    private void SetSecond(ValueInterpreter value)
    {
        second = value;
    }

    internal override PropertyValue InterpretValue(PropertyValue sourceValue)
    {
        // The first interpreter's output becomes the second's input, so swapping the calls changes
        // the result.
        return this.GetSecond().ToInterpretedValue(this.GetFirst().ToInterpretedValue(sourceValue));
    }

    internal override PropertyValue UninterpretValue(PropertyValue interpretedValue)
    {
        // The inverse runs in reverse order, so the second's mapping is undone before the first's.
        return this.GetFirst().ToSourceValue(this.GetSecond().ToSourceValue(interpretedValue));
    }
}
