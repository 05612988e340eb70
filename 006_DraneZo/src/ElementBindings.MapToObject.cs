internal sealed partial class ElementBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Builds the string-typed property for MapElement. The display name comes from
        /// StringDecoder2 by numeric key, and WithAccessors receives the getter lambda first and
        /// the setter second, so the binding can both read and write MapElement.Name. The inline
        /// Meta name property in RegisterMetaBindings passes the same key, so both element types
        /// register their name under the same decoded property name.
        /// </summary>
        internal void BindNameAttribute(PropertyDefinition.Builder2 a)
        {
            PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580696750)).WithValue(MessageSchema.StringColumn);
            b.WithAccessors<MapElement, string>(element => element.Name, AssignElementName);
        }

        /// <summary>
        /// Setter delegate handed to WithAccessors in BindNameAttribute. It does no checking of its
        /// own, so whatever value the binding supplies, null included, is assigned to the element
        /// unchanged.
        /// </summary>
        internal void AssignElementName(MapElement a, string b)
        {
            a.Name = b;
        }

        /// <summary>
        /// Declares the node for HtmlMediaElement and links it to the definition keyed
        /// SharedKeys.HtmlElement through WithParent. That node gets exactly one property, added by
        /// MapFrameSource. Each builder call returns the builder that the next call is made on, so
        /// the chain order is the order of registration.
        /// </summary>
        internal void RegisterFrameBindings(NodeDefinition.Builder2 a)
        {
            NodeDefinition.Builder2 b = a.SetType<HtmlMediaElement>(10).WithParent(SharedKeys.HtmlElement);
            b.AddNrqItem(MapFrameSource);
        }

        /// <summary>
        /// The value is a string column. Reads go through the named ReadFrameSource method, while
        /// writes go through an inline lambda that assigns Source directly.
        /// </summary>
        internal void MapFrameSource(PropertyDefinition.Builder2 a)
        {
            PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580717636)).WithValue(MessageSchema.StringColumn);
            c.WithAccessors<HtmlMediaElement, string>(ReadFrameSource, (element, value) => element.Source = value);
        }

        /// <summary>
        /// Getter used by MapFrameSource. It returns Source as stored, with no default substituted.
        /// </summary>
        internal string ReadFrameSource(HtmlMediaElement a)
        {
            return a.Source;
        }

        /// <summary>
        /// Unlike the string properties here, this one is typed as MessageSchema.BoolColumn. Its
        /// accessors are therefore Func/Action over bool and map straight onto
        /// CompactMenuElement.Compact.
        /// </summary>
        internal void MapCompactFlag(PropertyDefinition.Builder2 a)
        {
            PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580461310)).WithValue(MessageSchema.BoolColumn);
            c.WithAccessors<CompactMenuElement, bool>(element => element.Compact, (element, value) => element.Compact = value);
        }

        /// <summary>
        /// Declares the MetaElement node, also parented to SharedKeys.HtmlElement, and adds four
        /// string properties in this order: content, http-equiv, an inline name property, and
        /// scheme. The locals b, e and h only hold each step of the chain before the next call is
        /// made on it.
        /// </summary>
        internal void RegisterMetaBindings(NodeDefinition.Builder2 a)
        {
            NodeDefinition.Builder2 b = a.SetType<MetaElement>(10).WithParent(SharedKeys.HtmlElement);
            NodeDefinition.Builder2 e = b.AddNrqItem(MapMetaContent);
            NodeDefinition.Builder2 h = e.AddNrqItem(MapMetaHttpEquiv);
            // This lambda is written inline rather than as a named Map method. It uses the same
            // decoded key as BindNameAttribute, and its accessors are ReadMetaName and
            // WriteMetaName.
            h.AddNrqItem(builder =>
            {
                PropertyDefinition.Builder2 l = builder.WithName(StringDecoder2.GetString(1580696750)).WithValue(MessageSchema.StringColumn);
                l.WithAccessors<MetaElement, string>(ReadMetaName, WriteMetaName);
            }).AddNrqItem(MapMetaScheme);
        }

        /// <summary>
        /// Both accessors are lambdas, so reading and writing Content needs no helper methods.
        /// </summary>
        internal void MapMetaContent(PropertyDefinition.Builder2 a)
        {
            PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580725538)).WithValue(MessageSchema.StringColumn);
            c.WithAccessors<MetaElement, string>(element => element.Content, (element, value) => element.Content = value);
        }

        /// <summary>
        /// Pairs the named ReadMetaHttpEquiv and WriteMetaHttpEquiv methods as the getter and
        /// setter for a string column.
        /// </summary>
        internal void MapMetaHttpEquiv(PropertyDefinition.Builder2 a)
        {
            PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580460383)).WithValue(MessageSchema.StringColumn);
            b.WithAccessors<MetaElement, string>(ReadMetaHttpEquiv, WriteMetaHttpEquiv);
        }

        internal string ReadMetaHttpEquiv(MetaElement a)
        {
            return a.HttpEquiv;
        }

        internal void WriteMetaHttpEquiv(MetaElement a, string b)
        {
            a.HttpEquiv = b;
        }

        internal string ReadMetaName(MetaElement a)
        {
            return a.Name;
        }

        internal void WriteMetaName(MetaElement a, string b)
        {
            a.Name = b;
        }

        /// <summary>
        /// Mixes a lambda getter with the named setter WriteMetaScheme. Either form yields the same
        /// kind of delegate for WithAccessors.
        /// </summary>
        internal void MapMetaScheme(PropertyDefinition.Builder2 a)
        {
            PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580440806)).WithValue(MessageSchema.StringColumn);
            b.WithAccessors<MetaElement, string>(element => element.Scheme, WriteMetaScheme);
        }

        internal void WriteMetaScheme(MetaElement a, string b)
        {
            a.Scheme = b;
        }

        /// <summary>
        /// Targets HtmlModElement rather than an HTML object or meta element. The getter lambda
        /// reads Cite, and WriteCiteUrl stores the value back.
        /// </summary>
        internal void MapCiteUrl(PropertyDefinition.Builder2 a)
        {
            PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580460399)).WithValue(MessageSchema.StringColumn);
            b.WithAccessors<HtmlModElement, string>(element => element.Cite, WriteCiteUrl);
        }

        internal void WriteCiteUrl(HtmlModElement a, string b)
        {
            a.Cite = b;
        }

        /// <summary>
        /// DateTime is registered as a string column, not a date type. The accessors below move the
        /// raw text in and out without any parsing or formatting.
        /// </summary>
        internal void MapDateTime(PropertyDefinition.Builder2 a)
        {
            PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580460384)).WithValue(MessageSchema.StringColumn);
            b.WithAccessors<HtmlModElement, string>(ReadDateTime, WriteDateTime);
        }

        internal string ReadDateTime(HtmlModElement a)
        {
            return a.DateTime;
        }

        internal void WriteDateTime(HtmlModElement a, string b)
        {
            a.DateTime = b;
        }

        /// <summary>
        /// Declares the HtmlObjectElement node, parented to SharedKeys.HtmlElement, with nineteen
        /// AddNrqItem calls. Registration follows chain order, from form and code through width.
        /// Named locals c, f, j, m, q and v hold the first steps, and after v the calls are chained
        /// directly. Named methods and inline lambdas are interchangeable as property builders.
        /// </summary>
        internal void RegisterObjectBindings(NodeDefinition.Builder2 a)
        {
            NodeDefinition.Builder2 c = a.SetType<HtmlObjectElement>(10).WithParent(SharedKeys.HtmlElement);
            NodeDefinition.Builder2 f = c.AddNrqItem(MapObjectForm);
            NodeDefinition.Builder2 j = f.AddNrqItem(builder =>
            {
                // Inline property for Code. It reads through ReadObjectCode and writes through a
                // lambda.
                PropertyDefinition.Builder2 z = builder.WithName(StringDecoder2.GetString(1580671431)).WithValue(MessageSchema.StringColumn);
                z.WithAccessors<HtmlObjectElement, string>(ReadObjectCode, (element, value) => element.Code = value);
            });
            NodeDefinition.Builder2 m = j.AddNrqItem(MapObjectAlign);
            NodeDefinition.Builder2 q = m.AddNrqItem(MapObjectArchive);
            NodeDefinition.Builder2 v = q.AddNrqItem(MapObjectBorder);
            v.AddNrqItem(builder =>
            {
                PropertyDefinition.Builder2 b = builder.WithName(StringDecoder2.GetString(1580461469)).WithValue(MessageSchema.StringColumn);
                b.WithAccessors<HtmlObjectElement, string>(ReadObjectCodeBase, (element, value) => element.CodeBase = value);
            })
            .AddNrqItem(MapObjectCodeType)
            .AddNrqItem(MapObjectClassId)
            .AddNrqItem(builder =>
            {
                PropertyDefinition.Builder2 b = builder.WithName(StringDecoder2.GetString(1580704294)).WithValue(MessageSchema.StringColumn);
                b.WithAccessors<HtmlObjectElement, string>(ReadObjectData, WriteObjectData);
            })
            .AddNrqItem(MapObjectDeclare)
            .AddNrqItem(BindHeight3)
            .AddNrqItem(builder =>
            {
                // This is the only property in the object chain typed as MessageSchema.IntColumn,
                // so its accessors work on int values rather than strings.
                PropertyDefinition.Builder2 b = builder.WithName(StringDecoder2.GetString(1580461458)).WithValue(MessageSchema.IntColumn);
                b.WithAccessors<HtmlObjectElement, int>(GetHorizontalSpace, SetHorizontalSpace);
            })
            .AddNrqItem(BindName5)
            .AddNrqItem(BindStandby)
            .AddNrqItem(BindTabIndex4)
            .AddNrqItem(BindObjectType)
            .AddNrqItem(BindUseMap)
            .AddNrqItem(BindVerticalSpace)
            .AddNrqItem(builder =>
            {
                // The last property in the chain. Width is kept as a string column, and its setter
                // is a lambda that assigns the text as given.
                PropertyDefinition.Builder2 tx = builder.WithName(StringDecoder2.GetString(1580724628)).WithValue(MessageSchema.StringColumn);
                tx.WithAccessors<HtmlObjectElement, string>(GetWidth, (element, value) => element.Width = value);
            });
        }

        /// <summary>
        /// Instead of a MessageSchema column, the value is described through WithValueDatum by the
        /// SharedKeys.FormElement definition. The accessors therefore carry a FormElement2 object
        /// rather than a primitive value.
        /// </summary>
        internal void MapObjectForm(PropertyDefinition.Builder2 a)
        {
            PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580490032)).WithValueDatum(SharedKeys.FormElement);
            b.WithAccessors<HtmlObjectElement, FormElement2>(ReadObjectForm, WriteObjectForm);
        }

        internal FormElement2 ReadObjectForm(HtmlObjectElement a)
        {
            return a.Form;
        }

        /// <summary>
        /// Assigns the FormElement2 reference as given, so a null value reaches the element
        /// unchanged.
        /// </summary>
        internal void WriteObjectForm(HtmlObjectElement a, FormElement2 b)
        {
            a.Form = b;
        }

        internal string ReadObjectCode(HtmlObjectElement a)
        {
            return a.Code;
        }

        /// <summary>
        /// Reads through ReadObjectAlign and writes through a lambda. Archive and Border follow the
        /// same pattern below.
        /// </summary>
        internal void MapObjectAlign(PropertyDefinition.Builder2 a)
        {
            PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580689161)).WithValue(MessageSchema.StringColumn);
            c.WithAccessors<HtmlObjectElement, string>(ReadObjectAlign, (element, value) => element.Align = value);
        }

        internal string ReadObjectAlign(HtmlObjectElement a)
        {
            return a.Align;
        }

        internal void MapObjectArchive(PropertyDefinition.Builder2 a)
        {
            PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580461455)).WithValue(MessageSchema.StringColumn);
            c.WithAccessors<HtmlObjectElement, string>(ReadObjectArchive, (element, value) => element.Archive = value);
        }

        internal string ReadObjectArchive(HtmlObjectElement a)
        {
            return a.Archive;
        }

        internal void MapObjectBorder(PropertyDefinition.Builder2 a)
        {
            PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580693832)).WithValue(MessageSchema.StringColumn);
            c.WithAccessors<HtmlObjectElement, string>(ReadObjectBorder, (element, value) => element.Border = value);
        }

        internal string ReadObjectBorder(HtmlObjectElement a)
        {
            return a.Border;
        }

        internal string ReadObjectCodeBase(HtmlObjectElement a)
        {
            return a.CodeBase;
        }

        /// <summary>
        /// CodeType uses named methods for both directions, as ClassId does further down.
        /// </summary>
        internal void MapObjectCodeType(PropertyDefinition.Builder2 a)
        {
            PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580460401)).WithValue(MessageSchema.StringColumn);
            b.WithAccessors<HtmlObjectElement, string>(ReadObjectCodeType, WriteObjectCodeType);
        }

        internal string ReadObjectCodeType(HtmlObjectElement a)
        {
            return a.CodeType;
        }

        internal void WriteObjectCodeType(HtmlObjectElement a, string b)
        {
            a.CodeType = b;
        }

        internal void MapObjectClassId(PropertyDefinition.Builder2 a)
        {
            PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580460294)).WithValue(MessageSchema.StringColumn);
            b.WithAccessors<HtmlObjectElement, string>(ReadObjectClassId, WriteObjectClassId);
        }

        internal string ReadObjectClassId(HtmlObjectElement a)
        {
            return a.ClassId;
        }

        internal void WriteObjectClassId(HtmlObjectElement a, string b)
        {
            a.ClassId = b;
        }

        /// <summary>
        /// Getter for the Data property that is registered inline in RegisterObjectBindings.
        /// </summary>
        internal string ReadObjectData(HtmlObjectElement a)
        {
            return a.Data;
        }

        internal void WriteObjectData(HtmlObjectElement a, string b)
        {
            a.Data = b;
        }

        /// <summary>
        /// Declare is typed as MessageSchema.BoolColumn. ReadObjectDeclare serves as its getter,
        /// and SetDeclare is passed as its setter.
        /// </summary>
        internal void MapObjectDeclare(PropertyDefinition.Builder2 a)
        {
            PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580460308)).WithValue(MessageSchema.BoolColumn);
            b.WithAccessors<HtmlObjectElement, bool>(ReadObjectDeclare, SetDeclare);
        }

        /// <summary>
        /// Returns Declare as stored. The bool column receives it directly, with no conversion.
        /// </summary>
        internal bool ReadObjectDeclare(HtmlObjectElement a)
        {
            return a.Declare;
        }
    }
}
