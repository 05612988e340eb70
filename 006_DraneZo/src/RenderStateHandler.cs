/// <summary>
/// Event handler signature that takes a sender and RenderStateEventArgs.
/// </summary>
internal delegate void RenderStateHandler(object sender, RenderStateEventArgs e);
