namespace DraneZo.Annotations;

/// <summary>
/// Every event property pairs its getter and setter with one string-table key, and no two
/// properties share a key. Writing one event therefore never changes another. ProcessWidgetActions
/// in AnnotationCollection reads all fourteen properties, so a new one needs a matching call there.
/// </summary>
public sealed class AnnotationActionCollection : BaseActionCollection
{
    /// <summary>
    /// Gets or sets the action to be performed when the mouse enters the annotation’s active area. 
    /// </summary>
    /// <exception cref="T:System.ArgumentException">
    /// Action is not an action of the appropriate type.
    /// </exception>
    public PdfAction OnEnter
    {
        get
        {
            // The getter and setter must pass the same key. If the two drifted apart, a value
            // written through the setter would not be the one the getter returns.
            return gwmm(StringTable.alfo(-1309742865));
        }

        set
        {
            // This class does no check on value. A null or a wrong-typed action reaches gwmn
            // unchanged.
            gwmn(StringTable.alfo(-1309742865), value);
        }
    }

    /// <summary>
    /// Gets or sets the action to be performed when the mouse exits the annotation’s active area. 
    /// </summary>
    /// <exception cref="T:System.ArgumentException">
    /// Action is not an action of the appropriate type.
    /// </exception>
    public PdfAction OnExit
    {
        get
        {
            return gwmm(StringTable.alfo(-1309741201));
        }

        set
        {
            gwmn(StringTable.alfo(-1309741201), value);
        }
    }

    /// <summary>
    /// Gets or sets the action to be performed when the mouse button is pressed inside the annotation’s active area.
    /// </summary>
    /// <exception cref="T:System.ArgumentException">
    /// Action is not an action of the appropriate type.
    /// </exception>
    public PdfAction OnPressMouseBtn
    {
        get
        {
            return gwmm(StringTable.alfo(-1309900156));
        }

        set
        {
            gwmn(StringTable.alfo(-1309900156), value);
        }
    }

    /// <summary>
    /// Gets or sets the action to be performed when the mouse button is released inside the annotation’s active area.
    /// </summary>
    /// <exception cref="T:System.ArgumentException">
    /// Action is not an action of the appropriate type.
    /// </exception>
    public PdfAction OnReleaseMouseBtn
    {
        get
        {
            return gwmm(StringTable.alfo(-1309741241));
        }

        set
        {
            gwmn(StringTable.alfo(-1309741241), value);
        }
    }

    /// <summary>
    /// Gets or sets the action to be performed when the annotation receives the input focus.
    /// </summary>
    /// <exception cref="T:System.ArgumentException">
    /// Action is not an action of the appropriate type.
    /// </exception>
    public PdfAction OnReceiveFocus
    {
        get
        {
            return gwmm(StringTable.alfo(-1310432219));
        }

        set
        {
            gwmn(StringTable.alfo(-1310432219), value);
        }
    }

    /// <summary>
    /// Gets or sets the action to be performed when the page containing the annotation is opened. 
    /// </summary>
    /// <exception cref="T:System.ArgumentException">
    /// Action is not an action of the appropriate type.
    /// </exception>
    public PdfAction OnOpenPage
    {
        get
        {
            return gwmm(StringTable.alfo(-1310432036));
        }

        set
        {
            gwmn(StringTable.alfo(-1310432036), value);
        }
    }

    /// <summary>
    /// Gets or sets the action to be performed when the page containing the annotation is closed. 
    /// </summary>
    /// <exception cref="T:System.ArgumentException">
    /// Action is not an action of the appropriate type.
    /// </exception>
    public PdfAction OnClosePage
    {
        get
        {
            return gwmm(StringTable.alfo(-1310078641));
        }

        set
        {
            gwmn(StringTable.alfo(-1310078641), value);
        }
    }

    /// <summary>
    /// Gets or sets the action to be performed when the page containing the annotation is made visible in the viewer application. 
    /// This entry does not apply to form field widget annotations. 
    /// </summary>
    /// <exception cref="T:System.ArgumentException">
    /// Action is not an action of the appropriate type.
    /// </exception>
    public PdfAction OnShowPage
    {
        get
        {
            return gwmm(StringTable.alfo(-1310432045));
        }

        set
        {
            gwmn(StringTable.alfo(-1310432045), value);
        }
    }

    /// <summary>
    /// Gets or sets the action to be performed when the page containing the annotation is no longer visible in the viewer application.
    /// This entry does not apply to form field widget annotations.
    /// </summary>
    /// <exception cref="T:System.ArgumentException">
    /// Action is not an action of the appropriate type.
    /// </exception>
    public PdfAction OnHidePage
    {
        get
        {
            return gwmm(StringTable.alfo(-1310432054));
        }

        set
        {
            gwmn(StringTable.alfo(-1310432054), value);
        }
    }

    /// <summary>
    /// Gets or sets the action to be performed when the annotation loses the input focus. 
    /// </summary>
    /// <exception cref="T:System.ArgumentException">
    /// Action is not an action of the appropriate type.
    /// </exception>
    public PdfAction OnLostFocus
    {
        get
        {
            return gwmm(StringTable.alfo(-1310432063));
        }

        set
        {
            gwmn(StringTable.alfo(-1310432063), value);
        }
    }

    /// <summary>
    /// Gets or sets the JavaScript 'keystroke' event that occurs on each keystroke inside a text field or combo box.
    /// This action applies only to widget annotations that represent text boxes or combo boxes, including those that are part of form fields. 
    /// </summary>
    /// <exception cref="T:System.ArgumentException">
    /// Action is not an action of the appropriate type.
    /// </exception>
    public PdfAction OnModifyCharacter
    {
        get
        {
            // The four JavaScript form events follow the same getter and setter pattern as the
            // mouse, focus and page events. Each one still has its own key.
            return gwmm(StringTable.alfo(-1309742969));
        }

        set
        {
            gwmn(StringTable.alfo(-1309742969), value);
        }
    }

    /// <summary>
    /// Gets or sets the JavaScript 'validate' event used to validate contents of a text field.
    /// This action applies only to widget annotations representing editable text fields, including those that are part of form fields.
    /// </summary>
    /// <exception cref="T:System.ArgumentException">
    /// Action is not an action of the appropriate type.
    /// </exception>
    public PdfAction OnValidate
    {
        get
        {
            return gwmm(StringTable.alfo(-1309741185));
        }

        set
        {
            gwmn(StringTable.alfo(-1309741185), value);
        }
    }

    /// <summary>
    /// Gets or sets the JavaScript 'format' event, which is used to format the contents of a text field for display.
    /// </summary>
    /// <exception cref="T:System.ArgumentException">
    /// Action is not an action of the appropriate type.
    /// </exception>
    public PdfAction OnFormat
    {
        get
        {
            return gwmm(StringTable.alfo(-1309742873));
        }

        set
        {
            gwmn(StringTable.alfo(-1309742873), value);
        }
    }

    /// <summary>
    /// Gets or sets the JavaScript 'calculate' event that occurs when another field's value is changed.
    /// </summary>
    /// <exception cref="T:System.ArgumentException">
    /// Action is not an action of the appropriate type.
    /// </exception>
    public PdfAction OnCalculate
    {
        get
        {
            return gwmm(StringTable.alfo(-1309742857));
        }

        set
        {
            gwmn(StringTable.alfo(-1309742857), value);
        }
    }
}
