/// <summary>
/// Declares the color, active flag, label, layout and text parts of a format.
/// </summary>
internal interface IFormatInfo {
    ColorSpec GetColor();

    bool IsActive();

    string GetLabel();

    LabelSpec GetLayout();

    string GetPrefix();

    string GetCaption();

    string GetSuffix();
}
