using System.Collections.Generic;

/// <summary>
/// The underline format.
/// </summary>
internal sealed class UnderlineFormat : IResources
{
    /// <summary>
    /// The list of WunderlineValues.
    /// </summary>
    internal enum WunderlineValues
    {
        /// <summary>
        /// The single.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("single")] Single,
        /// <summary>
        /// The words.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("words")] Words,
        /// <summary>
        /// The double.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("double")] Double,
        /// <summary>
        /// The thick.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("thick")] Thick,
        /// <summary>
        /// The dotted.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("dotted")] Dotted,
        /// <summary>
        /// The dottedHeavy.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("dottedHeavy")] Dotted_heavy,
        /// <summary>
        /// The dash.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("dash")] Dash,
        /// <summary>
        /// The dashedHeavy.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("dashedHeavy")] Dashed_heavy,
        /// <summary>
        /// The dashLong.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("dashLong")] Dash_long,
        /// <summary>
        /// The dashLongHeavy.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("dashLongHeavy")] Dash_long_heavy,
        /// <summary>
        /// The dotDash.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("dotDash")] Dot_dash,
        /// <summary>
        /// The dashDotHeavy.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("dashDotHeavy")] Dash_dot_heavy,
        /// <summary>
        /// The dotDotDash.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("dotDotDash")] Dot_dot_dash,
        /// <summary>
        /// The dashDotDotHeavy.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("dashDotDotHeavy")] Dash_dot_dot_heavy,
        /// <summary>
        /// The wave.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("wave")] Wave,
        /// <summary>
        /// The wavyHeavy.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("wavyHeavy")] Wavy_heavy,
        /// <summary>
        /// The wavyDouble.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("wavyDouble")] Wavy_double,
        /// <summary>
        /// The none.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("none")] None,
        /// <summary>
        /// The null.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("null value")] NullValue
    }

    /// <summary>
    /// The value of WunderlineValue.
    /// </summary>
    private WunderlineValues value;

    /// <summary>
    /// The underline color.
    /// </summary>
    private Color2 color;

    /// <summary>
    /// The constructor of UnderlineFormat from a token code.
    /// </summary>
    /// <param name="tok">The token code of the underline style.</param>
    internal UnderlineFormat(byte tok)
    {
        // Codes not listed here (5, 8, 12 and others) leave value at its default, the first enum
        // member Single, not None.
        switch (tok)
        {
            // Code order is not sorted; 39 and 55 sit before 25, so scan every case when adding
            // one to avoid a duplicate label.
            case 0:
                value = WunderlineValues.None;
                break;
            case 1:
                value = WunderlineValues.Single;
                break;
            case 2:
                value = WunderlineValues.Words;
                break;
            case 3:
                value = WunderlineValues.Double;
                break;
            case 4:
                value = WunderlineValues.Dotted;
                break;
            case 6:
                value = WunderlineValues.Thick;
                break;
            case 7:
                value = WunderlineValues.Dash;
                break;
            case 9:
                value = WunderlineValues.Dot_dash;
                break;
            case 10:
                value = WunderlineValues.Dot_dot_dash;
                break;
            case 11:
                value = WunderlineValues.Wave;
                break;
            case 20:
                value = WunderlineValues.Dotted_heavy;
                break;
            case 23:
                value = WunderlineValues.Dashed_heavy;
                break;
            case 39:
                value = WunderlineValues.Dash_long;
                break;
            case 55:
                value = WunderlineValues.Dash_long_heavy;
                break;
            case 25:
                value = WunderlineValues.Dash_dot_heavy;
                break;
            case 26:
                value = WunderlineValues.Dash_dot_dot_heavy;
                break;
            case 27:
                value = WunderlineValues.Wavy_heavy;
                break;
            case 43:
                value = WunderlineValues.Wavy_double;
                break;
        }
    }

    /// <summary>
    /// Get the value of WunderlineValues.
    /// </summary>
    /// <returns>The value of WunderlineValues.</returns>
    public WunderlineValues GetUnderlineStyle()
    {
        return value;
    }

    /// <summary>
    /// Set the value of WunderlineValues.
    /// </summary>
    /// <param name="value">The value of WunderlineValues.</param>
    public void SetUnderlineStyle(WunderlineValues value)
    {
        this.value = value;
    }

    /// <summary>
    /// Get the array of attribute entries.
    /// </summary>
    /// <returns>The array of attribute entries.</returns>
    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> attributeList = new List<ItemDescriptor2>();
        // The style is always written, even for None or NullValue; the description attribute text
        // is what gets emitted.
        attributeList.Add(ItemDescriptor2.CreateDescribed<WunderlineValues>(StringDecoder2.GetString(1580719538), value));
        // Color is never assigned in the shown code, so this entry appears only if it is set
        // elsewhere.
        if (this.color != null)
        {
            attributeList.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719329), color.ToString()));
        }

        return attributeList.ToArray();
    }

    /// <summary>
    /// Get the array of linked entries.
    /// </summary>
    /// <returns>An empty array.</returns>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        // Underline carries no linked resources, so this always returns a fresh empty array.
        return new ItemDescriptor4[0];
    }
}
