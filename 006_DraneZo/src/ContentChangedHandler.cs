/// <summary>
/// Callback that receives a sender and an rbk argument when content changes.
/// </summary>
internal delegate void ContentChangedHandler(object sender, rbk args);
