using DraneZo.Forms;

internal sealed class FormFieldCollection : FormFieldCollectionBase
{
    /// <summary>
    /// Initializes a new instance of the FormFieldCollection class, allowing to work with indexers by name.
    /// </summary>
    /// <param name="pdfDocumentRhs">The document that holds the field.</param>
    /// <param name="decorated">The field whose options are exposed.</param>
    internal FormFieldCollection(FormDocument pdfDocumentRhs, Field decorated) : base(pdfDocumentRhs, decorated)
    {
    }

    /// <summary>
    /// Returns amount of options
    /// </summary>
    public override int Count
    {
        get
        {
            // When bvwt has no entry under this key, the count is 0 and that entry is never read.
            if (bvwt.ybq(ResourceStrings.bzhb(-1523031136)))
            {
                return bvwt[ResourceStrings.bzhb(-1523031136)].ybn().zfz();
            }
            return 0;
        }
    }

    /// <summary>
    /// Retrieves the item at position index.
    /// </summary>
    /// <param name="index">Position of the option.</param>
    /// <returns>The option at the given position.</returns>
    public override FormField this[int index] => new FormFieldItem(bvwt, index, bvwu);

    /// <summary>
    /// Finds option by unique field name (if it is possible).
    /// </summary>
    /// <param name="optionName">Name of the option.</param>
    /// <returns>The option found, or null.</returns>
    public override FormField this[string optionName] => FindByName(optionName);

    private FormField FindByName(string optionName)
    {
        FormField retVal = null;
        if (!bvwt.ybq(ResourceStrings.bzhb(-1523031136)))
        {
            return retVal;
        }
        var kids = bvwt[ResourceStrings.bzhb(-1523031136)].ybn();
        // Positions run from 1 to zfz() inclusive. With duplicate names, the lowest matching
        // position wins.
        for (var i = 1; i <= kids.zfz(); ++i)
        {
            if (FormFieldItem.aygx(bvwt, i) != optionName)
            {
                continue;
            }

            retVal = new FormFieldItem(bvwt, i, bvwu);
            return retVal;
        }
        // This pass runs only when no aygx name matched, so a match there takes precedence over an
        // aygw match.
        for (var i = 1; i <= kids.zfz(); ++i)
        {
            if (FormFieldItem.aygw(bvwt, i) != optionName)
            {
                continue;
            }

            retVal = new FormFieldItem(bvwt, i, bvwu);
            return retVal;
        }
        // Null when neither pass finds optionName.
        return retVal;
    }
}
