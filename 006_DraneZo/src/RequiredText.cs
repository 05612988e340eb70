using DraneZo.AI;

/// <summary>
/// Holds one string that may not be null, empty or whitespace. SetValue rejects such text, and
/// GetValue throws the same AIClientException until a valid value is set. Subclasses supply the
/// name.
/// </summary>
internal abstract class RequiredText
{
    private string value;

    virtual internal string GetValue()
    {
        if (string.IsNullOrWhiteSpace(this.value))
        {
            throw new AIClientException(TextFormatter5.GetEmptyText());
        }
        return this.value;
    }

    virtual internal void SetValue(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            throw new AIClientException(TextFormatter5.GetEmptyText());
        }
        this.value = text;
    }

    internal abstract string GetName();

    internal abstract void WriteName(string name);
}
