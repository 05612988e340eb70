/*
 * Parses and resolves two CSS property values, and also provides listeners for CSS errors. The
 * overflow parser and the azimuth parser each keep a static Registry2 that maps keyword strings to
 * ValueCatalog.Palette values and is filled once by the static constructor. ComputeValue builds a
 * CssValueList by following the IMeasurement chain through Floor. ResolveValue then post-processes
 * that list: the overflow parser duplicates a lone value, and the azimuth parser turns direction
 * keywords into angles. ContentEventListener provides a shared do-nothing instance and a
 * forwarding one that logs each CssException to a LogSinkBase. IdentifierValueParserBase turns a
 * single measurement into a raw value or a keyword from the subclass's map.
 */
using System;

internal sealed class CssListValueParser : NamedValueParser
{
    /// <summary>
    /// Shared by all instances and filled once by the static constructor before first use.
    /// </summary>
    private static Registry2<CssValue3> values;
    static CssListValueParser()
    {
        values = new Registry2<CssValue3>();
        // Four keywords map to the four overflow palette values.
        values.Add(StringDecoder2.GetString(1580457533), ValueCatalog.Palette.OverflowVisible);
        values.Add(StringDecoder2.GetString(1580681131), ValueCatalog.Palette.OverflowHidden);
        values.Add(StringDecoder2.GetString(1580454572), ValueCatalog.Palette.OverflowScroll);
        values.Add(StringDecoder2.GetString(1580719199), ValueCatalog.Palette.OverflowAuto);
    }

    public override string GetKeyName()
    { return StringDecoder2.GetString(1580376502); }

    /**
    Gets the kind of supported properties.
    **/
    public override ValueKind2 GetValueType()
    { return ValueKind2.Overflow; }

    public override bool IsSupported()
    { return true; }

    /**
    Returns the initial value of the property.
    @return The initial value.
    **/
    public override CssValue3 GetInitialValue()
    {
        // A new one-element list holding OverflowVisible is built on every call.
        return new CssValueList(new CssValue3[] { ValueCatalog.Palette.OverflowVisible });
    }

    /**
    Gets the dictionary of possible values and their CSSValue
    corresponding values.
    **/
    public override Registry2<CssValue3> GetValueMap()
    { return values; }

    /**
    Converts a CSS value to a target value.
    @param valueList The CSS value to convert.
    @return The converted target value.
    **/
    public override CssValue3 ResolveValue(Element6 element, StyleEngine ctx, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 valueList, int item)
    {
        // valueList must be a CssValueList, or the cast throws. A single value is repeated in
        // place, so the caller's list itself grows: [x] becomes [x, x] before base resolution. Two
        // values pass through unchanged.
        CssValueList list = (CssValueList)valueList;
        if (list.Length == 1)
        { list.AddItem(list[0]); }
        return base.ResolveValue(element, ctx, boundary, declaration, list, item);
    }

    /**
    Converts a CSS value to a target value.
    @param value The CSS value to convert.
    @return The converted target value.
    **/
    public override CssValue3 ComputeValue(IMeasurement value, StyleEngine ctx)
    {
        CssValueList list = new CssValueList();
        // Walks the measurement chain through Floor until it ends. A null start yields an empty
        // list, which passes the length check.
        for (; value != null; value = value.Floor())
        {
            list.AddItem(base.ComputeValue(value, ctx));
        }
        // Zero, one or two values are accepted. A third value throws through
        // CharUtils.DuplicateName with the list's CSSText.
        if (list.Length > 2)
        { throw CharUtils.DuplicateName(list.CSSText); }
        return list;
    }
}

internal abstract class ContentEventListener : BuilderBase
{
    public abstract void HandleStart(CssException error);
    public abstract void HandleEnd(CssException error);
    public abstract void HandleText(CssException error);
    /// <summary>
    /// One shared do-nothing listener, for callers that have no sink.
    /// </summary>
    public static readonly ContentEventListener Empty = new ContentEventListener.NullContentEventListener();

    /// <summary>
    /// Creates a new forwarding listener on each call, bound to the given sink.
    /// </summary>
    public static ContentEventListener Wrap(LogSinkBase sink)
    {
        ContentEventListener.ForwardingContentEventListener listener = new ContentEventListener.ForwardingContentEventListener(sink);
        return listener;
    }

