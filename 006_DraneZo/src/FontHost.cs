/*
 * Holds a context handle and a render mode that starts as Default. Both can be replaced later
 * through public setters, and the class is marked visible to COM.
 */
using System.Runtime.InteropServices;


[ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal class FontHost : ActionResult
{
    private ContextHandle _context;
    private RenderMode2 _mode;

    public FontHost(ContextHandle context)
    {
        SetContext(context);
        SetMode(RenderMode2.Default);
    }

    public ContextHandle GetContext()
    {
        return _context;
    }

    public void SetContext(ContextHandle context)
    {
        _context = context;
    }

    public RenderMode2 GetMode()
    {
        return _mode;
    }

    public void SetMode(RenderMode2 mode)
    {
        _mode = mode;
    }
}
