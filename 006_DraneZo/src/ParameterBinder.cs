/// <summary>
/// Expands a space-separated list of one to four values into four side entries, Top, Bottom, Left
/// and Right. These are added to the gpog collection of the context given to the constructor, which
/// also keeps the raw text and sets bbsc. BindContext ignores its argument.
/// __n2b955c3167e993ffaff8f68c splits the text on spaces with BinaryHelpers.cfjp and picks parts by
/// count. One value fills every side. Two give Top and Bottom the first and Left and Right the
/// second. Three give Top the first, Left and Right the second, and Bottom the third. Four go Top,
/// Right, Bottom, Left. For example, "1 2 3" yields Top 1, Right 2, Bottom 3, Left 2, and any other
/// count adds nothing. Each side gets its own binding type and a bbry string from NameLookup.bwet,
/// called with the side name and that side's value.
/// </summary>
internal sealed class ParameterBinder : BinderBase
{
    public ParameterBinder(string chars, BindingContext options)
    {
        bbrx = chars;
        bbrv = options;
        bbsc = true;
    }

    public override void BindContext(BindingContext value)
    {
    }

    public override void __n2b955c3167e993ffaff8f68c()
    {
        string[] choppedDimensions = BinaryHelpers.cfjp(bbrx, new char[] { ' ' });

        if (choppedDimensions.Length == 1)
        {
            bbrv.gpog.Add("Top", new TagBinding(choppedDimensions[0], bbrv) { bbry = NameLookup.bwet("Top", choppedDimensions[0]).ToString() });
            bbrv.gpog.Add("Bottom", new ItemBinding(choppedDimensions[0], bbrv) { bbry = NameLookup.bwet("Bottom", choppedDimensions[0]).ToString() });
            bbrv.gpog.Add("Left", new AttributeBinding(choppedDimensions[0], bbrv) { bbry = NameLookup.bwet("Left", choppedDimensions[0]).ToString() });
            bbrv.gpog.Add("Right", new ElementBinding(choppedDimensions[0], bbrv) { bbry = NameLookup.bwet("Right", choppedDimensions[0]).ToString() });
        }

        if (choppedDimensions.Length == 2)
        {
            bbrv.gpog.Add("Top", new TagBinding(choppedDimensions[0], bbrv) { bbry = NameLookup.bwet("Top", choppedDimensions[0]).ToString() });
            bbrv.gpog.Add("Bottom", new ItemBinding(choppedDimensions[0], bbrv) { bbry = NameLookup.bwet("Bottom", choppedDimensions[0]).ToString() });
            bbrv.gpog.Add("Left", new AttributeBinding(choppedDimensions[1], bbrv) { bbry = NameLookup.bwet("Left", choppedDimensions[1]).ToString() });
            bbrv.gpog.Add("Right", new ElementBinding(choppedDimensions[1], bbrv) { bbry = NameLookup.bwet("Right", choppedDimensions[1]).ToString() });
        }

        if (choppedDimensions.Length == 3)
        {
            bbrv.gpog.Add("Top", new TagBinding(choppedDimensions[0], bbrv) { bbry = NameLookup.bwet("Top", choppedDimensions[0]).ToString() });
            bbrv.gpog.Add("Bottom", new ItemBinding(choppedDimensions[2], bbrv) { bbry = NameLookup.bwet("Bottom", choppedDimensions[2]).ToString() });
            bbrv.gpog.Add("Left", new AttributeBinding(choppedDimensions[1], bbrv) { bbry = NameLookup.bwet("Left", choppedDimensions[1]).ToString() });
            bbrv.gpog.Add("Right", new ElementBinding(choppedDimensions[1], bbrv) { bbry = NameLookup.bwet("Right", choppedDimensions[1]).ToString() });
        }

        if (choppedDimensions.Length == 4)
        {
            bbrv.gpog.Add("Top", new TagBinding(choppedDimensions[0], bbrv) { bbry = NameLookup.bwet("Top", choppedDimensions[0]).ToString() });
            bbrv.gpog.Add("Bottom", new ItemBinding(choppedDimensions[2], bbrv) { bbry = NameLookup.bwet("Bottom", choppedDimensions[2]).ToString() });
            bbrv.gpog.Add("Left", new AttributeBinding(choppedDimensions[3], bbrv) { bbry = NameLookup.bwet("Left", choppedDimensions[3]).ToString() });
            bbrv.gpog.Add("Right", new ElementBinding(choppedDimensions[1], bbrv) { bbry = NameLookup.bwet("Right", choppedDimensions[1]).ToString() });
        }
    }
}
