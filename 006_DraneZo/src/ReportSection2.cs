/// <summary>
/// Mutable holder for seven values of a report section: a document, an enabled flag, a title, a
/// style, a layout, a locked flag and settings, each with a plain getter and setter. No setter
/// validates its value or checks the locked flag.
/// </summary>
internal sealed class ReportSection2
{
    private ITimedValue document;

    private bool enabled;

    private string title;

    private IExporter style;

    private ISerializer2 layout;

    /// <summary>
    /// Only stored here; nothing in this type reads it except IsLocked.
    /// </summary>
    private bool locked;

    private ResourceResolver3 settings;

    internal ITimedValue Document()
    {
        return document;
    }

    internal void SetDocument(ITimedValue value)
    {
        document = value;
    }

    internal bool IsEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal string Title()
    {
        return title;
    }

    internal void SetTitle(string value)
    {
        title = value;
    }

    internal IExporter Style()
    {
        return style;
    }

    internal void SetStyle(IExporter value)
    {
        style = value;
    }

    internal ISerializer2 Layout()
    {
        return layout;
    }

    internal void SetLayout(ISerializer2 value)
    {
        layout = value;
    }

    internal bool IsLocked()
    {
        return locked;
    }

    internal void SetLocked(bool value)
    {
        locked = value;
    }

    internal ResourceResolver3 Settings()
    {
        return settings;
    }

    internal void SetSettings(ResourceResolver3 value)
    {
        settings = value;
    }
}
