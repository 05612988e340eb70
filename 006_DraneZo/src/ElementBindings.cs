/*
 * Defines, through a builder API, how an anchor element's members appear as named properties. A
 * single shared handler object supplies one binder method per property. Each binder sets the
 * property name from a decoded string, picks a value column from MessageSchema, and attaches a
 * getter and, for writable members, a setter that forwards straight to the matching AnchorElement
 * member. BindLinkHandlers declares the element type under the shared HTML element parent and
 * passes all binders to the builder as delegates.
 */
using System;

internal sealed partial class ElementBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Shared handler used by every registration in this class. The delegates below are taken
        /// from Instance rather than this, so they all point at this one object whichever instance
        /// runs the Bind methods.
        /// </summary>
        public static readonly ElementBindings.BindingHandlers Instance = new ElementBindings.BindingHandlers();

        /// <summary>
        /// Declares the selector type with the same numeric argument 10 and HTML element parent as
        /// the anchor element in BindLinkHandlers, but attaches no property binders to it.
        /// </summary>
        internal void ApplyRootRules(NodeDefinition.Builder2 builder)
        {
            builder.SetType<AnchorSelector>(10).WithParent(SharedKeys.HtmlElementDefinition);
        }

        /// <summary>
        /// Declares the anchor element type and chains its member registrations. Each AddNrqItem
        /// call passes a binder delegate that receives a PropertyDefinition.Builder2. The calls
        /// return the builder, so the whole list is one expression in the order written.
        /// </summary>
        internal void BindLinkHandlers(NodeDefinition.Builder2 builder)
        {
            builder.SetType<AnchorElement>(10).WithParent(SharedKeys.HtmlElementDefinition)
                .AddNrqItem(Instance.BindRelList)
                .AddNrqItem(Instance.BindAccessKey)
                .AddNrqItem(Instance.BindCharset)
                .AddNrqItem(Instance.BindCoords)
                .AddNrqItem(Instance.BindHref)
                .AddNrqItem(Instance.BindHreflang)
                .AddNrqItem(Instance.BindName)
                .AddNrqItem(Instance.BindRel)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580461540)).WithValue(MessageSchema.StringColumn)
                    .WithAccessors<AnchorElement, string>(Instance.GetRev, Instance.SetRev))
                .AddNrqItem(Instance.BindShape)
                .AddNrqItem(Instance.BindTabIndex)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580434782)).WithValue(MessageSchema.StringColumn)
                    .WithAccessors<AnchorElement, string>(Instance.GetTarget, Instance.SetTarget))
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.StringColumn)
                    .WithAccessors<AnchorElement, string>(Instance.GetLinkType, Instance.SetLinkType))
                .AddNrqItem(Instance.BindOrigin)
                .AddNrqItem(Instance.BindProtocol)
                .AddNrqItem(Instance.BindUsername)
                .AddNrqItem(Instance.BindPassword)
                .AddNrqItem(Instance.BindHost)
                .AddNrqItem(Instance.BindHostname)
                .AddNrqItem(Instance.BindPort)
                .AddNrqItem(Instance.BindPathname)
                .AddNrqItem(Instance.BindSearch)
                .AddNrqItem(Instance.BindHash)
                .AddJgzItem(Instance.BindSnapshot)
                .AddJgzItem(Instance.BindEvict);
        }

        /// <summary>
        /// Registers a getter only, so this definition gives no way to assign the value. It uses
        /// SchemaSlot026 rather than StringColumn, to match the TokenList type that GetRelList
        /// returns.
        /// </summary>
        internal void BindRelList(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580461352)).WithValue(MessageSchema.SchemaSlot026)
                .WithGetter<AnchorElement, TokenList>(Instance.GetRelList);
        }

        internal TokenList GetRelList(AnchorElement element)
        {
            return element.RelList;
        }

        /// <summary>
        /// This is the usual read-write pattern for the remaining binders: decoded name,
        /// StringColumn, then WithAccessors with the element type and value type as generic
        /// arguments, and a named getter and setter.
        /// </summary>
        internal void BindAccessKey(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580461374)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(Instance.GetAccessKey, Instance.SetAccessKey);
        }

        internal string GetAccessKey(AnchorElement element)
        {
            return element.AccessKey;
        }

        /// <summary>
        /// Assigns the incoming value to the element as is. Any checking or normalising is left to
        /// the AnchorElement property itself.
        /// </summary>
        internal void SetAccessKey(AnchorElement element, string value)
        {
            element.AccessKey = value;
        }

        internal void BindCharset(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580725533)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(Instance.GetCharset, Instance.SetCharset);
        }

        internal string GetCharset(AnchorElement element)
        {
            return element.Charset;
        }

        internal void SetCharset(AnchorElement element, string value)
        {
            element.Charset = value;
        }

        internal void BindCoords(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580461518)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(Instance.GetCoords, Instance.SetCoords);
        }

        internal string GetCoords(AnchorElement element)
        {
            return element.Coords;
        }

        internal void SetCoords(AnchorElement element, string value)
        {
            element.Coords = value;
        }

        /// <summary>
        /// Same read-write string pattern. GetHref and SetHref forward directly to the element's
        /// Href member.
        /// </summary>
        internal void BindHref(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580670134)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(Instance.GetHref, Instance.SetHref);
        }

        internal string GetHref(AnchorElement element)
        {
            return element.Href;
        }

        internal void SetHref(AnchorElement element, string value)
        {
            element.Href = value;
        }

        internal void BindHreflang(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580461533)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(Instance.GetHreflang, Instance.SetHreflang);
        }

        internal string GetHreflang(AnchorElement element)
        {
            return element.Hreflang;
        }

        internal void SetHreflang(AnchorElement element, string value)
        {
            element.Hreflang = value;
        }

        internal void BindName(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580696750)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(Instance.GetName, Instance.SetName);
        }

        internal string GetName(AnchorElement element)
        {
            return element.Name;
        }

        internal void SetName(AnchorElement element, string value)
        {
            element.Name = value;
        }

        /// <summary>
        /// Rel is bound as a plain string here, separately from the TokenList exposed by
        /// BindRelList, so both views of the element's data are registered.
        /// </summary>
        internal void BindRel(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580461522)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(Instance.GetRel, Instance.SetRel);
        }

        internal string GetRel(AnchorElement element)
        {
            return element.Rel;
        }

        internal void SetRel(AnchorElement element, string value)
        {
            element.Rel = value;
        }

        /// <summary>
        /// This accessor pair has no Bind method of its own. It is used only by the inline binder
        /// in BindLinkHandlers.
        /// </summary>
        internal string GetRev(AnchorElement element)
        {
            return element.Rev;
        }

        internal void SetRev(AnchorElement element, string value)
        {
            element.Rev = value;
        }

        internal void BindShape(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580671371)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(Instance.GetShape, Instance.SetShape);
        }

        internal string GetShape(AnchorElement element)
        {
            return element.Shape;
        }

        internal void SetShape(AnchorElement element, string value)
        {
            element.Shape = value;
        }

        /// <summary>
        /// The only binder that uses IntColumn. The WithAccessors generic arguments change to int
        /// so that they match GetTabIndex and SetTabIndex.
        /// </summary>
        internal void BindTabIndex(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580461566)).WithValue(MessageSchema.IntColumn)
                .WithAccessors<AnchorElement, int>(Instance.GetTabIndex, Instance.SetTabIndex);
        }

        internal int GetTabIndex(AnchorElement element)
        {
            return element.TabIndex;
        }

        internal void SetTabIndex(AnchorElement element, int value)
        {
            element.TabIndex = value;
        }

        /// <summary>
        /// Used only by the inline binder in BindLinkHandlers.
        /// </summary>
        internal string GetTarget(AnchorElement element)
        {
            return element.Target;
        }

        internal void SetTarget(AnchorElement element, string value)
        {
            element.Target = value;
        }

        /// <summary>
        /// The method name differs from the member it forwards to: the value comes from
        /// element.Type.
        /// </summary>
        internal string GetLinkType(AnchorElement element)
        {
            return element.Type;
        }

        internal void SetLinkType(AnchorElement element, string value)
        {
            element.Type = value;
        }

        /// <summary>
        /// Getter only. No setter is registered, so through this definition Origin can be read but
        /// not assigned.
        /// </summary>
        internal void BindOrigin(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580447914)).WithValue(MessageSchema.StringColumn)
                .WithGetter<AnchorElement, string>(Instance.GetOrigin);
        }

        internal string GetOrigin(AnchorElement element)
        {
            return element.Origin;
        }

        /// <summary>
        /// The getter is an inline lambda that reads Protocol directly, while the setter goes
        /// through the named SetProtocol. Username, Host, Port and Pathname are bound in this same
        /// mixed form.
        /// </summary>
        internal void BindProtocol(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580438527)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(element => element.Protocol, Instance.SetProtocol);
        }

        internal void SetProtocol(AnchorElement element, string value)
        {
            element.Protocol = value;
        }

        /// <summary>
        /// Same mixed form: a lambda reads Username, and SetUsername writes it.
        /// </summary>
        internal void BindUsername(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580439706)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(element => element.Username, Instance.SetUsername);
        }

        internal void SetUsername(AnchorElement element, string value)
        {
            element.Username = value;
        }

        /// <summary>
        /// Unlike the mixed form above, Password uses a named getter and a named setter.
        /// </summary>
        internal void BindPassword(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580472800)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(Instance.GetPassword, Instance.SetPassword);
        }

        internal string GetPassword(AnchorElement element)
        {
            return element.Password;
        }

        internal void SetPassword(AnchorElement element, string value)
        {
            element.Password = value;
        }

        /// <summary>
        /// Host uses a lambda getter and a named setter. The separate Hostname binder below uses
        /// named methods for both accessors.
        /// </summary>
        internal void BindHost(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580438412)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(element => element.Host, Instance.SetHost);
        }

        internal void SetHost(AnchorElement element, string value)
        {
            element.Host = value;
        }

        /// <summary>
        /// Both accessors are named methods, and they forward straight to the element's Hostname
        /// member.
        /// </summary>
        internal void BindHostname(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580438401)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(Instance.GetHostname, Instance.SetHostname);
        }

        internal string GetHostname(AnchorElement element)
        {
            return element.Hostname;
        }

        internal void SetHostname(AnchorElement element, string value)
        {
            element.Hostname = value;
        }

        /// <summary>
        /// Port is bound with StringColumn and string accessors, not as an int like TabIndex, so
        /// any port value passes through as text.
        /// </summary>
        internal void BindPort(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580438422)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(element => element.Port, Instance.SetPort);
        }

        internal void SetPort(AnchorElement element, string value)
        {
            element.Port = value;
        }

        /// <summary>
        /// Same mixed form: a lambda getter reads Pathname, and SetPathname writes it.
        /// </summary>
        internal void BindPathname(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580438443)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(element => element.Pathname, Instance.SetPathname);
        }

        internal void SetPathname(AnchorElement element, string value)
        {
            element.Pathname = value;
        }

        /// <summary>
        /// Read-write string binder. Its getter, GetSearch, follows below.
        /// </summary>
        internal void BindSearch(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580438456)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<AnchorElement, string>(Instance.GetSearch, Instance.SetSearch);
        }

        /// <summary>
        /// Returns the element's Search member with no conversion.
        /// </summary>
        internal string GetSearch(AnchorElement element)
        {
            return element.Search;
        }
    }
}
