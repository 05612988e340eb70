/// <summary>
/// Takes x and y coordinates, an attribute array and a context, and returns an IByteCursor.
/// </summary>
internal delegate IByteCursor IndexedCallback(double x, double y, object[] attributes, object context);
