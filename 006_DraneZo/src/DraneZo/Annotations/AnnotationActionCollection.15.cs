namespace DraneZo.Annotations;


/// <summary>
/// Represents annotation action collection.
/// </summary>
public sealed class AnnotationActionCollection : BaseActionCollection
{
    /// <summary>
    /// Gets or sets when an annotation gets the mouse focus.
    /// </summary>
    public PdfAction OnEnter
    {
        // Getter and setter must pass the same table id, or a value set here would not be read
        // back. Every property below follows the same get/set pair pattern.
        get => GetAction(StringTable.GetString(1486923261));
        set => SetAction(StringTable.GetString(1486923261), value);
    }

    /// <summary>
    /// Gets or sets when an annotation loses the mouse focus.
    /// </summary>
    public PdfAction OnExit
    {
        get => GetAction(StringTable.GetString(1486923133));
        set => SetAction(StringTable.GetString(1486923133), value);
    }

    /// <summary>
    /// Gets or sets when annotation is pressed.
    /// </summary>
    public PdfAction OnPressMouseBtn
    {
        get => GetAction(StringTable.GetString(1487074396));
        set => SetAction(StringTable.GetString(1487074396), value);
    }

    /// <summary>
    /// Gets or sets when annotation is released.
    /// </summary>
    public PdfAction OnReleaseMouseBtn
    {
        get => GetAction(StringTable.GetString(1486923029));
        set => SetAction(StringTable.GetString(1486923029), value);
    }

    /// <summary>
    /// Gets or sets when annotation get focus.
    /// </summary>
    public PdfAction OnReceiveFocus
    {
        get => GetAction(StringTable.GetString(1487551702));
        set => SetAction(StringTable.GetString(1487551702), value);
    }

    /// <summary>
    /// Gets or sets when page opened.
    /// </summary>
    public PdfAction OnOpenPage
    {
        get => GetAction(StringTable.GetString(1487551535));
        set => SetAction(StringTable.GetString(1487551535), value);
    }

    /// <summary>
    /// Gets or sets when page closed.
    /// </summary>
    public PdfAction OnClosePage
    {
        get => GetAction(StringTable.GetString(1487387386));
        set => SetAction(StringTable.GetString(1487387386), value);
    }

    /// <summary>
    /// Gets or sets when page become visible.
    /// </summary>
    public PdfAction OnShowPage
    {
        get => GetAction(StringTable.GetString(1487551544));
        set => SetAction(StringTable.GetString(1487551544), value);
    }

    /// <summary>
    /// Gets or sets when page become invisiable.
    /// </summary>
    public PdfAction OnHidePage
    {
        get => GetAction(StringTable.GetString(1487551537));
        set => SetAction(StringTable.GetString(1487551537), value);
    }

    /// <summary>
    /// Gets or sets when loses the focus.
    /// </summary>
    public PdfAction OnLostFocus
    {
        get => GetAction(StringTable.GetString(1487551498));
        set => SetAction(StringTable.GetString(1487551498), value);
    }

    /// <summary>
    /// Gets or sets when the field is being modified.
    /// </summary>
    public PdfAction OnModifyCharacter
    {
        // This and the next three properties are form field events. They share the collection with
        // the mouse, focus and page events, so each needs its own id.
        get => GetAction(StringTable.GetString(1486923221));
        set => SetAction(StringTable.GetString(1486923221), value);
    }

    /// <summary>
    /// Gets or sets when the field text is changed.
    /// </summary>
    public PdfAction OnValidate
    {
        // The id differs from OnModifyCharacter's. Swapping the two would run keystroke handling
        // on validation and the reverse.
        get => GetAction(StringTable.GetString(1486923117));
        set => SetAction(StringTable.GetString(1486923117), value);
    }

    /// <summary>
    /// Gets or sets when the field is formatted to display the current value.
    /// </summary>
    public PdfAction OnFormat
    {
        get => GetAction(StringTable.GetString(1486923253));
        set => SetAction(StringTable.GetString(1486923253), value);
    }

    /// <summary>
    /// Gets or sets when the field value is recalculated.
    /// </summary>
    public PdfAction OnCalculate
    {
        // Setting any property stores the action under its key. Getting returns whatever GetAction
        // finds for that key.
        get => GetAction(StringTable.GetString(1486923237));
        set => SetAction(StringTable.GetString(1486923237), value);
    }
}
