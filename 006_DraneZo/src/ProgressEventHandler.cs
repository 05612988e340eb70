/// <summary>
/// Event handler delegate that takes a sender object and an agn argument.
/// </summary>
internal delegate void ProgressEventHandler(object sender, agn e);
