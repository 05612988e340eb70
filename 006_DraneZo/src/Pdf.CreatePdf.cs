/*
 * Gathers small nested helper types. Factory methods hand their arguments to a binding type's
 * Create method and return an IDisposable. Catalog classes build static named items from
 * StringLookup keys, and some of those items get a default property and are sealed. A helper
 * decodes base64 text split into parts. A filter parser splits an expression into function-call
 * tokens and sends each argument to a value parser picked by a numeric kind. No state is shared
 * between these types except the static instances, which are created when each type is
 * initialized.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Factories that create disposable bindings.
/// </summary>
internal static class BindingRegistry {
    
    /// <summary>
    /// Each method passes its arguments unchanged to the matching binding type's Create and returns
    /// that result. Nothing is checked here, so null handling is left to Create.
    /// </summary>
    internal static class PairedBindingFactories {
        
        /// <summary>
        /// Passes the owner and the object/Descriptor tuple to PairBinding.Create as they are,
        /// without unpacking the tuple.
        /// </summary>
        public static IDisposable BindPair(object owner, Tuple<object, Descriptor> pair) {
            return PairBinding.Create(owner, pair);
        }
        
        public static IDisposable BindFlag(Context context, bool flag) {
            return FlagBinding.Create(context, flag);
        }
    }
    
    /// <summary>
    /// Same forwarding pattern as the factories above, for bindings built from a provider, a memory
    /// stream, a tuple list or a registration of functions.
    /// </summary>
    internal static class ProviderBindingFactories {
        
        /// <summary>
        /// The callback selector is passed on as is; it is not called here.
        /// </summary>
        public static IDisposable BindWithCallback(Context context, Provider provider, Selector<Request, Response> callback) {
            return CallbackBinding.Create(context, provider, callback);
        }
        
        public static IDisposable BindMemoryStream(Context context, MemoryStream stream) {
            return MemoryStreamBinding.Create(context, stream);
        }
        
        public static IDisposable BindTupleList(Context context, List<Tuple<string, Payload, string>> items) {
            return TupleListBinding.Create(context, items);
        }
        
        public static IDisposable BindFunctionSet(Registration<Node, Options, Func<Node, Options, Result>> registration) {
            return FunctionSetBinding.Create(registration);
        }
    }
    
    /// <summary>
    /// Forwarding factories for stream, reader, table and predicate bindings. Each one returns the
    /// Create result unchanged.
    /// </summary>
    internal static class StreamBindingFactories {
        
        public static IDisposable BindStream(Context context, Stream stream) {
            return StreamBinding.Create(context, stream);
        }
        
        public static IDisposable BindByteReader(Descriptor descriptor, ByteSource<Source, Segment, Header, byte[]> reader) {
            return ByteReaderBinding.Create(descriptor, reader);
        }
        
        /// <summary>
        /// Takes the same arguments as BindAlternateStream below, but the two forward to different
        /// binding types.
        /// </summary>
        public static IDisposable BindFlaggedStream(Context context, Descriptor descriptor, Stream stream, bool flag) {
            return FlaggedStreamBinding.Create(context, descriptor, stream, flag);
        }
        
        public static IDisposable BindAlternateStream(Context context, Descriptor descriptor, Stream stream, bool flag) {
            return AlternateStreamBinding.Create(context, descriptor, stream, flag);
        }
        
        public static IDisposable BindUintTable(Selector<uint, object> selector) {
            return UintTableBinding.Create(selector);
        }
        
        public static IDisposable BindBoolUintArray(Selector<bool, uint[]> selector, object state) {
            return BoolUintArrayBinding.Create(selector, state);
        }
        
        public static IDisposable BindCountedFlag(bool flag, int count, Descriptor descriptor) {
            return CountedFlagBinding.Create(flag, count, descriptor);
        }
        
        public static IDisposable BindXnpPredicate(Selector<Element, bool> predicate) {
            return PredicateBinding.Create(predicate);
        }
        
        public static IDisposable BindXnpAlternate(Selector<Element, bool> predicate) {
            return AlternatePredicateBinding.Create(predicate);
        }
    }
}

/// <summary>
/// Holds a pair of strings.
/// </summary>
internal sealed class StringPairHolder {
    
    /// <summary>
    /// Both fields are readonly and are set only by the constructor. As with any struct,
    /// default(StringPair) leaves both of them null.
    /// </summary>
    internal struct StringPair {
        
        internal readonly string First;
        
        internal readonly string Second;
        
        internal StringPair(string first, string second) {
            First = first;
            Second = second;
        }
    }
}

/// <summary>
/// Provides parameterized requests.
/// </summary>
internal sealed partial class RequestProvider : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat, ILocalizable {
    
    public sealed partial class ParameterizedRequest : NamedItem, RequestProvider.IRequest, IPaperSizeSource, IPrintable {
        
        /// <summary>
        /// Holds the two lookup keys that the three factories below use as property names, in the
        /// same order: the first key for the first argument and the second for the second.
        /// </summary>
        private static readonly string[] ParameterNames = new string[] { StringLookup.Get(-1128112410), StringLookup.Get(-1128112501) };
        
        /// <summary>
        /// Builds a request named by its own key and adds two integer properties. Example:
        /// CreateRangeRequest(3, 7) gives the first name the value 3 and the second the value 7. No
        /// ValueArgument entries are attached.
        /// </summary>
        public static ParameterizedRequest CreateRangeRequest(int first, int second) {
            ParameterizedRequest request = new ParameterizedRequest(StringLookup.Get(-1128112468));
            request.AddProperties(new PropertyEntry[] {
                new NamedValue(StringLookup.Get(-1128112410), new IntegerValue(first), Array.Empty<ValueArgument>()),
                new NamedValue(StringLookup.Get(-1128112501), new IntegerValue(second), Array.Empty<ValueArgument>())
            });
            return request;
        }
        
        /// <summary>
        /// Same as CreateRangeRequest except for the key that names the request. The property names
        /// and the order of the arguments are the same.
        /// </summary>
        public static ParameterizedRequest CreateBoundRequest(int first, int second) {
            ParameterizedRequest request = new ParameterizedRequest(StringLookup.Get(-1128113828));
            request.AddProperties(new PropertyEntry[] {
                new NamedValue(StringLookup.Get(-1128112410), new IntegerValue(first), Array.Empty<ValueArgument>()),
                new NamedValue(StringLookup.Get(-1128112501), new IntegerValue(second), Array.Empty<ValueArgument>())
            });
            return request;
        }
        
        /// <summary>
        /// The third variant of the same builder, which differs again only in the name key.
        /// </summary>
        public static ParameterizedRequest CreateSpanRequest(int first, int second) {
            ParameterizedRequest request = new ParameterizedRequest(StringLookup.Get(-1128113848));
            request.AddProperties(new PropertyEntry[] {
                new NamedValue(StringLookup.Get(-1128112410), new IntegerValue(first), Array.Empty<ValueArgument>()),
                new NamedValue(StringLookup.Get(-1128112501), new IntegerValue(second), Array.Empty<ValueArgument>())
            });
            return request;
        }
        
        /// <summary>
        /// Adds the given items to this instance instead of a copy, and returns the same instance
        /// so calls can be chained after one of the factories above. Nothing in this class seals
        /// the request.
        /// </summary>
        public ParameterizedRequest ApplyItems(RequestItem[] items) {
            AddProperties(items);
            return this;
        }
    }
}

/// <summary>
/// Bindings over boolean arrays.
/// </summary>
internal static class BoolBindings {
    
    internal static class BoolArrayBindings {
        
        /// <summary>
        /// Passes the registration straight to BoolArrayBinding.Create and returns its result.
        /// </summary>
        public static IDisposable BindBoolArray(Registration<int, bool, bool[]> registration) {
            return BoolArrayBinding.Create(registration);
        }
    }
}

/// <summary>
/// Holds messages.
/// </summary>
internal sealed partial class MessageHolder : HolderBase {
    
    /// <summary>
    /// Fluent builder: each call acts on the builder's Target, which comes from the base builder
    /// type.
    /// </summary>
    internal sealed class MessageBuilder : BuilderTypes.Builder<MessageHolder> {
        
        /// <summary>
        /// Passes the message to Target.AddMessage and returns this builder so several messages can
        /// be added in one chain.
        /// </summary>
        public MessageBuilder AddMessage(string message) {
            Target.AddMessage(message);
            return this;
        }
    }
}

/// <summary>
/// Holds a pair of names.
/// </summary>
internal sealed class NamePairHolder {
    
    /// <summary>
    /// Has the same shape as StringPair: two readonly strings set once in the constructor, and null
    /// in a default value.
    /// </summary>
    internal struct NamePair {
        
        internal readonly string Left;
        
        internal readonly string Right;
        
        internal NamePair(string left, string right) {
            Left = left;
            Right = right;
        }
    }
}

/// <summary>
/// Catalog of error kinds.
/// </summary>
internal sealed partial class SeverityCatalog : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat, ILocalizable {
    
    public sealed partial class ErrorKind : NamedItem {
        
        /// <summary>
        /// The five kinds are plain static fields, not readonly, and each is built from its own
        /// name key. FirstKind uses the same key as StaticDefinitions.DefaultDefinition.
        /// </summary>
        public static ErrorKind FirstKind = new ErrorKind(StringLookup.Get(-1128127741));
        
        public static ErrorKind SecondKind = new ErrorKind(StringLookup.Get(-1128118879));
        
        public static ErrorKind ThirdKind = new ErrorKind(StringLookup.Get(-1128119231));
        
        public static ErrorKind FourthKind = new ErrorKind(StringLookup.Get(-1128119200));
        
        public static ErrorKind FifthKind = new ErrorKind(StringLookup.Get(-1128119237));
    }
}

/// <summary>
/// Catalog of protocol messages.
/// </summary>
internal sealed partial class ProtocolMessages : ModelBase, IPaperCatalog, ISizeProvider, IPrintable {
    
    public sealed class ProtocolMessage : NamedItem {
        
        /// <summary>
        /// When withDefault is true, adds one text property under a fixed key before sealing. Seal
        /// runs in both cases, last, so the default property is in place before it.
        /// </summary>
        private ProtocolMessage(string name, bool withDefault = true) : base(name, Array.Empty<PropertyEntry>()) {
            if (withDefault) {
                AddProperties(new PropertyEntry[] { new NamedValue(StringLookup.Get(-1128121022), new TextValue(StringLookup.Get(-1128126812))) });
            }
            Seal();
        }
        
        /// <summary>
        /// ProtocolOne and ProtocolFive pass false and carry no default property. The three between
        /// them get it.
        /// </summary>
        public static readonly ProtocolMessage ProtocolOne = new ProtocolMessage(StringLookup.Get(-1128121082), false);
        
        /// <summary>
        /// The name keys and the default property key are the same ones StatusMessage uses, but the
        /// default text key is different.
        /// </summary>
        public static readonly ProtocolMessage ProtocolTwo = new ProtocolMessage(StringLookup.Get(-1128121036), true);
        
        public static readonly ProtocolMessage ProtocolThree = new ProtocolMessage(StringLookup.Get(-1128121056), true);
        
        public static readonly ProtocolMessage ProtocolFour = new ProtocolMessage(StringLookup.Get(-1128120884), true);
        
        public static readonly ProtocolMessage ProtocolFive = new ProtocolMessage(StringLookup.Get(-1128120839), false);
    }
}

/// <summary>
/// Decodes texts stored as base64 parts.
/// </summary>
internal sealed class StringDecoder {
    
    internal sealed class EncodedStrings {
        
        /// <summary>
        /// Each getter joins three looked-up parts and decodes them.
        /// </summary>
        public static string GetHeaderText() {
            return Decode(new string[] { StringLookup.Get(-1126481509), StringLookup.Get(-1126481531), StringLookup.Get(-1126481487) });
        }
        
        public static string GetFooterText() {
            return Decode(new string[] { StringLookup.Get(-1126481504), StringLookup.Get(-1126481844), StringLookup.Get(-1126481799) });
        }
        
        public static string GetTitleText() {
            return Decode(new string[] { StringLookup.Get(-1126481815), StringLookup.Get(-1126481898), StringLookup.Get(-1126481916) });
        }
        
        public static string GetCaptionText() {
            return Decode(new string[] { StringLookup.Get(-1126481866), StringLookup.Get(-1126481883), StringLookup.Get(-1126481708) });
        }
        
        /// <summary>
        /// Shares its first part key with GetCaptionText and differs only in the last two parts.
        /// </summary>
        public static string GetNoticeText() {
            return Decode(new string[] { StringLookup.Get(-1126481866), StringLookup.Get(-1126481721), StringLookup.Get(-1126481678) });
        }
        
        /// <summary>
        /// The parts are joined before decoding, so a split point may fall inside a base64 group.
        /// Only the joined string has to be valid base64, or Convert.FromBase64String throws
        /// FormatException. The decoded bytes are read as UTF-8.
        /// </summary>
        private static string Decode(string[] parts) {
            return Encoding.UTF8.GetString(Convert.FromBase64String(string.Concat(parts)));
        }
    }
}

/// <summary>
/// Holds constant names.
/// </summary>
internal sealed class ConstantHolder {
    
    internal static class ConstantValues {
        
        /// <summary>
        /// Four static readonly ConstantName instances, each wrapping the text found under its own
        /// lookup key.
        /// </summary>
        public static readonly ConstantName FirstValue = new ConstantName(StringLookup.Get(-1126613074));
        
        public static readonly ConstantName SecondValue = new ConstantName(StringLookup.Get(-1126609571));
        
        public static readonly ConstantName ThirdValue = new ConstantName(StringLookup.Get(-1126609538));
        
        public static readonly ConstantName FourthValue = new ConstantName(StringLookup.Get(-1126609566));
    }
}

/// <summary>
/// Catalog of status kinds.
/// </summary>
internal sealed partial class StatusCodes : ModelBase, IPaperCatalog, ISizeProvider, IPrintable {
    
    public sealed partial class StatusKind : NamedItem {
        
        /// <summary>
        /// Unlike the ErrorKind fields, these two kinds are readonly, so the references cannot be
        /// reassigned after type initialization.
        /// </summary>
        public static readonly StatusKind StateFirst = new StatusKind(StringLookup.Get(-1128123543));
        
        public static readonly StatusKind StateSecond = new StatusKind(StringLookup.Get(-1128123624));
    }
}

/// <summary>
/// Catalog of status messages.
/// </summary>
internal sealed partial class StatusMessages : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat {
    
    public sealed class StatusMessage : NamedItem {
        
        /// <summary>
        /// Works like the ProtocolMessage constructor: an optional single default property, then
        /// Seal. Only the default text key differs.
        /// </summary>
        private StatusMessage(string name, bool withDefault = true) : base(name, Array.Empty<PropertyEntry>()) {
            if (withDefault) {
                AddProperties(new PropertyEntry[] { new NamedValue(StringLookup.Get(-1128121022), new TextValue(StringLookup.Get(-1128120984))) });
            }
            Seal();
        }
        
        /// <summary>
        /// StatusOne and StatusFive skip the default property, and the other three include it. The
        /// name keys match ProtocolMessage's five instances one for one.
        /// </summary>
        public static StatusMessage StatusOne = new StatusMessage(StringLookup.Get(-1128121082), false);
        
        public static StatusMessage StatusTwo = new StatusMessage(StringLookup.Get(-1128121036), true);
        
        public static StatusMessage StatusThree = new StatusMessage(StringLookup.Get(-1128121056), true);
        
        public static StatusMessage StatusFour = new StatusMessage(StringLookup.Get(-1128120884), true);
        
        public static StatusMessage StatusFive = new StatusMessage(StringLookup.Get(-1128120839), false);
    }
}

/// <summary>
/// Formats message texts.
/// </summary>
internal static class MessageFormatting {
    
    internal static class MessageFormatter {
        
        /// <summary>
        /// Inserts the value into the looked-up format string at position zero. If that format
        /// string is malformed, string.Format throws FormatException.
        /// </summary>
        internal static string FormatQuoted(string value) {
            return string.Format(StringLookup.Get(-1128100342), value);
        }
        
        /// <summary>
        /// Same as FormatQuoted, but with a different format key.
        /// </summary>
        internal static string FormatBracketed(string value) {
            return string.Format(StringLookup.Get(-1128100293), value);
        }
    }
}

/// <summary>
/// Lookup keys.
/// </summary>
internal abstract partial class LookupKeys : ModelBase {
    
    public sealed partial class LookupKey : NamedItem {
        
        /// <summary>
        /// Both keys are created with an empty property array. Nothing here adds properties or
        /// seals them.
        /// </summary>
        public static LookupKey FirstKey = new LookupKey(StringLookup.Get(-1128124171), Array.Empty<PropertyEntry>());
        
        public static LookupKey SecondKey = new LookupKey(StringLookup.Get(-1128124192), Array.Empty<PropertyEntry>());
    }
}

/// <summary>
/// Resource handles.
/// </summary>
internal sealed partial class ResourceHandles : ResourceBase, IPaperCatalog, ISizeProvider, IPrintable {
    
    public sealed class ResourceHandle {
        
        /// <summary>
        /// Set only in the private constructor. That limits creation to this class, which makes the
        /// three static handles below.
        /// </summary>
        private StringSource value;
        
        private ResourceHandle(string text) {
            value = new StringSource(text);
        }
        
        public static readonly ResourceHandle DefaultHandle = new ResourceHandle(StringLookup.Get(-1127417435));
        
        public static readonly ResourceHandle AlternateHandle = new ResourceHandle(StringLookup.Get(-1128126680));
        
        public static readonly ResourceHandle FallbackHandle = new ResourceHandle(StringLookup.Get(-1127417765));
        
        /// <summary>
        /// Returns the same StringSource that was stored at construction on every call.
        /// </summary>
        internal StringSource GetHandleValue() {
            return value;
        }
    }
}

/// <summary>
/// Catalogs of item arrays.
/// </summary>
internal static class ArrayCatalogs {
    
    internal static class ArrayCatalog {
        
        /// <summary>
        /// Six items in a fixed order. The readonly modifier fixes only the array reference, not
        /// its elements.
        /// </summary>
        public static readonly CatalogItem[] PrimaryItems = new CatalogItem[] {
            KnownItems.Values.Item1,
            KnownItems.Values.Item2,
            KnownItems.Values.Item3,
            KnownItems.Values.Item4,
            KnownItems.Values.Item5,
            KnownItems.Values.Item6
        };
        
        /// <summary>
        /// Three further items, kept apart from the primary six.
        /// </summary>
        public static readonly CatalogItem[] SecondaryItems = new CatalogItem[] {
            KnownItems.Values.Item7,
            KnownItems.Values.Item8,
            KnownItems.Values.Item9
        };
    }
}

/// <summary>
/// Static definition sets.
/// </summary>
internal sealed partial class StaticDefinitions : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat, ILocalizable {
    
    public sealed class DefinitionSet : NamedItem {
        
        /// <summary>
        /// With seal set to false the caller must add its properties and then call Seal itself, as
        /// CreateExtendedDefinition does.
        /// </summary>
        private DefinitionSet(string name, bool seal = true) : base(name, Array.Empty<PropertyEntry>()) {
            if (seal) {
                Seal();
            }
        }
        
        /// <summary>
        /// Sealed right away, with no properties.
        /// </summary>
        public static DefinitionSet DefaultDefinition = new DefinitionSet(StringLookup.Get(-1128127741), true);
        
        /// <summary>
        /// Built by a helper method, because its properties must be added between construction and
        /// sealing.
        /// </summary>
        public static DefinitionSet ExtendedDefinition = CreateExtendedDefinition();
        
        /// <summary>
        /// Creates the definition unsealed, adds seven name/text pairs in one call, and seals it
        /// only after that. Sealing first would fix the definition before its properties are set.
        /// </summary>
        private static DefinitionSet CreateExtendedDefinition() {
            DefinitionSet definition = new DefinitionSet(StringLookup.Get(-1128123641), false);
            definition.AddProperties(new PropertyEntry[] {
                new NamedValue(StringLookup.Get(-1128127697), new TextValue(StringLookup.Get(-1128127537))),
                new NamedValue(StringLookup.Get(-1128127600), new TextValue(StringLookup.Get(-1128127560))),
                new NamedValue(StringLookup.Get(-1128127931), new TextValue(StringLookup.Get(-1128127971))),
                new NamedValue(StringLookup.Get(-1128127786), new TextValue(StringLookup.Get(-1128127762))),
                new NamedValue(StringLookup.Get(-1128127829), new TextValue(StringLookup.Get(-1128125120))),
                new NamedValue(StringLookup.Get(-1128125126), new TextValue(StringLookup.Get(-1128124968))),
                new NamedValue(StringLookup.Get(-1128125029), new TextValue(StringLookup.Get(-1128124999)))
            });
            definition.Seal();
            return definition;
        }
    }
}

/// <summary>
/// Holds a key and a value.
/// </summary>
internal sealed class KeyValueHolder {
    
    /// <summary>
    /// A private struct holding a readonly key and value, both set once by the constructor.
    /// </summary>
    private struct KeyValue {
        
        internal readonly string Key;
        
        internal readonly string Value;
        
        internal KeyValue(string key, string value) {
            Key = key;
            Value = value;
        }
    }
}

/// <summary>
/// Provides the parser of filter expressions.
/// </summary>
internal sealed class FilterProvider : FilterGroup {
    
    internal sealed class FilterParser : FilterGroup.Parser {
        
        /// <summary>
        /// Returns a FilterGroup holding one component for each argument that is recognised. An
        /// empty group is returned when the text is null or empty, or when it equals one lookup key
        /// in any letter case. Tokens that cannot be read are skipped without an error.
        /// </summary>
        public override FilterNode ParseFilter(ParseContext context, string text, ParserRegistry registry) {
            FilterNode result = new FilterGroup();
            if (string.IsNullOrEmpty(text) || text.Equals(StringLookup.Get(-1127596134), StringComparison.OrdinalIgnoreCase)) {
                return result;
            }
            // Tokens are separated by single spaces, and empty entries are removed. So an argument
            // list written with a space after its comma becomes two tokens. The second token has
            // no opening marker and is skipped, so only the first argument is read.
            foreach (string token in text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
                // Searches for the opening marker ignoring case. Everything before it is the
                // function name, and a token without the marker is ignored.
                int start = token.IndexOf(StringLookup.Get(-1127607262), StringComparison.InvariantCultureIgnoreCase);
                if (start < 0) {
                    continue;
                }
                string function = token.Substring(0, start);
                // Removes both marker strings from the rest of the token wherever they occur,
                // trims it, and splits on commas, dropping empty entries. Example: a token holding
                // "a,,b" between the markers gives two arguments, a and b.
                string[] args = token.Substring(start).Replace(StringLookup.Get(-1127607262), string.Empty).Replace(StringLookup.Get(-1127607078), string.Empty).Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Only one or two arguments are accepted. Three or more, or none at all, cause the
                // whole token to be skipped.
                if (args.Length > 2 || args.Length == 0) {
                    continue;
                }
                bool hasSecond = args.Length == 2;
                // Lowercases the name with the current culture, then compares it with == to
                // lowercase keys. The match is exact once case is removed.
                string name = function.ToLower();
                // Pair form: the first argument goes to kind 318 and an optional second to kind
                // 319, in that order in the result. The two names that follow use only one of the
                // two kinds.
                if (name == StringLookup.Get(-1127277454)) {
                    AddComponent(result, 318, context, registry, args[0]);
                    if (hasSecond) {
                        AddComponent(result, 319, context, registry, args[1]);
                    }
                } else if (name == StringLookup.Get(-1127277463)) {
                    AddComponent(result, 318, context, registry, args[0]);
                } else if (name == StringLookup.Get(-1127277539)) {
                    AddComponent(result, 319, context, registry, args[0]);
                } else if (name == StringLookup.Get(-1127318304)) {
                    // This name has only the single kind 315. A second argument, if given, is
                    // ignored.
                    AddComponent(result, 315, context, registry, args[0]);
                } else if (name == StringLookup.Get(-1127318292)) {
                    // Pair form for kinds 316 and 317. It has the same layout as the 318/319 and
                    // 320/321 groups, each followed by two single-kind names.
                    AddComponent(result, 316, context, registry, args[0]);
                    if (hasSecond) {
                        AddComponent(result, 317, context, registry, args[1]);
                    }
                } else if (name == StringLookup.Get(-1127277492)) {
                    // Single-kind names read only args[0], even when the token holds two
                    // arguments. A name that matches no key adds nothing.
                    AddComponent(result, 316, context, registry, args[0]);
                } else if (name == StringLookup.Get(-1127277503)) {
                    AddComponent(result, 317, context, registry, args[0]);
                } else if (name == StringLookup.Get(-1127318379)) {
                    // Pair form for kinds 320 and 321. Example: two arguments add a 320 component
                    // and then a 321 component.
                    AddComponent(result, 320, context, registry, args[0]);
                    if (hasSecond) {
                        AddComponent(result, 321, context, registry, args[1]);
                    }
                } else if (name == StringLookup.Get(-1127277551)) {
                    AddComponent(result, 320, context, registry, args[0]);
                } else if (name == StringLookup.Get(-1127277506)) {
                    AddComponent(result, 321, context, registry, args[0]);
                }
            }
            return result;
        }
        
        /// <summary>
        /// Gets the parser through the static ParserRegistry.GetParser, not through the registry
        /// argument, which is only passed on. If the parser is missing or is not a
        /// ValueFilter.Parser, the value is dropped without an error.
        /// </summary>
        private void AddComponent(FilterNode result, int kind, ParseContext context, ParserRegistry registry, string value) {
            ValueFilter.Parser parser = ParserRegistry.GetParser(kind) as ValueFilter.Parser;
            if (parser == null) {
                return;
            }
            // Prepare is called with the value before ParseFilter parses the same value. The
            // parsed node is then appended to the result's item list, so components keep the order
            // in which the arguments were read.
            parser.Prepare(value);
            result.GetItems().Add(parser.ParseFilter(context, value, registry));
        }
    }
}
