/*
 * Builds field-code pieces and fills in a missing layout. FromFieldBegin creates a NamedTarget
 * reference only when a map holds one specific key and value. FieldCodeInfo stores a character
 * type and a format flag and exposes them as descriptor entries. FieldResultUpdater runs only when
 * the context has no layout yet. It takes a picture from the stream if one is found, otherwise it
 * fetches media through the scope's resolver, then dispatches the context.
 */
using System.Collections.Generic;
using System.ComponentModel;



internal abstract class FieldReference2
{
    public abstract FieldReference2 Inner();

    /// <summary>
    /// Returns null unless the map is non-null, has the key, and that child's GetYuv result is an
    /// INamedValue equal to the expected string. The &amp;&amp; checks run in order, so a null map
    /// never reaches ContainsKey.
    /// </summary>
    public static FieldReference2 FromFieldBegin(INamedValueMap map)
    {
        FieldReference2 result = null;
        if (map != null &&
            map.ContainsKey(StringDecoder2.GetString(1580725613)) &&
            map.GetChild(StringDecoder2.GetString(1580725613)).GetYuv() is INamedValue value &&
            value.GetValue() == StringDecoder2.GetString(1581156683))
        {
            result = NamedTarget.Parse(map);
        }
        return result;
    }
}

internal sealed class NodeList : List<TextMeasurer6>
{
    public TextMeasurer6 LastItem()
    {
        // An empty list returns null rather than reading index -1.
        if (Count > 0)
        {
            return base[Count - 1];
        }
        return null;
    }
}

internal sealed class FieldCodeInfo : IResources
{
    /// <summary>
    /// Stays NullValue until SetCharType is called.
    /// </summary>
    private WfldCharTypeProperty charType = WfldCharTypeProperty.NullValue;

    private BoolFlagValue format;

    public WfldCharTypeProperty GetCharType()
    {
        return charType;
    }

    public void SetCharType(WfldCharTypeProperty value)
    {
        charType = value;
    }

    public BoolFlagValue GetFormat()
    {
        return format;
    }

    public void SetFormat(BoolFlagValue value)
    {
        format = value;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> list = new List<ItemDescriptor2>();
        // The character type is written as its Description text, so Begin becomes "begin".
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580720012), ItemDescriptor2.GetDescriptionText<WfldCharTypeProperty>(charType)));
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580720030), (IIdentified2)format));
        return list.ToArray();
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }

    internal enum WfldCharTypeProperty
    {
        [Description("begin")]
        Begin,
        [Description("separate")]
        Separate,
        [Description("end")]
        End,
        [Description("null value")]
        NullValue
    }
}

internal sealed class FieldResultUpdater : NotifierBase
{
    public override bool Accept(StreamContext context)
    {
        // Skips any context that already has a layout, so an existing layout is never overwritten.
        return context.GetContext().GetLayout() == null;
    }

    public override void Process(StreamContext context)
    {
        MediaType picture;
        byte[] data;
        // Both branches can yield null, so the layout may stay empty before Dispatch runs.
        context.GetContext().SetLayout(PictureHelper.TryGetPicture(context, out picture, out data) ? picture : FetchMedia(context.GetScope(), context.GetContext()));
        Dispatch(context);
    }

    private MediaType FetchMedia(ResourceResolver3 resolver, TaggedElementBase element)
    {
        using (new DisposableScope(resolver.GetContext()))
        using (HttpRequestOptions request = new HttpRequestOptions(element.GetTag()))
        {
            request.SetHandler(new HttpMethod(StringDecoder2.GetString(1580393558)));
            using (ResponseWrapper response = resolver.Resolve(request, !(element is ArrayNode2)))
            {
                // A response without a success status yields null instead of throwing.
                return response.IsSuccessStatusCode() ? response.GetData().dhng().chdt() : null;
            }
        }
    }
}
