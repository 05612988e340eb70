/// <summary>
/// Receives render notifications as a sender plus RenderEventArgs, event-handler style.
/// </summary>
internal interface IRenderCallback
{
    void OnRender(object sender, RenderEventArgs args);
}
