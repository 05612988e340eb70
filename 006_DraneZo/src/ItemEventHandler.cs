/// <summary>
/// Event delegate that receives the sender object and tpq arguments.
/// </summary>
internal delegate void ItemEventHandler(object sender, tpq args);
