using System;

/// <summary>
/// Holds a string value.
/// </summary>
internal sealed class StringValueOption : ValueWrapper
{
    private string value;

    /// <summary>
    /// Constructor.
    /// </summary>
    public StringValueOption()
        : base(2)
    {
    }

    public string GetValue()
    {
        return this.value;
    }

    public void SetValue(string value)
    {
        this.value = value;
    }

    /// <summary>
    /// Gets content.
    /// </summary>
    public override object GetValue5()
    {
        return this.GetValue();
    }

    /// <summary>
    /// Sets content.
    /// </summary>
    public override void SetValue2(object value)
    {
        this.SetValue((string) value);
    }

    /// <summary>
    /// Deeply copy data from given <paramref name="original"/> instance.
    /// </summary>
    /// <param name="original">Original instance.</param>
    /// <returns>This instance.</returns>
    public override ValueWrapper Merge(ValueWrapper original)
    {
        // The value type is copied before the switch, so it is already changed when an unsupported
        // source type throws.
        this.SetValueType(original.GetValueType());

        // Only string options (code 2) and object values (code 8) can be merged; any other type
        // code throws ArgumentOutOfRangeException.
        switch (original.GetTypeCode())
        {
            case 2:
                this.SetValue(((StringValueOption) original).GetValue());
                break;

            case 8:
                // The stored object is cast to string, so a non-string payload throws
                // InvalidCastException here.
                this.SetValue((string) ((ObjectValue) original).GetStoredValue());
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }

    /// <summary>
    /// Gets deep copy of instance.
    /// </summary>
    /// <returns>Cloned instance.</returns>
    public override ValueWrapper Clone()
    {
        // The string is immutable, so sharing the reference still gives an independent copy.
        var response = new StringValueOption();
        response.SetValue(this.value);
        response.SetValueType(this.GetValueType());
        return response;
    }
}
