/// <summary>
/// Builds a name by joining eighteen decoded string pieces, decoding them again on every call with
/// nothing cached; the constructor only calls InitializeSelf, whose body is empty, so creating an
/// instance sets no state of its own.
/// </summary>
internal sealed class ComposedNameProvider : DynamicMemberBase
{
    public ComposedNameProvider()
    {
        InitializeSelf(this);
    }

    protected static void InitializeSelf(ComposedNameProvider provider)
    {
    }

    public static string GetComposedName()
    {
        return StringDecoder2.GetString(1580589271) + StringDecoder2.GetString(1579407064) + StringDecoder2.GetString(1579406992) + StringDecoder2.GetString(1579405633) + StringDecoder2.GetString(1579405607) + StringDecoder2.GetString(1579405774) + StringDecoder2.GetString(1579405797) + StringDecoder2.GetString(1579405607) + StringDecoder2.GetString(1579405403) + StringDecoder2.GetString(1579405323) + StringDecoder2.GetString(1579405607) + StringDecoder2.GetString(1579405774) + StringDecoder2.GetString(1579405544) + StringDecoder2.GetString(1579405607) + StringDecoder2.GetString(1579405774) + StringDecoder2.GetString(1579406169) + StringDecoder2.GetString(1579405607) + StringDecoder2.GetString(1579406141);
    }
}
