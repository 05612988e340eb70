/*
 * Mutable holder of workspace settings, exposed as get/set pairs with no validation. The
 * constructor sets the title to the current directory, installs a new SourceEmitter as the brush
 * and sets enabled to false. Theme, session and font start null, and visible starts false.
 */
using System.IO;

internal sealed class WorkspaceContext : IConfigurationHolder
{
    private Hyperlink2 theme;
    private Context2 session;
    private bool visible;
    private ISourceEmitter brush;
    private bool enabled;
    private CreationContext font;
    private string title;

    public WorkspaceContext()
    {
        // The directory is read once at construction, so later changes to the working directory do
        // not update the title.
        SetTitle(Directory.GetCurrentDirectory());
        SetBrush(new SourceEmitter());
        SetEnabled(false);
    }

    public Hyperlink2 GetTheme()
    {
        return theme;
    }

    public void SetTheme(Hyperlink2 value)
    {
        theme = value;
    }

    public Context2 GetSession()
    {
        return session;
    }

    public void SetSession(Context2 value)
    {
        session = value;
    }

    public bool IsVisible()
    {
        return visible;
    }

    public void SetVisible(bool value)
    {
        visible = value;
    }

    public ISourceEmitter GetBrush()
    {
        return brush;
    }

    public void SetBrush(ISourceEmitter value)
    {
        brush = value;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public CreationContext GetFont()
    {
        return font;
    }

    public void SetFont(CreationContext value)
    {
        font = value;
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }
}
