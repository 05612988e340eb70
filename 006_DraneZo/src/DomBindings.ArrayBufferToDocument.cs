/*
 * Registers how members of ArrayBuffer, DomAttribute, BinaryBlob, CharacterDataNode, CommentNode2,
 * CssValue3, CustomEvent and DomDocument are exposed to a schema-driven binding layer. Each Bind
 * method receives a builder and configures it fluently. Node definitions get a type through
 * SetType, sometimes a parent slot, and lists of member binders. Property definitions get a name
 * from StringDecoder2, a MessageSchema column and a getter or getter/setter pair. Function
 * bindings get a name, ordered argument rules and a handler, and delegate binders get a slot and a
 * factory. The getters, setters and handlers only forward to the wrapped object's own members, so
 * any range or null handling belongs to those objects.
 */
using System;
using System.Text;

internal sealed partial class DomBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// The single shared handler object. Every bind method takes its delegates from Instance
        /// rather than from this, so all registered delegates point at this one object whichever
        /// instance runs the bind method.
        /// </summary>
        public static readonly DomBindings.BindingHandlers Instance;

        /// <summary>
        /// Runs once, before Instance is first read, so no bind method can hand a builder a
        /// delegate taken from a null Instance.
        /// </summary>
        static BindingHandlers()
        {
            Instance = new DomBindings.BindingHandlers();
        }

        /// <summary>
        /// The ArrayBuffer node gets one read-only property and no WithParent call, unlike the
        /// attribute and character-data nodes below.
        /// </summary>
        internal void BindAttributes(NodeDefinition.Builder2 builder)
        {
            builder.SetType<ArrayBuffer>(10)
                .AddNrqItem(Instance.BindAttributeLength);
        }

        /// <summary>
        /// The int column matches the int returned by GetByteLength; the column and the getter's
        /// generic type are kept in step in every property binder here.
        /// </summary>
        internal void BindAttributeLength(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580448207))
                .WithValueDatum(MessageSchema.IntColumn)
                .WithGetter<ArrayBuffer, int>(Instance.GetByteLength);
        }

        internal int GetByteLength(ArrayBuffer buffer)
        {
            return buffer.ByteLength;
        }

        /// <summary>
        /// DomAttribute and CharacterDataNode both use SchemaSlot067 as parent. All four attribute
        /// members are properties, so each is added through AddNrqItem, the list that takes
        /// PropertyDefinition builders.
        /// </summary>
        internal void BindAttributeProperties(NodeDefinition.Builder2 builder)
        {
            builder.SetType<DomAttribute>(10)
                .WithParent(MessageSchema.SchemaSlot067)
                .AddNrqItem(Instance.BindAttributeName)
                .AddNrqItem(Instance.BindAttributeSpecified)
                .AddNrqItem(Instance.BindAttributeValue)
                .AddNrqItem(Instance.BindOwnerElement);
        }

        internal void BindAttributeName(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580696750))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<DomAttribute, string>(Instance.GetAttributeName);
        }

        internal string GetAttributeName(DomAttribute attribute)
        {
            return attribute.Name;
        }

        /// <summary>
        /// The bool column pairs with the bool Specified getter; this property has no setter.
        /// </summary>
        internal void BindAttributeSpecified(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580448222))
                .WithValueDatum(MessageSchema.BoolColumn)
                .WithGetter<DomAttribute, bool>(Instance.IsAttributeSpecified);
        }

        internal bool IsAttributeSpecified(DomAttribute attribute)
        {
            return attribute.Specified;
        }

        /// <summary>
        /// Uses WithAccessors with a getter and a setter, making Value the only writable
        /// DomAttribute property bound here.
        /// </summary>
        internal void BindAttributeValue(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580704460))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<DomAttribute, string>(Instance.GetAttributeValue, Instance.SetAttributeValue);
        }

        internal string GetAttributeValue(DomAttribute attribute)
        {
            return attribute.Value;
        }

        internal void SetAttributeValue(DomAttribute attribute, string value)
        {
            attribute.Value = value;
        }

        /// <summary>
        /// The owner element is typed by SchemaSlot028, the same column the document element
        /// property uses, since both getters return Element6.
        /// </summary>
        internal void BindOwnerElement(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580448238))
                .WithValueDatum(MessageSchema.SchemaSlot028)
                .WithGetter<DomAttribute, Element6>(Instance.GetOwnerElement);
        }

        internal Element6 GetOwnerElement(DomAttribute attribute)
        {
            return attribute.OwnerElement;
        }

        /// <summary>
        /// Attaches to SchemaSlot003 with a parameterless factory, so each time the factory runs it
        /// yields a new, empty BinaryBlob with no arguments checked.
        /// </summary>
        internal void BindBlobs(DelegateBinder.Builder2 builder)
        {
            builder.Attach(MessageSchema.SchemaSlot003)
                .Bind<BinaryBlob>(Instance.CreateBlob);
        }

        internal BinaryBlob CreateBlob()
        {
            return new BinaryBlob();
        }

        /// <summary>
        /// The ulong column matches BinaryBlob.Size, so sizes above int range pass through without
        /// narrowing.
        /// </summary>
        internal void BindBlobSize(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580717151))
                .WithValueDatum(MessageSchema.UlongColumn)
                .WithGetter<BinaryBlob, ulong>(Instance.GetBlobSize);
        }

        internal ulong GetBlobSize(BinaryBlob blob)
        {
            return blob.Size;
        }

        /// <summary>
        /// The name key here is also used by the CustomEvent factory check and the first rule of
        /// BindErrorCall, so all three share one decoded name.
        /// </summary>
        internal void BindBlobType(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580698809))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<BinaryBlob, string>(Instance.GetBlobType);
        }

        internal string GetBlobType(BinaryBlob blob)
        {
            return blob.Type;
        }

        /// <summary>
        /// Only the function bindings whose handlers return a value call WithOption; here it covers
        /// the returned IBlobHandle. The three rules appear in the same order as the handler's
        /// parameters after the blob: start, end, content type. Keep the rules and the handler
        /// parameters in step when editing. The content-type rule reuses the name key of
        /// BindContentType.
        /// </summary>
        internal void BindCreateBlobCall(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580448251))
                .WithOption(MessageSchema.AaiColumn)
                .AddRule(StringDecoder2.GetString(1580718625), MessageSchema.UlongColumn, false)
                .AddRule(StringDecoder2.GetString(1580668665), MessageSchema.UlongColumn, false)
                .AddRule(StringDecoder2.GetString(1580448143), MessageSchema.StringColumn, false)
                .WithHandler<BinaryBlob, ulong, ulong, string, IBlobHandle>(Instance.InvokeCreateBlob);
        }

        /// <summary>
        /// Passes all three values unchanged; an end before start or past Size is left to Slice to
        /// handle.
        /// </summary>
        internal IBlobHandle InvokeCreateBlob(BinaryBlob blob, ulong start, ulong end, string contentType)
        {
            return blob.Slice(start, end, contentType);
        }

        /// <summary>
        /// Two properties go through AddNrqItem and five functions go through AddJgzItem; the Jgz
        /// list takes FunctionBinding builders, so a new method binder belongs there.
        /// </summary>
        internal void BindCharacterData(NodeDefinition.Builder2 builder)
        {
            builder.SetType<CharacterDataNode>(10)
                .WithParent(MessageSchema.SchemaSlot067)
                .AddNrqItem(Instance.BindCharacterDataText)
                .AddNrqItem(Instance.BindCharacterDataLength)
                .AddJgzItem(Instance.BindSubstringData)
                .AddJgzItem(Instance.BindAppendData)
                .AddJgzItem(Instance.BindInsertData)
                .AddJgzItem(Instance.BindDeleteData)
                .AddJgzItem(Instance.BindReplaceData);
        }

        /// <summary>
        /// Data is read-write. Its name key is reused as the name of the data argument in append,
        /// insert and replace.
        /// </summary>
        internal void BindCharacterDataText(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580704294))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<CharacterDataNode, string>(Instance.GetCharacterData, Instance.SetCharacterData);
        }

        internal string GetCharacterData(CharacterDataNode node)
        {
            return node.Data;
        }

        internal void SetCharacterData(CharacterDataNode node, string data)
        {
            node.Data = data;
        }

        internal void BindCharacterDataLength(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580726757))
                .WithValueDatum(MessageSchema.IntColumn)
                .WithGetter<CharacterDataNode, int>(Instance.GetCharacterDataLength);
        }

        internal int GetCharacterDataLength(CharacterDataNode node)
        {
            return node.Length;
        }

        /// <summary>
        /// Returns a string, so it declares WithOption(StringColumn). The offset and count name
        /// keys here are shared with delete and replace, so the same two argument names appear in
        /// all three.
        /// </summary>
        internal void BindSubstringData(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580448153))
                .WithOption(MessageSchema.StringColumn)
                .AddRule(StringDecoder2.GetString(1580448165), MessageSchema.IntColumn, false)
                .AddRule(StringDecoder2.GetString(1580718927), MessageSchema.IntColumn, false)
                .WithHandler<CharacterDataNode, int, int, string>(Instance.InvokeSubstringData);
        }

        /// <summary>
        /// Offset and count are forwarded unchanged, for example 2 and 3 go straight to
        /// SubstringData(2, 3); bounds checks against Length are the node's.
        /// </summary>
        internal string InvokeSubstringData(CharacterDataNode node, int offset, int count)
        {
            return node.SubstringData(offset, count);
        }

        /// <summary>
        /// The handler returns void, so there is no WithOption and only the single data rule.
        /// </summary>
        internal void BindAppendData(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580448184))
                .AddRule(StringDecoder2.GetString(1580704294), MessageSchema.StringColumn, false)
                .WithHandler<CharacterDataNode, string>(Instance.InvokeAppendData);
        }

        internal void InvokeAppendData(CharacterDataNode node, string data)
        {
            node.AppendData(data);
        }

        /// <summary>
        /// Rule order is offset then data, matching InvokeInsertData's parameters after the node.
        /// </summary>
        internal void BindInsertData(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580447819))
                .AddRule(StringDecoder2.GetString(1580448165), MessageSchema.IntColumn, false)
                .AddRule(StringDecoder2.GetString(1580704294), MessageSchema.StringColumn, false)
                .WithHandler<CharacterDataNode, int, string>(Instance.InvokeInsertData);
        }

        internal void InvokeInsertData(CharacterDataNode node, int offset, string data)
        {
            node.InsertData(offset, data);
        }

        /// <summary>
        /// Same two rules as substring, but with no WithOption because DeleteData returns nothing.
        /// </summary>
        internal void BindDeleteData(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580447834))
                .AddRule(StringDecoder2.GetString(1580448165), MessageSchema.IntColumn, false)
                .AddRule(StringDecoder2.GetString(1580718927), MessageSchema.IntColumn, false)
                .WithHandler<CharacterDataNode, int, int>(Instance.InvokeDeleteData);
        }

        internal void InvokeDeleteData(CharacterDataNode node, int offset, int count)
        {
            node.DeleteData(offset, count);
        }

        /// <summary>
        /// Three rules in the order offset, count, data, which is the order InvokeReplaceData
        /// passes them to ReplaceData.
        /// </summary>
        internal void BindReplaceData(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580447845))
                .AddRule(StringDecoder2.GetString(1580448165), MessageSchema.IntColumn, false)
                .AddRule(StringDecoder2.GetString(1580718927), MessageSchema.IntColumn, false)
                .AddRule(StringDecoder2.GetString(1580704294), MessageSchema.StringColumn, false)
                .WithHandler<CharacterDataNode, int, int, string>(Instance.InvokeReplaceData);
        }

        internal void InvokeReplaceData(CharacterDataNode node, int offset, int count, string data)
        {
            node.ReplaceData(offset, count, data);
        }

        /// <summary>
        /// Binds CommentNode2 under parent SchemaSlot007 and adds no properties or functions of its
        /// own.
        /// </summary>
        internal void BindStyleSheet(NodeDefinition.Builder2 builder)
        {
            builder.SetType<CommentNode2>(10)
                .WithParent(MessageSchema.SchemaSlot007);
        }

        /// <summary>
        /// CssValue3 is bound with no WithParent call and two properties.
        /// </summary>
        internal void BindStyleRules(NodeDefinition.Builder2 builder)
        {
            builder.SetType<CssValue3>(10)
                .AddNrqItem(Instance.BindStyleText)
                .AddNrqItem(Instance.BindStyleValueType);
        }

        /// <summary>
        /// CSSText is read-write through the getter and setter pair below.
        /// </summary>
        internal void BindStyleText(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580447863))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<CssValue3, string>(Instance.GetStyleText, Instance.SetStyleText);
        }

        internal string GetStyleText(CssValue3 value)
        {
            return value.CSSText;
        }

        internal void SetStyleText(CssValue3 value, string text)
        {
            value.CSSText = text;
        }

        /// <summary>
        /// The getter is an inline lambda instead of an Instance method, the only getter here not
        /// routed through Instance; the ushort column matches CSSValueType.
        /// </summary>
        internal void BindStyleValueType(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580447749))
                .WithValueDatum(MessageSchema.UshortColumn)
                .WithGetter<CssValue3, ushort>(value => value.CSSValueType);
        }

        /// <summary>
        /// Attaches to SchemaSlot015 with one string check ahead of the factory, and that string
        /// becomes the constructor argument of the CustomEvent.
        /// </summary>
        internal void BindParsedUrl(DelegateBinder.Builder2 builder)
        {
            builder.Attach(MessageSchema.SchemaSlot015)
                .AddCheck(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
                .Bind<string, CustomEvent>(Instance.CreateParsedUrl);
        }

        /// <summary>
        /// The string is passed straight to the CustomEvent constructor with no checks of its own.
        /// </summary>
        internal CustomEvent CreateParsedUrl(string type)
        {
            return new CustomEvent(type);
        }

        /// <summary>
        /// Uses the object column because Detail is typed object and can hold any value.
        /// </summary>
        internal void BindErrorDetail(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580447778))
                .WithValueDatum(MessageSchema.ObjectColumn)
                .WithGetter<CustomEvent, object>(Instance.GetErrorDetail);
        }

        internal object GetErrorDetail(CustomEvent customEvent)
        {
            return customEvent.Detail;
        }

        /// <summary>
        /// Four rules in the order the handler forwards them to initCustomEvent: type, two bools,
        /// then detail. The last rule shares its name key with BindErrorDetail, so the argument and
        /// the readable property have the same name. No WithOption, because the handler returns
        /// void.
        /// </summary>
        internal void BindErrorCall(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580447793))
                .AddRule(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
                .AddRule(StringDecoder2.GetString(1580447967), MessageSchema.BoolColumn, false)
                .AddRule(StringDecoder2.GetString(1580447981), MessageSchema.BoolColumn, false)
                .AddRule(StringDecoder2.GetString(1580447778), MessageSchema.ObjectColumn, false)
                .WithHandler<CustomEvent, string, bool, bool, object>(Instance.InvokeErrorCall);
        }

        /// <summary>
        /// Forwards all four arguments unchanged and in order to initCustomEvent.
        /// </summary>
        internal void InvokeErrorCall(CustomEvent customEvent, string type, bool bubbles, bool cancelable, object detail)
        {
            customEvent.initCustomEvent(type, bubbles, cancelable, detail);
        }

        /// <summary>
        /// The returned IDomImplementation is typed by SchemaSlot021 rather than a primitive
        /// column.
        /// </summary>
        internal void BindImplementation(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580447996))
                .WithValueDatum(MessageSchema.SchemaSlot021)
                .WithGetter<DomDocument, IDomImplementation>(Instance.GetImplementation);
        }

        internal IDomImplementation GetImplementation(DomDocument document)
        {
            return document.Implementation;
        }

        /// <summary>
        /// Returns the document's LocationProxy as it is, with no wrapping.
        /// </summary>
        internal LocationProxy GetLocation(DomDocument document)
        {
            return document.Location;
        }

        internal void BindDocumentUri(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580447896))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<DomDocument, string>(Instance.GetDocumentUri);
        }

        internal string GetDocumentUri(DomDocument document)
        {
            return document.DocumentURI;
        }

        /// <summary>
        /// CharacterSet, Charset and InputEncoding are three separate read-only string properties
        /// with distinct name keys, each reading its own DomDocument member.
        /// </summary>
        internal void BindCharacterSet(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580447929))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<DomDocument, string>(Instance.GetCharacterSet);
        }

        internal string GetCharacterSet(DomDocument document)
        {
            return document.CharacterSet;
        }

        internal void BindCharset(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580725533))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<DomDocument, string>(Instance.GetCharset);
        }

        internal string GetCharset(DomDocument document)
        {
            return document.Charset;
        }

        internal void BindInputEncoding(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580448586))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<DomDocument, string>(Instance.GetInputEncoding);
        }

        internal string GetInputEncoding(DomDocument document)
        {
            return document.InputEncoding;
        }

        /// <summary>
        /// This name key is also used for the third argument of the blob slice binding.
        /// </summary>
        internal void BindContentType(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580448143))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<DomDocument, string>(Instance.GetContentType);
        }

        internal string GetContentType(DomDocument document)
        {
            return document.ContentType;
        }

        internal void BindReadyState(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580448598))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<DomDocument, string>(Instance.GetReadyState);
        }

        internal string GetReadyState(DomDocument document)
        {
            return document.ReadyState;
        }

        internal DocumentTypeNode GetDoctype(DomDocument document)
        {
            return document.Doctype;
        }

        /// <summary>
        /// Shares SchemaSlot028 with the attribute owner element, as both getters return Element6.
        /// </summary>
        internal void BindDocumentElement(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580448609))
                .WithValueDatum(MessageSchema.SchemaSlot028)
                .WithGetter<DomDocument, Element6>(Instance.GetDocumentElement);
        }

        internal Element6 GetDocumentElement(DomDocument document)
        {
            return document.DocumentElement;
        }

        /// <summary>
        /// XmlStandalone is the only DomDocument property in this group that is bound with a
        /// setter.
        /// </summary>
        internal void BindXmlStandalone(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580448527))
                .WithValueDatum(MessageSchema.BoolColumn)
                .WithAccessors<DomDocument, bool>(Instance.GetXmlStandalone, Instance.SetXmlStandalone);
        }

        internal bool GetXmlStandalone(DomDocument document)
        {
            return document.XmlStandalone;
        }

        /// <summary>
        /// Assigns the bool directly; any checks on the new value are DomDocument's own.
        /// </summary>
        internal void SetXmlStandalone(DomDocument document, bool standalone)
        {
            document.XmlStandalone = standalone;
        }
    }
}
