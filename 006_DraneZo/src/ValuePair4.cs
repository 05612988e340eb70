/// <summary>
/// Holds two stream objects set once in the constructor; a default instance has both null.
/// </summary>
internal struct ValuePair4
{
private IStreamObject first;
private IStreamObject second;
public ValuePair4(IStreamObject up, IStreamObject down)
{
first = up;
second = down;
}
public IStreamObject First()
{
return first;
}
public IStreamObject Second()
{
return second;
}
}
