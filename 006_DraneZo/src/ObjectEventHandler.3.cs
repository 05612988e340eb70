/// <summary>
/// Event handler shape that takes a sender object and ObjectEventArgs and returns nothing.
/// </summary>
internal delegate void ObjectEventHandler(object sender, ObjectEventArgs args);
