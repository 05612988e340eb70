/// <summary>
/// Delegate taking an object and a System.Type and returning nothing.
/// </summary>
internal delegate void TypeHandler(object p0, System.Type p1);
