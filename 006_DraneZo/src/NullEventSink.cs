/// <summary>
/// Implements every reporter callback with an empty body, so each progress, value and text
/// notification it receives is accepted and discarded without effect.
/// </summary>
internal sealed class NullEventSink : ResolutionReporter, Component2
{
    /// <summary>
    /// Step, total and level are ignored, so no range or ordering between them is checked here.
    /// </summary>
    public void OnStepBegin(object sender, int step, int total, int level, IViewportInfo viewport) { }

    public void OnStart(object sender, IViewportInfo viewport) { }

    public void OnNamedStep(object sender, string name, int step, int total, IViewportInfo viewport) { }

    public void __n015c8fc4cd3ac67f29dec0c4(object sender, string name, int value, IViewportInfo viewport) { }

    public void OnFlagged(object sender, string name, int value, bool first, bool second, IViewportInfo viewport) { }

    public void OnDetailed(object sender, string name, string text, int value, bool first, bool second, IViewportInfo viewport) { }

    public void __n99627b4dc4d280dcadc2aaf7(object sender, string name, string text, IViewportInfo viewport) { }

    public void OnBoolValue(object sender, string name, bool value, IViewportInfo viewport) { }

    public void OnText(object sender, string text, IViewportInfo viewport) { }

    public void OnTextPair(object sender, string name, string text, IViewportInfo viewport) { }

    /// <summary>
    /// Takes only the sender and, like the other members, does nothing and returns nothing.
    /// </summary>
    public void __n2fffba4d22f636007a352f06(object sender) { }
}
