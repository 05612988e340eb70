internal sealed class ClientOptionsBuilder : RequiredText
{

    private string title;

    private string name;

    private string author;

    private string url;

    private string source;

    internal string GetUrl() => this.url;

    internal void SetUrl(string value) => this.url = value;

    internal string GetSource() => this.source;

    internal void SetSource(string value) => this.source = value;

    /// <summary>
    /// Returns a fixed instruction text when no title has been set, so callers never get null or
    /// empty back.
    /// </summary>
    internal string GetTitle()
    {
        if (string.IsNullOrEmpty(this.title))
        {
            return "Follow the question by typing in r followed by the URL you wish to fetch.";
        }
        return this.title;
    }

    internal void SetTitle(string value) => this.title = value;

    /// <summary>
    /// Falls back to a fixed instruction text when the name is null or empty.
    /// </summary>
    internal override string __n55e29b033c97cfbecee89764()
    {
        if (string.IsNullOrEmpty(this.name))
        {
            return "The keyword that is sent to the action is the URL preceded by r.";
        }
        return this.name;
    }

    internal override void WriteName(string value) => this.name = value;

    /// <summary>
    /// Same fallback rule as the title: an unset or empty author yields the fixed instruction text.
    /// </summary>
    internal string GetAuthor()
    {
        if (string.IsNullOrEmpty(this.author))
        {
            return "You must send the URL after typing r. Dont send anything else after the URL, you should only type the URL.";
        }
        return this.author;
    }

    internal void SetAuthor(string value) => this.author = value;
}
