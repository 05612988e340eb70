/// <summary>
/// Stores the text after the first '=' of a parsed line and substitutes it into a template string
/// in ToString.
/// </summary>
internal sealed class TextSetting : ValueBase3 {
    private string text;

    public override int ParseValue(string line) {
        // "name = value " gives "value". Without '=', IndexOf returns -1, so the whole line is
        // kept, trimmed.
        this.text = line.Substring(line.IndexOf('=') + 1).Trim();
        return 0;
    }

    public override void ApplyContext(RenderContext2 context) {
    }

    public override string ToString() {
        string template = StringTable5.Lookup(-844200202);
        string placeholder = StringTable5.Lookup(-844751025);
        return template.Replace(placeholder, this.text);
    }

    public override string GetTokenName() {
        return StringTable5.Lookup(-844200310);
    }

    public string GetText() {
        return this.text;
    }

    public void SetText(string value) {
        this.text = value;
    }

    public void AssignText(string value) {
        this.text = value;
    }
}
