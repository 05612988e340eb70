using System;

/// <summary>
/// Resolves a page count label value.
/// </summary>
internal sealed class FactoryProduct226 : ResourceBase
{
    #region Fields

    private readonly string pagesKey = StringTable5.Lookup(-844659773);

    #endregion

    /// <summary>
    /// Constructor of class with passed label and owner as parameters
    /// </summary>
    public FactoryProduct226(string label, ActionBase3 owner)
    {
        Label = label;
        Owner = owner;
        DefaultText = StringTable5.Lookup(-844677733);
    }

    #region Other Members

    /// <summary>
    /// Calculate label value
    /// </summary>
    public override void Execute()
    {
        Text = DefaultText;
        if (Label.Equals(StringTable5.Lookup(-844740205)))
        {
            Label = DocumentLoader2.GetStyleValue(Owner.Parent, StringTable5.Lookup(-844677751));
        }

        if (StreamCopier.ContainsText(this.pagesKey, StringTable5.Lookup(-844753871) + Label + StringTable5.Lookup(-844753871), true))
        {
            Text = Label;
        }
    }

    public override void Accept(ActionBase3 owner)
    {
    }

    #endregion
}
