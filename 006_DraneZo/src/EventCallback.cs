/// <summary>
/// Handler signature taking a sender object and DataEventArgs and returning nothing.
/// </summary>
internal delegate void EventCallback(object sender, DataEventArgs e);
