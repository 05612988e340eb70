/*
 * Registers script-facing members for three host types through builder objects: an int-indexed
 * byte accessor on Uint8ClampedArray, the Url string parts plus its origin, search parameters and
 * a string-producing function, and constructors and read-only delta properties for WheelEvent.
 * Each Configure method names its builder with a value from StringDecoder2, sets a value type from
 * MessageSchema, then attaches delegates that forward straight to the wrapped object. The
 * delegates are created lazily and stored in fields on first use, so later configuration runs
 * reuse the same delegate objects. ConfigureUrlParts chains the Url configurers onto one node
 * builder in a fixed order.
 */
using System;
using System.Collections.Generic;

internal sealed partial class DomBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        internal void ConfigureBytes(PropertyDefinition.Builder2 builder)
        {
            // The value datum is ByteColumn but the initial value datum is IntColumn; they are set
            // by separate calls, so changing one leaves the other as it is.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580670141)).WithValueDatum(MessageSchema.ByteColumn).WithInitialValueDatum(MessageSchema.IntColumn);
            // The ??= style assignment builds the delegate only while the field is null, so the
            // first call stores it and every later call hands the builder that same object; the
            // setter on the next line follows the same pattern.
            Func<Uint8ClampedArray, int, byte> getter = ByteGetter ?? (ByteGetter = Instance.ReadByte);
            Action<Uint8ClampedArray, int, byte> setter = ByteSetter ?? (ByteSetter = Instance.WriteByte);
            // The three generic arguments (target, index, element) match the signatures of
            // ReadByte and WriteByte, which makes this an int-indexed accessor rather than a plain
            // property.
            property.WithAccessors<Uint8ClampedArray, int, byte>(getter, setter);
        }

        /// <summary>
        /// No range check is done here; the Uint8ClampedArray indexer decides what an out-of-range
        /// index does.
        /// </summary>
        internal byte ReadByte(Uint8ClampedArray array, int index)
        {
            return array[index];
        }

        /// <summary>
        /// The value is already a byte, so it lies in 0 to 255 and this method stores it without
        /// clamping or conversion.
        /// </summary>
        internal void WriteByte(Uint8ClampedArray array, int index, byte value)
        {
            array[index] = value;
        }

        internal void ConfigureUrlParts(NodeDefinition.Builder2 builder)
        {
            // Items are appended in the order written, so reordering these calls changes the order
            // in which they reach the builder. The hostname and search configurers are inline
            // lambdas that are not cached, so each run of this method makes new delegates for
            // them, while the getters and setters inside them are still cached. AddJgzItem takes
            // the FunctionBinding configurer, unlike the property configurers passed to
            // AddNrqItem.
            builder.SetType<Url>(10)
                .AddNrqItem(bsra ?? (bsra = Instance.ConfigureOrigin))
                .AddNrqItem(UsernameConfigurer ?? (UsernameConfigurer = Instance.ConfigureUsername))
                .AddNrqItem(PasswordConfigurer ?? (PasswordConfigurer = Instance.ConfigurePassword))
                .AddNrqItem(ProtocolConfigurer ?? (ProtocolConfigurer = property =>
                {
                    // This lambda is cached in ProtocolConfigurer, so its body runs each time the
                    // builder invokes it, and each run reuses the stored protocol getter and
                    // setter.
                    PropertyDefinition.Builder2 named = property.WithName(StringDecoder2.GetString(1580438527)).WithValueDatum(MessageSchema.StringColumn);
                    Func<Url, string> getter = ProtocolGetter ?? (ProtocolGetter = Instance.GetProtocol);
                    Action<Url, string> setter = ProtocolSetter ?? (ProtocolSetter = Instance.SetProtocol);
                    named.WithAccessors<Url, string>(getter, setter);
                }))
                .AddNrqItem(HostConfigurer ?? (HostConfigurer = Instance.ConfigureHost))
                .AddNrqItem(property =>
                {
                    PropertyDefinition.Builder2 named = property.WithName(StringDecoder2.GetString(1580438401)).WithValueDatum(MessageSchema.StringColumn);
                    Func<Url, string> getter = HostnameGetter ?? (HostnameGetter = Instance.GetHostname);
                    // The setter is an inline lambda rather than a method on Instance; it is
                    // cached in HostnameSetter in the same way.
                    Action<Url, string> setter = HostnameSetter ?? (HostnameSetter = (url, value) => url.Hostname = value);
                    named.WithAccessors<Url, string>(getter, setter);
                })
                .AddNrqItem(PortConfigurer ?? (PortConfigurer = Instance.ConfigurePort))
                .AddNrqItem(PathnameConfigurer ?? (PathnameConfigurer = Instance.ConfigurePathname))
                .AddNrqItem(property =>
                {
                    PropertyDefinition.Builder2 named = property.WithName(StringDecoder2.GetString(1580438456)).WithValueDatum(MessageSchema.StringColumn);
                    Func<Url, string> getter = SearchGetter ?? (SearchGetter = Instance.GetSearch);
                    Action<Url, string> setter = SearchSetter ?? (SearchSetter = Instance.SetSearch);
                    named.WithAccessors<Url, string>(getter, setter);
                })
                .AddNrqItem(HashConfigurer ?? (HashConfigurer = Instance.ConfigureHash))
                .AddNrqItem(SearchParamsConfigurer ?? (SearchParamsConfigurer = Instance.ConfigureSearchParams))
                .AddNrqItem(HrefConfigurer ?? (HrefConfigurer = Instance.ConfigureHref))
                .AddJgzItem(bssi ?? (bssi = Instance.ConfigureStringValue));
        }

        internal void ConfigureOrigin(PropertyDefinition.Builder2 builder)
        {
            // Only a getter is attached, so origin can be read through the binding but not
            // assigned.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580447914)).WithValueDatum(MessageSchema.StringColumn);
            Func<Url, string> getter = OriginGetter ?? (OriginGetter = Instance.GetOrigin);
            property.WithGetter<Url, string>(getter);
        }

        internal string GetOrigin(Url url)
        {
            return url.Origin;
        }

        internal void ConfigureUsername(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580439706)).WithValueDatum(MessageSchema.StringColumn);
            // These lambdas capture nothing, yet they are still stored in fields, so repeated
            // calls share one delegate each.
            Func<Url, string> getter = UsernameGetter ?? (UsernameGetter = url => url.Username);
            Action<Url, string> setter = UsernameSetter ?? (UsernameSetter = (url, value) => url.Username = value);
            property.WithAccessors<Url, string>(getter, setter);
        }

        internal void ConfigurePassword(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580472800)).WithValueDatum(MessageSchema.StringColumn);
            Func<Url, string> getter = bsre ?? (bsre = Instance.GetPassword);
            Action<Url, string> setter = PasswordSetter ?? (PasswordSetter = Instance.SetPassword);
            property.WithAccessors<Url, string>(getter, setter);
        }

        internal string GetPassword(Url url)
        {
            return url.Password;
        }

        internal void SetPassword(Url url, string value)
        {
            url.Password = value;
        }

        internal string GetProtocol(Url url)
        {
            return url.Protocol;
        }

        internal void SetProtocol(Url url, string value)
        {
            url.Protocol = value;
        }

        internal void ConfigureHost(PropertyDefinition.Builder2 builder)
        {
            // Host and hostname are registered as separate properties, each with its own getter
            // and setter forwarding to the matching Url member.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438412)).WithValueDatum(MessageSchema.StringColumn);
            Func<Url, string> getter = HostGetter ?? (HostGetter = url => url.Host);
            Action<Url, string> setter = HostSetter ?? (HostSetter = (url, value) => url.Host = value);
            property.WithAccessors<Url, string>(getter, setter);
        }

        internal string GetHostname(Url url)
        {
            return url.Hostname;
        }

        internal void ConfigurePort(PropertyDefinition.Builder2 builder)
        {
            // The port is carried as a string on both sides, matching StringColumn; no numeric
            // conversion happens here.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438422)).WithValueDatum(MessageSchema.StringColumn);
            Func<Url, string> getter = PortGetter ?? (PortGetter = Instance.GetPort);
            Action<Url, string> setter = PortSetter ?? (PortSetter = (url, value) => url.Port = value);
            property.WithAccessors<Url, string>(getter, setter);
        }

        internal string GetPort(Url url)
        {
            return url.Port;
        }

        internal void ConfigurePathname(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438443)).WithValueDatum(MessageSchema.StringColumn);
            Func<Url, string> getter = PathnameGetter ?? (PathnameGetter = Instance.GetPathname);
            Action<Url, string> setter = PathnameSetter ?? (PathnameSetter = Instance.SetPathname);
            property.WithAccessors<Url, string>(getter, setter);
        }

        internal string GetPathname(Url url)
        {
            return url.Pathname;
        }

        internal void SetPathname(Url url, string value)
        {
            url.Pathname = value;
        }

        internal string GetSearch(Url url)
        {
            return url.Search;
        }

        internal void SetSearch(Url url, string value)
        {
            url.Search = value;
        }

        internal void ConfigureHash(PropertyDefinition.Builder2 builder)
        {
            // The setter is cached in bssa, and the getter in HashGetter.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438095)).WithValueDatum(MessageSchema.StringColumn);
            Func<Url, string> getter = HashGetter ?? (HashGetter = Instance.GetHash);
            Action<Url, string> setter = bssa ?? (bssa = Instance.SetHash);
            property.WithAccessors<Url, string>(getter, setter);
        }

        internal string GetHash(Url url)
        {
            return url.Hash;
        }

        internal void SetHash(Url url, string value)
        {
            url.Hash = value;
        }

        internal void ConfigureSearchParams(PropertyDefinition.Builder2 builder)
        {
            // Uses SchemaSlot098 instead of StringColumn because the getter returns a
            // UrlSearchParams object; with no setter, the object can be read and used but the
            // property cannot be replaced through the binding.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580439723)).WithValueDatum(MessageSchema.SchemaSlot098);
            Func<Url, UrlSearchParams> getter = SearchParamsGetter ?? (SearchParamsGetter = Instance.GetSearchParams);
            property.WithGetter<Url, UrlSearchParams>(getter);
        }

        internal UrlSearchParams GetSearchParams(Url url)
        {
            return url.SearchParams;
        }

        internal void ConfigureHref(PropertyDefinition.Builder2 builder)
        {
            // The getter is cached in bsse and the setter in HrefSetter; both forward to Url.Href.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580670134)).WithValueDatum(MessageSchema.StringColumn);
            Func<Url, string> getter = bsse ?? (bsse = Instance.GetHref);
            Action<Url, string> setter = HrefSetter ?? (HrefSetter = Instance.SetHref);
            property.WithAccessors<Url, string>(getter, setter);
        }

        internal string GetHref(Url url)
        {
            return url.Href;
        }

        internal void SetHref(Url url, string value)
        {
            url.Href = value;
        }

        internal void ConfigureStringValue(FunctionBinding.Builder2 builder)
        {
            // Registered as a function, not a property: StringColumn is passed through WithOption,
            // and the handler receives the Url and returns url.ToJsonText().
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580439732)).WithOption(MessageSchema.StringColumn);
            Func<Url, string> handler = StringGetter ?? (StringGetter = url => url.ToJsonText());
            function.WithHandler<Url, string>(handler);
        }

        internal void ConfigureFromString(DelegateBinder.Builder2 builder)
        {
            // Attach ties this constructor form to SchemaSlot099, and the single AddCheck declares
            // one string argument, so the bound factory takes that string and returns a new
            // WheelEvent.
            DelegateBinder.Builder2 binder = builder.Attach(MessageSchema.SchemaSlot099).AddCheck(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false);
            Func<string, WheelEvent> factory = UrlFactory ?? (UrlFactory = Instance.CreateFromString);
            binder.Bind<string, WheelEvent>(factory);
        }

        internal WheelEvent CreateFromString(string type)
        {
            return new WheelEvent(type);
        }

        internal void ConfigureFromStringWithOptions(DelegateBinder.Builder2 builder)
        {
            // Same as ConfigureFromString with a second, dictionary-typed check appended; the
            // checks are in the same order as the factory parameters (string, then dictionary),
            // and the two must stay aligned.
            DelegateBinder.Builder2 binder = builder.Attach(MessageSchema.SchemaSlot099).AddCheck(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false).AddCheck(StringDecoder2.GetString(1580447766), MessageSchema.DictionaryColumn, false);
            Func<string, IDictionary<string, object>, WheelEvent> factory = UrlFactoryWithOptions ?? (UrlFactoryWithOptions = Instance.CreateFromStringWithOptions);
            binder.Bind<string, IDictionary<string, object>, WheelEvent>(factory);
        }

        internal WheelEvent CreateFromStringWithOptions(string type, IDictionary<string, object> options)
        {
            // The options dictionary is passed to the WheelEvent constructor as received, without
            // being read or changed here.
            return new WheelEvent(type, options);
        }

        internal void ConfigureDeltaX(PropertyDefinition.Builder2 builder)
        {
            // Read-only double property: only a getter is attached, cached in bsso.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580440395)).WithValueDatum(MessageSchema.DoubleColumn);
            Func<WheelEvent, double> getter = bsso ?? (bsso = Instance.GetDeltaX);
            property.WithGetter<WheelEvent, double>(getter);
        }

        internal double GetDeltaX(WheelEvent wheelEvent)
        {
            return wheelEvent.DeltaX;
        }

        internal void ConfigureDeltaY(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580440414)).WithValueDatum(MessageSchema.DoubleColumn);
            // Uses an inline lambda instead of an Instance method, cached in DeltaYGetter; the
            // result is the same read-only double as delta X.
            Func<WheelEvent, double> getter = DeltaYGetter ?? (DeltaYGetter = wheelEvent => wheelEvent.DeltaY);
            property.WithGetter<WheelEvent, double>(getter);
        }

        internal double GetDeltaZ(WheelEvent wheelEvent)
        {
            // Forwards DeltaZ as a double, in the same way GetDeltaX forwards DeltaX.
            return wheelEvent.DeltaZ;
        }

        internal void ConfigureDeltaMode(PropertyDefinition.Builder2 builder)
        {
            // UlongColumn matches the ulong type of GetDeltaMode; the datum and the getter's
            // generic type argument are kept in agreement, and only a getter is attached.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580440416)).WithValueDatum(MessageSchema.UlongColumn);
            Func<WheelEvent, ulong> getter = bssu ?? (bssu = Instance.GetDeltaMode);
            property.WithGetter<WheelEvent, ulong>(getter);
        }

        internal ulong GetDeltaMode(WheelEvent wheelEvent)
        {
            return wheelEvent.DeltaMode;
        }
    }
}
