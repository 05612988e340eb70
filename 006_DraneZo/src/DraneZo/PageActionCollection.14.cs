namespace DraneZo;


/// <summary>
/// Class that manages actions related to a page
/// </summary>
public class PageActionCollection : BaseActionCollection
{
    #region Properties0

    /// <summary>
    /// Handler for  events that are triggered when document page is opened
    /// </summary>
    public DraneZo.Annotations.PdfAction OnOpen
    {
        get
        {
            // Getter and setter must pass the same key, or an action stored here would not be read
            // back.
            return GetAction(ResourceStrings.GetText(-924710763));
        }
        set { SetAction(ResourceStrings.GetText(-924710763), value); }
    }

    /// <summary>
    /// Handler for  events that are triggered when document page is closed
    /// </summary>
    public DraneZo.Annotations.PdfAction OnClose
    {
        get
        {
            // This key differs from OnOpen's, so open and close actions are stored separately.
            return GetAction(ResourceStrings.GetText(-924710843));
        }
        set { SetAction(ResourceStrings.GetText(-924710843), value); }
    }

    #endregion
}
