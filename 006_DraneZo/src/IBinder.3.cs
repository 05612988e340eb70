/// <summary>
/// Single-method contract that binds to any object passed in.
/// </summary>
internal interface IBinder
{
    void Bind(object p0);
}
