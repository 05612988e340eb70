/// <summary>
/// Event handler signature that takes a sender and PageChangedEventArgs.
/// </summary>
internal delegate void PageChangedHandler(object sender, PageChangedEventArgs e);
