/// <summary>
/// Content node that is also an XML node adapter and reports through IsEditable whether it can be
/// edited.
/// </summary>
internal interface IEditableContent : lep, IXmlNodeAdapter
{
    bool IsEditable();
}
