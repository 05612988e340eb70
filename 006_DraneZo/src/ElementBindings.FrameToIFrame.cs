/*
 * Describes HTML element properties to a definition builder so that each one can be read and
 * written through a named, typed entry. Node-level methods such as BindInlineFrame call SetType
 * with an element type, attach it under SharedKeys.HtmlElementKey and add one entry per property
 * through AddNrqItem. Property-level methods fill in a single entry with a decoded name, a
 * MessageSchema column kind and a getter/setter pair. The Get/Set helpers each wrap one element
 * member and are referenced through Instance, which lets several entries share one delegate,
 * including inline-frame entries that borrow the frame helpers.
 */
using System;

internal sealed partial class ElementBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Setter for the frame margin width. BindInlineFrameMarginWidth also passes it as the
        /// inline-frame setter, so writes from that entry go through this HTMLFrameElement
        /// parameter.
        /// </summary>
        internal void SetFrameMarginWidth(HTMLFrameElement element, string value)
        {
            element.MarginWidth = value;
        }

        /// <summary>
        /// Reads through GetFrameName but writes through an inline lambda; both act on Name, so
        /// reading back after a write returns the written value.
        /// </summary>
        internal void BindFrameName(PropertyDefinition.Builder2 property) =>
            property.WithName(StringDecoder2.GetString(1580696750))
                .WithValue(MessageSchema.StringColumn)
                .WithAccessors<HTMLFrameElement, string>(Instance.GetFrameName, (f, value) => f.Name = value);

        /// <summary>
        /// Named getter paired with the lambda setter in BindFrameName.
        /// </summary>
        internal string GetFrameName(HTMLFrameElement element) => element.Name;

        /// <summary>
        /// This entry holds a boolean, so it uses BooleanColumn rather than StringColumn; the
        /// getter and setter are the two helpers that follow.
        /// </summary>
        internal void BindFrameNoResize(PropertyDefinition.Builder2 property) =>
            property.WithName(StringDecoder2.GetString(1580461679))
                .WithValue(MessageSchema.BooleanColumn)
                .WithAccessors<HTMLFrameElement, bool>(Instance.GetFrameNoResize, Instance.SetFrameNoResize);

        internal bool GetFrameNoResize(HTMLFrameElement element) => element.NoResize;

        internal void SetFrameNoResize(HTMLFrameElement element, bool value) => element.NoResize = value;

        /// <summary>
        /// Frame scrolling uses lambdas here. The inline-frame scrolling entry registers under the
        /// same name ID 1580461692 but reuses GetFrameScrolling and SetFrameScrolling, so both
        /// entries read and write Scrolling.
        /// </summary>
        internal void BindFrameScrolling(PropertyDefinition.Builder2 property) =>
            property.WithName(StringDecoder2.GetString(1580461692))
                .WithValue(MessageSchema.StringColumn)
                .WithAccessors<HTMLFrameElement, string>(f => f.Scrolling, (f, value) => f.Scrolling = value);

        internal string GetFrameScrolling(HTMLFrameElement element) => element.Scrolling;

        internal void SetFrameScrolling(HTMLFrameElement element, string value) => element.Scrolling = value;

        internal string GetFrameSrc(HTMLFrameElement element) => element.Src;

        internal void SetFrameSrc(HTMLFrameElement element, string value) => element.Src = value;

        /// <summary>
        /// This entry is read-only because only WithGetter is supplied. Its value is described by
        /// SharedKeys.Key16 through WithValueDatum instead of a MessageSchema column, since the
        /// result is a Document8 rather than a string or bool.
        /// </summary>
        internal void BindFrameContentDocument(PropertyDefinition.Builder2 property) =>
            property.WithName(StringDecoder2.GetString(1580461580))
                .WithValueDatum(SharedKeys.Key16)
                .WithGetter<HTMLFrameElement, Document8>(f => f.ContentDocument);

        internal Document8 GetFrameContentDocument(HTMLFrameElement element) => element.ContentDocument;

        /// <summary>
        /// Registers FrameSetElement with two string entries. Cols goes through both named helpers,
        /// while Rows reads through a lambda and writes through SetFrameSetRows.
        /// </summary>
        internal void BindFrameSetLayout(NodeDefinition.Builder2 definition)
        {
            // Every node registration here follows the same chain: SetType with 10, then parent
            // HtmlElementKey, then the entries.
            definition.SetType<FrameSetElement>(10)
                .WithParent(SharedKeys.HtmlElementKey)
                .AddNrqItem(f => f.WithName(StringDecoder2.GetString(1580674880))
                    .WithValue(MessageSchema.StringColumn)
                    .WithAccessors<FrameSetElement, string>(Instance.GetFrameSetCols, Instance.SetFrameSetCols))
                .AddNrqItem(f => f.WithName(StringDecoder2.GetString(1580449770))
                    .WithValue(MessageSchema.StringColumn)
                    .WithAccessors<FrameSetElement, string>(t => t.Rows, Instance.SetFrameSetRows));
        }

        internal string GetFrameSetCols(FrameSetElement element) => element.Cols;

        internal void SetFrameSetCols(FrameSetElement element, string value) => element.Cols = value;

        internal void SetFrameSetRows(FrameSetElement element, string value) => element.Rows = value;

        /// <summary>
        /// Registers HTMLHeadElement with a single Profile string entry, backed by the helpers that
        /// follow.
        /// </summary>
        internal void BindHeadProfile(NodeDefinition.Builder2 definition)
        {
            definition.SetType<HTMLHeadElement>(10)
                .WithParent(SharedKeys.HtmlElementKey)
                .AddNrqItem(f => f.WithName(StringDecoder2.GetString(1580461594))
                    .WithValue(MessageSchema.StringColumn)
                    .WithAccessors<HTMLHeadElement, string>(Instance.GetHeadProfile, Instance.SetHeadProfile));
        }

        internal string GetHeadProfile(HTMLHeadElement element) => element.Profile;

        internal void SetHeadProfile(HTMLHeadElement element, string value) => element.Profile = value;

        /// <summary>
        /// Despite the method name, the type registered is HtmlHeadingElement; its single Align
        /// entry comes from BindParagraphAlign.
        /// </summary>
        internal void BindParagraphs(NodeDefinition.Builder2 definition)
        {
            definition.SetType<HtmlHeadingElement>(10)
                .WithParent(SharedKeys.HtmlElementKey)
                .AddNrqItem(Instance.BindParagraphAlign);
        }

        /// <summary>
        /// Uses name ID 1580689161, the same one used for the horizontal rule and inline frame
        /// Align entries, so all three types expose alignment under one name.
        /// </summary>
        internal void BindParagraphAlign(PropertyDefinition.Builder2 property) =>
            property.WithName(StringDecoder2.GetString(1580689161))
                .WithValue(MessageSchema.StringColumn)
                .WithAccessors<HtmlHeadingElement, string>(Instance.GetParagraphAlign, (t, value) => t.Align = value);

        internal string GetParagraphAlign(HtmlHeadingElement element) => element.Align;

        /// <summary>
        /// Registers HorizontalRuleElement with four entries, added in this sequence: Align,
        /// NoShade, Size, Width.
        /// </summary>
        internal void BindHorizontalRule(NodeDefinition.Builder2 definition)
        {
            definition.SetType<HorizontalRuleElement>(10)
                .WithParent(SharedKeys.HtmlElementKey)
                .AddNrqItem(Instance.BindHorizontalRuleAlign)
                .AddNrqItem(Instance.BindHorizontalRuleNoShade)
                .AddNrqItem(Instance.BindHorizontalRuleSize)
                .AddNrqItem(Instance.BindHorizontalRuleWidth);
        }

        internal void BindHorizontalRuleAlign(PropertyDefinition.Builder2 property) =>
            property.WithName(StringDecoder2.GetString(1580689161))
                .WithValue(MessageSchema.StringColumn)
                .WithAccessors<HorizontalRuleElement, string>(Instance.GetHorizontalRuleAlign, Instance.SetHorizontalRuleAlign);

        internal string GetHorizontalRuleAlign(HorizontalRuleElement element) => element.Align;

        internal void SetHorizontalRuleAlign(HorizontalRuleElement element, string value) => element.Align = value;

        /// <summary>
        /// NoShade is the rule's only boolean entry; it has no named helpers and uses lambdas for
        /// both reading and writing.
        /// </summary>
        internal void BindHorizontalRuleNoShade(PropertyDefinition.Builder2 property) =>
            property.WithName(StringDecoder2.GetString(1580461608))
                .WithValue(MessageSchema.BooleanColumn)
                .WithAccessors<HorizontalRuleElement, bool>(f => f.NoShade, (f, value) => f.NoShade = value);

        internal void BindHorizontalRuleSize(PropertyDefinition.Builder2 property) =>
            property.WithName(StringDecoder2.GetString(1580717151))
                .WithValue(MessageSchema.StringColumn)
                .WithAccessors<HorizontalRuleElement, string>(Instance.GetHorizontalRuleSize, Instance.SetHorizontalRuleSize);

        internal string GetHorizontalRuleSize(HorizontalRuleElement element) => element.Size;

        internal void SetHorizontalRuleSize(HorizontalRuleElement element, string value) => element.Size = value;

        /// <summary>
        /// Width has a named getter but an inline setter, so there is no SetHorizontalRuleWidth to
        /// call elsewhere.
        /// </summary>
        internal void BindHorizontalRuleWidth(PropertyDefinition.Builder2 property) =>
            property.WithName(StringDecoder2.GetString(1580724628))
                .WithValue(MessageSchema.StringColumn)
                .WithAccessors<HorizontalRuleElement, string>(Instance.GetHorizontalRuleWidth, (f, value) => f.Width = value);

        internal string GetHorizontalRuleWidth(HorizontalRuleElement element) => element.Width;

        /// <summary>
        /// Registers HtmlRootElement with one Version string entry, backed by GetHtmlVersion and
        /// SetHtmlVersion.
        /// </summary>
        internal void BindHtmlVersion(NodeDefinition.Builder2 definition)
        {
            definition.SetType<HtmlRootElement>(10)
                .WithParent(SharedKeys.HtmlElementKey)
                .AddNrqItem(f => f.WithName(StringDecoder2.GetString(1580670036))
                    .WithValue(MessageSchema.StringColumn)
                    .WithAccessors<HtmlRootElement, string>(Instance.GetHtmlVersion, Instance.SetHtmlVersion));
        }

        internal string GetHtmlVersion(HtmlRootElement element) => element.Version;

        internal void SetHtmlVersion(HtmlRootElement element, string value) => element.Version = value;

        /// <summary>
        /// Registers HtmlIFrameElement with eleven entries. LongDesc, Scrolling and Src are built
        /// inline. Scrolling and Src pass HTMLFrameElement helpers as setters, and Scrolling also
        /// as its getter, so writes to those two go through frame-level methods.
        /// </summary>
        internal void BindInlineFrame(NodeDefinition.Builder2 definition)
        {
            definition.SetType<HtmlIFrameElement>(10)
                .WithParent(SharedKeys.HtmlElementKey)
                .AddNrqItem(Instance.BindInlineFrameAlign)
                .AddNrqItem(Instance.BindInlineFrameBorder)
                .AddNrqItem(Instance.BindInlineFrameHeight)
                .AddNrqItem(f => f.WithName(StringDecoder2.GetString(1580461987))
                    .WithValue(MessageSchema.StringColumn)
                    .WithAccessors<HtmlIFrameElement, string>(t => t.LongDesc, Instance.SetInlineFrameLongDesc))
                .AddNrqItem(Instance.BindInlineFrameMarginHeight)
                .AddNrqItem(Instance.BindInlineFrameMarginWidth)
                .AddNrqItem(Instance.BindFrameName2)
                .AddNrqItem(f => f.WithName(StringDecoder2.GetString(1580461692))
                    .WithValue(MessageSchema.StringColumn)
                    .WithAccessors<HtmlIFrameElement, string>(Instance.GetFrameScrolling, Instance.SetFrameScrolling))
                .AddNrqItem(f => f.WithName(StringDecoder2.GetString(1580717636))
                    .WithValue(MessageSchema.StringColumn)
                    .WithAccessors<HtmlIFrameElement, string>(t => t.Src, Instance.SetFrameSrc))
                .AddNrqItem(Instance.BindFrameWidth)
                .AddNrqItem(Instance.BindFrameContent);
        }

        internal void BindInlineFrameAlign(PropertyDefinition.Builder2 property) =>
            property.WithName(StringDecoder2.GetString(1580689161))
                .WithValue(MessageSchema.StringColumn)
                .WithAccessors<HtmlIFrameElement, string>(Instance.GetInlineFrameAlign, Instance.SetInlineFrameAlign);

        internal string GetInlineFrameAlign(HtmlIFrameElement element) => element.Align;

        internal void SetInlineFrameAlign(HtmlIFrameElement element, string value) => element.Align = value;

        /// <summary>
        /// The Border entry maps to the element's FrameBorder member, not to a member named Border.
        /// </summary>
        internal void BindInlineFrameBorder(PropertyDefinition.Builder2 property) =>
            property.WithName(StringDecoder2.GetString(1580461969))
                .WithValue(MessageSchema.StringColumn)
                .WithAccessors<HtmlIFrameElement, string>(Instance.GetInlineFrameBorder, Instance.SetInlineFrameBorder);

        internal string GetInlineFrameBorder(HtmlIFrameElement element) => element.FrameBorder;

        internal void SetInlineFrameBorder(HtmlIFrameElement element, string value) => element.FrameBorder = value;

        /// <summary>
        /// Height follows the same pattern as Align: a named getter and setter over one string
        /// member.
        /// </summary>
        internal void BindInlineFrameHeight(PropertyDefinition.Builder2 property) =>
            property.WithName(StringDecoder2.GetString(1580725828))
                .WithValue(MessageSchema.StringColumn)
                .WithAccessors<HtmlIFrameElement, string>(Instance.GetInlineFrameHeight, Instance.SetInlineFrameHeight);

        internal string GetInlineFrameHeight(HtmlIFrameElement element) => element.Height;

        internal void SetInlineFrameHeight(HtmlIFrameElement element, string value) => element.Height = value;

        /// <summary>
        /// Setter for the LongDesc entry built inline in BindInlineFrame, which reads LongDesc
        /// through a lambda instead of a named getter.
        /// </summary>
        internal void SetInlineFrameLongDesc(HtmlIFrameElement element, string value) => element.LongDesc = value;

        /// <summary>
        /// MarginHeight reads through a lambda and writes through SetInlineFrameMarginHeight; it
        /// has no named getter.
        /// </summary>
        internal void BindInlineFrameMarginHeight(PropertyDefinition.Builder2 property) =>
            property.WithName(StringDecoder2.GetString(1580462000))
                .WithValue(MessageSchema.StringColumn)
                .WithAccessors<HtmlIFrameElement, string>(f => f.MarginHeight, Instance.SetInlineFrameMarginHeight);

        internal void SetInlineFrameMarginHeight(HtmlIFrameElement element, string value) => element.MarginHeight = value;

        /// <summary>
        /// Margin width writes through SetFrameMarginWidth, the HTMLFrameElement setter at the top
        /// of this class part, rather than a setter specific to inline frames; reads come from the
        /// lambda over MarginWidth.
        /// </summary>
        internal void BindInlineFrameMarginWidth(PropertyDefinition.Builder2 property) =>
            property.WithName(StringDecoder2.GetString(1580461661))
                .WithValue(MessageSchema.StringColumn)
                .WithAccessors<HtmlIFrameElement, string>(f => f.MarginWidth, Instance.SetFrameMarginWidth);
    }
}