    /// <summary>
    /// Ignores all three events.
    /// </summary>
    private sealed class NullContentEventListener : ContentEventListener
    {
        public override void HandleStart(CssException error)
        { }

        public override void HandleEnd(CssException error)
        { }

        public override void HandleText(CssException error)
        { }
    }

    /// <summary>
    /// All three handlers forward in the same way through LoggerExtensions.LogErrorDetail, so the
    /// log does not show which event fired.
    /// </summary>
    private sealed class ForwardingContentEventListener : ContentEventListener
    {
        private readonly LogSinkBase sink;

        public ForwardingContentEventListener(LogSinkBase sink)
        {
            this.sink = sink;
        }

        public override void HandleStart(CssException error)
        {
            LoggerExtensions.LogErrorDetail(sink, error);
        }

        public override void HandleEnd(CssException error)
        {
            LoggerExtensions.LogErrorDetail(sink, error);
        }

        public override void HandleText(CssException error)
        {
            LoggerExtensions.LogErrorDetail(sink, error);
        }
    }
}

internal sealed class CssDirectionAngleParser : NamedResolver
{
    private static Registry2<CssValue3> values;
    static CssDirectionAngleParser()
    {
        // Twelve keywords, covering nine directions plus behind, leftwards and rightwards.
        values = new Registry2<CssValue3>();
        values.Add(StringDecoder2.GetString(1580457966), ValueCatalog.Palette.AzimuthLeftSide);
        values.Add(StringDecoder2.GetString(1580457982), ValueCatalog.Palette.AzimuthFarLeft);
        values.Add(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.AzimuthLeft);
        values.Add(StringDecoder2.GetString(1580457871), ValueCatalog.Palette.AzimuthCenterLeft);
        values.Add(StringDecoder2.GetString(1580718322), ValueCatalog.Palette.AzimuthCenter);
        values.Add(StringDecoder2.GetString(1580457913), ValueCatalog.Palette.AzimuthCenterRight);
        values.Add(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.AzimuthRight);
        values.Add(StringDecoder2.GetString(1580457546), ValueCatalog.Palette.AzimuthFarRight);
        values.Add(StringDecoder2.GetString(1580457562), ValueCatalog.Palette.AzimuthRightSide);
        values.Add(StringDecoder2.GetString(1580457573), ValueCatalog.Palette.AzimuthBehind);
        values.Add(StringDecoder2.GetString(1580457592), ValueCatalog.Palette.AzimuthLeftwards);
        values.Add(StringDecoder2.GetString(1580457480), ValueCatalog.Palette.AzimuthRightwards);
    }

    public override string GetKeyName()
    { return StringDecoder2.GetString(1580680438); }

    /**
    Gets the kind of supported properties.
    **/
    public override ValueKind2 GetValueType()
    { return ValueKind2.Azimuth; }

    public override bool IsSupported()
    { return true; }

    /**
    Returns the initial value of the property.
    @return The initial value.
    **/
    public override CssValue3 GetInitialValue()
    {
        // A new one-element list holding AzimuthCenter is built on every call.
        CssValueList list = new CssValueList();
        list.AddItem(ValueCatalog.Palette.AzimuthCenter);
        return list;
    }

    /**
    Gets the dictionary of possible values and their CSSValue
    corresponding values.
    **/
    public override Registry2<CssValue3> GetValueMap()
    { return values; }

    /**
    Converts a CSS value to a target value.
    @param value The CSS value to convert.
    @return The converted target value.
    **/
    public override CssValue3 ComputeValue(IMeasurement value, StyleEngine ctx)
    {
        // Unlike the overflow parser, ComputeValue is called before any null check, so value must
        // be non-null. No limit is placed on the list length.
        CssValueList list = new CssValueList();
        do
        {
            list.AddItem(base.ComputeValue(value, ctx));
            value = value.Floor();
        } while (value != null);
        return list;
    }

