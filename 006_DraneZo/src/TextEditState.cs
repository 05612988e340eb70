using DraneZo.Text;

/// <summary>
/// Keeps the variants of edited text for different languages
/// </summary>
internal sealed class TextEditState
{
    /// <summary>
    /// Primary text
    /// </summary>
    private string primaryText;
    /// <summary>
    /// Original text
    /// </summary>
    private string originalText;
    /// <summary>
    /// Transformed text
    /// </summary>
    private string transformedText;
    /// <summary>
    /// Current text
    /// </summary>
    private string currentText;

    private bool allowTransform = true;

    private bool isMirrored;
    /// <summary>
    /// Returns the value of <see cref="originalText"/>
    /// </summary>
    public string GetOriginalText() => originalText;
    /// <summary>
    /// Returns the value of <see cref="primaryText"/>
    /// </summary>
    public string GetPrimaryText() => primaryText;

    /// <summary>
    /// Returns the value of <see cref="currentText"/>
    /// </summary>
    internal string GetCurrentText() => currentText;

    /// <summary>
    /// Returns the value of <see cref="isMirrored"/>
    /// </summary>
    internal bool GetIsMirrored() => isMirrored;
    private void SetIsMirrored(bool value) => isMirrored = value;

    /// <summary>
    /// Returns the value of <see cref="transformedText"/>
    /// </summary>
    public string GetTransformedText() => transformedText;
    /// <summary>
    /// Saves the string as the original text
    /// </summary>
    public void SetText(string text) => SetText(text, DraneZo.Text.TextEditOptions.LanguageTransformation.Default);
    /// <summary>
    /// Appends the suffix to the current text
    /// </summary>
    internal void AppendSuffix() => currentText = currentText + StringDecoder2.GetString(1580694430);
    /// <summary>
    /// Saves the string as the original text
    /// </summary>
    public void SetText(string text, TextEditOptions.LanguageTransformation transformation)
    {
        // The original text is stored untransformed. The primary form is the text without language
        // transformation, and the transformed form applies it only while allowTransform holds. The
        // current text starts as the primary form.
        originalText = text;

        var transformer = TextTransformer.Create(text);
        DetectMirroring(transformer);
        if (transformer != null)
        {
            primaryText = transformer.__nabce061c864cc142180ba4b9(text, false, transformation);
            transformedText = transformer.__nabce061c864cc142180ba4b9(text, allowTransform, transformation);
        }
        else
        {
            primaryText = text;
            transformedText = text;
        }
        currentText = primaryText;
    }
    /// <summary>
    /// Saves the string as the primary text
    /// </summary>
    public void SetPrimaryText(string text) => SetPrimaryText(text, DraneZo.Text.TextEditOptions.LanguageTransformation.Default);
    /// <summary>
    /// Saves the string as the primary text
    /// </summary>
    public void SetPrimaryText(string text, TextEditOptions.LanguageTransformation transformation)
    {
        // This works in the reverse direction of SetText: the original form is derived from the
        // given text, and the current text keeps the given text unchanged.
        primaryText = text;

        var transformer = TextTransformer.Create(text);
        DetectMirroring(transformer);

        if (transformer != null)
        {
            originalText = transformer.__nabce061c864cc142180ba4b9(text, false, transformation);
            transformedText = transformer.__nabce061c864cc142180ba4b9(originalText, allowTransform, transformation);
        }
        else
        {
            originalText = text;
            transformedText = originalText;
        }
        currentText = text;
    }
    /// <summary>
    /// Disables the transformation when the node and the text match.
    /// </summary>
    internal void UpdateLanguageTransform(IDocumentNode3 node, string text)
    {
        // Once allowTransform is cleared here, nothing in this class sets it back, so every later
        // SetText or SetPrimaryText call skips transformation.
        if (node != null && node.Subject() == StringDecoder2.GetString(1581148692) && ArabicShaper3.fygx(text))
            allowTransform = false;
    }
    /// <summary>
    /// Only sets the mirrored flag, never clears it, so the flag stays true after any right-to-left
    /// text has been set.
    /// </summary>
    private void DetectMirroring(TextTransformer transformer)
    {
        if (transformer is TextDirectionConverter)
            SetIsMirrored(true);
    }
}
