/// <summary>
/// Invokes named members by a string and an int. Overloads differ only in trailing argument shapes
/// (flags, object, double, object array). InvokeObject returns object, InvokeDouble returns double,
/// and Invoke takes three flags. Bind receives a NamedSet of strings.
/// </summary>
internal interface IDynamicInvoker
{
    object InvokeObject(string p0, int p1, bool p2, bool p3);

    double InvokeDouble(string p0, int p1, bool p2);

    object InvokeObject(string p0, int p1, object p2);

    double InvokeDouble(string p0, int p1, double p2);

    double InvokeDouble(string p0, int p1, double p2, bool p3);

    object InvokeObject(string p0, int p1, object? p2, bool p3);

    object Invoke(string p0, int p1, bool p2, bool p3, bool p4);

    double InvokeDouble(string p0, int p1, bool p2, bool p3);

    object InvokeObject(string p0, int p1, object?[]? p2);
    void Bind(NamedSet<string> target);
}