    /**
    Converts a CSS value to a target value.
    @param valueList The CSS value to convert.
    @return The converted target value.
    **/
    public override CssValue3 ResolveValue(Element6 element, StyleEngine ctx, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 valueList, int item)
    {
        // A declaration entry found for item that is locked keeps the list exactly as given.
        NodeState state = declaration.FindEntryById(item);
        if (state != null)
        {
            if (state.IsLocked())
            { return valueList; }
        }
        CssValueList list = (CssValueList)valueList;
        bool behind = false;
        CssValue3 direction = null;
        // behind only sets a flag. Entries with PrimitiveType 23 are keywords: leftwards or
        // rightwards is returned at once, and any other keyword is stored, with a later one
        // replacing an earlier one. Any other entry is returned as is, and the cast throws for an
        // entry that is not a CssPrimitiveValue.
        foreach (CssValue3 entry in list)
        {
            if ((CssValue3)ValueCatalog.Palette.AzimuthBehind == entry)
            {
                behind = true;
                continue;
            }
            if (((CssPrimitiveValue)entry).PrimitiveType == 23)
            {
                if ((CssValue3)ValueCatalog.Palette.AzimuthLeftwards == entry ||
                (CssValue3)ValueCatalog.Palette.AzimuthRightwards == entry)
                { return entry; }
                direction = entry;
            }
            else
            { return entry; }
        }
        // Each direction has a front angle. With behind, the angle is mirrored to (540 − front)
        // mod 360. For example, right gives 40, and right with behind gives 140. Left-side (270)
        // and right-side (90) ignore behind.
        if (direction != (CssValue3)null)
        {
            if ((CssValue3)ValueCatalog.Palette.AzimuthLeftSide == direction)
            { return new CssLength3(270f, 11); }
            if ((CssValue3)ValueCatalog.Palette.AzimuthFarLeft == direction)
            {
                if (behind)
                { return new CssLength3(240f, 11); }
                return new CssLength3(300f, 11);
            }
            if ((CssValue3)ValueCatalog.Palette.AzimuthLeft == direction)
            {
                if (behind)
                { return new CssLength3(220f, 11); }
                return new CssLength3(320f, 11);
            }
            if ((CssValue3)ValueCatalog.Palette.AzimuthCenterLeft == direction)
            {
                if (behind)
                { return new CssLength3(200f, 11); }
                return new CssLength3(340f, 11);
            }
            if ((CssValue3)ValueCatalog.Palette.AzimuthCenter == direction)
            {
                if (behind)
                { return new CssLength3(180f, 11); }
                return new CssLength3(0f, 11);
            }
            if ((CssValue3)ValueCatalog.Palette.AzimuthCenterRight == direction)
            {
                if (behind)
                { return new CssLength3(160f, 11); }
                return new CssLength3(20f, 11);
            }
            if ((CssValue3)ValueCatalog.Palette.AzimuthRight == direction)
            {
                if (behind)
                { return new CssLength3(140f, 11); }
                return new CssLength3(40f, 11);
            }
            if ((CssValue3)ValueCatalog.Palette.AzimuthFarRight == direction)
            {
                if (behind)
                { return new CssLength3(120f, 11); }
                return new CssLength3(60f, 11);
            }
            if ((CssValue3)ValueCatalog.Palette.AzimuthRightSide == direction)
            { return new CssLength3(90f, 11); }
        }
        // Reached when no direction keyword was found, such as behind alone, or when the stored
        // keyword is none of the nine handled here. The original list is then returned unchanged.
        return valueList;
    }
}

internal abstract class IdentifierValueParserBase : NamedValueParser
{
    public override CssValue3 ComputeValue(IMeasurement value, StyleEngine ctx)
    {
        // Value types 24 and 36 keep the label as a RawCssValue, and type 35 is looked up as a
        // keyword. Every other type throws CharUtils.InvalidValue.
        short valueType = value.GetInt16();
        if (valueType == 24 || valueType == 36)
        { return new RawCssValue(value.GetLabel()); }
        if (valueType == 35)
        {
            // The label is lowercased with ToLowerInvariant before lookup, so only lowercase keys
            // in the subclass's map can match. An unknown keyword throws through
            // PropertyHandlerBase.CreateIdent with the original label.
            CssValue3 keyword = this.GetValueMap().Find(value.GetLabel().ToLowerInvariant());
            if (keyword == (CssValue3)null)
            { throw PropertyHandlerBase.CreateIdent(value.GetLabel()); }
            return keyword;
        }
        throw CharUtils.InvalidValue(value.GetInt16());
    }
}
