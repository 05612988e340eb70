/// <summary>
/// Formats an Angle by filling a decoded template with a comma, its PathSegTypeAsLetter, and its X
/// and Y, each serialized through SerializerRegistry.
/// </summary>
internal sealed class PathSegFormatter : TypedHandler<Angle>
{
    public override string Format(Angle v, TextState2 p)
    {
        string template = StringDecoder2.GetString(1580335713);
        object[] temp = new object[4];
        temp[0] = ',';                                                // 0
        temp[1] = v.PathSegTypeAsLetter;                              // 1
        temp[2] = SerializerRegistry.Serialize<float>(v.X);           // 2
        temp[3] = SerializerRegistry.Serialize<float>(v.Y);           // 3
        return string.Format(template, temp);
    }
}
