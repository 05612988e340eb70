/// <summary>
/// Callback that carries a sender and a System.Type.
/// </summary>
internal delegate void TypeHandler(object sender, System.Type type);
