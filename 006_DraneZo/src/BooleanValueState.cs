using System;
using System.Globalization;

/// <summary>
/// Boolean attribute value stored as 1 or 0.
/// </summary>
internal sealed partial class BooleanValueState : AttributeRule
{
    /// <summary>
    /// Initializes a new instance of the <see cref="BooleanValueState"/> class.
    /// </summary>
    public BooleanValueState(bool a)
    {
        ekhf(a);
    }

    /// <summary>
    /// Sets the value from its numeric text form.
    /// </summary>
    /// <param name="rule">The text to parse.</param>
    /// <returns>True when the value changed.</returns>
    public override bool TrySetFromString(string rule)
    {
        // Any number other than 1 reads as false; text that is not an integer throws a format
        // error.
        var val = int.Parse(rule) == 1;

        // Reports a change only when the stored value actually differs.
        if (((bool)ekhe()) != val)
        {
            ekhf(val);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the numeric text representation of the value.
    /// </summary>
    public override string ToText()
    {
        // Invariant culture keeps the text as "1" or "0" in every locale.
        return (((bool)ekhe()) ? 1 : 0).ToString(CultureInfo.InvariantCulture);
    }

	/// <summary>
	/// Deep clone.
	/// </summary>
    protected override AttributeRule __na47afea5e9416d617305d504()
    {
        var s = new BooleanValueState();
        s.ekhf(this.ekhe());
        return s;
    }
}
