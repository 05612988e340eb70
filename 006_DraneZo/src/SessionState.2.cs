/*
 * Mutable holder of per-session settings: a graphics factory, converter options and context, a
 * title, a label, a description, a timestamp and a ready flag, plus a public Output stream. The
 * constructor takes the graphics factory from ShapeFactory4 and marks the session ready. Every
 * other value keeps its default until it is set.
 */
using System;
using System.IO;

internal sealed class SessionState
{
    private IGraphicsFactory graphicsFactory;
    private IConverterFactory options;
    private IValueConverter3 context;
    private string title;
    private string label;
    private string description;
    /// <summary>
    /// Equal to default(DateTime); GetTimestamp returns it until SetTimestamp is called.
    /// </summary>
    private DateTime timestamp = DateTime.MinValue;

    /// <summary>
    /// A plain field with no accessor; it is null until a caller assigns it.
    /// </summary>
    internal Stream Output;
    
    private bool ready;

    /// <summary>
    /// Creates class instance.
    /// </summary>
    public SessionState()
    {
        // Uses the shared instance from ShapeFactory4.GetInstance; SetGraphicsFactory can replace
        // it later.
        graphicsFactory = ShapeFactory4.GetInstance();
        SetReady(true);
    }

    public string GetLabel() => label;

    public void SetLabel(string value)
    {
        label = value;
    }

    internal IGraphicsFactory GetGraphicsFactory() => graphicsFactory;

    internal void SetGraphicsFactory(IGraphicsFactory value) => graphicsFactory = value;

    public string GetTitle() => title;

    public void SetTitle(string value)
    {
        title = value;
    }

    public IConverterFactory GetOptions() => options;

    public void SetOptions(IConverterFactory value)
    {
        options = value;
    }

    public IValueConverter3 GetContext() => context;

    public void SetContext(IValueConverter3 value)
    {
        context = value;
    }

    public string GetDescription() => description;

    public void SetDescription(string value)
    {
        description = value;
    }

    public bool IsReady() => ready;

    public void SetReady(bool value)
    {
        ready = value;
    }

    public DateTime GetTimestamp() => timestamp;

    public void SetTimestamp(DateTime value)
    {
        timestamp = value;
    }
}
