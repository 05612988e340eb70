/// <summary>
/// Indirect object which gives access to the resource entries of its dictionary
/// </summary>
internal sealed class FormFieldModel : ModelBase
{
    private PdfDictionary dictionary;

    /// <summary>
    /// Constructor accepts a reference
    /// </summary>
    /// <param name="reference"></param>
    public FormFieldModel(Host reference)
        : base((FormContext)reference, reference.ObjectNumber(), reference.Generation(), null)
    {
        // The dictionary is resolved once here; later changes to the object's value are not seen
        // by this instance.
        dictionary = ResolveObject().GetDictionary();
    }

    /// <summary>
    /// Returns null when the entry is missing instead of failing.
    /// </summary>
    public IPageRef GetResourceStream()
    {
        if (dictionary.ContainsKey(StringTable.Get(-320268160)))
        {
            return dictionary[StringTable.Get(-320268160)].GetFont();
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Wraps the entry's dictionary as a resource and returns null when the entry is missing.
    /// </summary>
    public DefaultResource GetResourceArray()
    {
        if (dictionary.ContainsKey(StringTable.Get(-320268142)))
        {
            return new DefaultResource(dictionary[StringTable.Get(-320268142)].GetDictionary());
        }
        else
        {
            return null;
        }
    }
}
