/// <summary>
/// Builds a fresh value-store or writer object from either an object identifier or a name. The
/// static constructor fills two lookup tables once. The first maps alias names, compared ignoring
/// case, to canonical names. The second maps identifiers to canonical names. Identifier lookups
/// read the second table directly. Name lookups go through ResolveCanonicalName and then fall back
/// to upper-casing. A private builder then compares the canonical name with fixed table strings to
/// pick a type, and a null from it becomes an EncodeException.
/// </summary>
internal static class AlgorithmFactory {
    private static readonly System.Collections.Generic.Dictionary<string, string> NameAliases;

    private static readonly System.Collections.Generic.Dictionary<ObjectIdentifier, string> IdentifierNames;

    static AlgorithmFactory() {
        NameAliases = new System.Collections.Generic.Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        IdentifierNames = new System.Collections.Generic.Dictionary<ObjectIdentifier, string>();

        // Dictionary.Add throws on a duplicate key, so any clash among these alias keys makes the
        // static constructor fail and leaves the whole type unusable.
        NameAliases.Add(StringTable.Get(-301629098), StringTable.Get(-301627718));
        NameAliases.Add(StringTable.Get(-301627727), StringTable.Get(-301847195));
        // This alias points at the same canonical string that BaseKey maps to below, so both the
        // alias and that identifier reach the first CipherEngine branch.
        NameAliases.Add(StringTable.Get(-301627731), StringTable.Get(-301627759));

        // The indexer overwrites silently, so if two identifiers here were equal, the later
        // assignment would win without an error.
        IdentifierNames[AttributeKeyProvider.BaseKey] = StringTable.Get(-301627759);
        IdentifierNames[AttributeKeyProvider.DerivedKey] = StringTable.Get(-301627653);
        IdentifierNames[AttributeKeyProvider.AgreementKey] = StringTable.Get(-301627668);

        // Each group of three pairs one identifier with each of the three parameterised
        // constructor families, which all use the same stream data. For example, RegistryOid44
        // leads to CipherEngine, 51 to DerivedKeyValue and 56 to PrivateKeyAgreement.
        IdentifierNames[OidRegistry.RegistryOid44] = StringTable.Get(-301627691);
        IdentifierNames[OidRegistry.RegistryOid51] = StringTable.Get(-301627843);
        IdentifierNames[OidRegistry.RegistryOid56] = StringTable.Get(-301627868);

        IdentifierNames[OidRegistry.RegistryOid45] = StringTable.Get(-301627901);
        IdentifierNames[OidRegistry.RegistryOid52] = StringTable.Get(-301627797);
        IdentifierNames[OidRegistry.RegistryOid57] = StringTable.Get(-301627822);

        IdentifierNames[OidRegistry.RegistryOid46] = StringTable.Get(-301627463);
        IdentifierNames[OidRegistry.RegistryOid53] = StringTable.Get(-301627487);
        IdentifierNames[OidRegistry.RegistryOid58] = StringTable.Get(-301627512);

        IdentifierNames[OidRegistry.RegistryOid47] = StringTable.Get(-301627401);
        IdentifierNames[OidRegistry.RegistryOid54] = StringTable.Get(-301627425);
        IdentifierNames[OidRegistry.RegistryOid59] = StringTable.Get(-301627450);

        IdentifierNames[FlagMembers.TargetWriterId] = StringTable.Get(-301627603);
        IdentifierNames[FlagMembers.CellStreamWriterId] = StringTable.Get(-301627624);

        NameAliases.Add(StringTable.Get(-301627627), StringTable.Get(-301765442));
        // Unlike the indexer lines, Add throws if HandlerKey already matches an identifier stored
        // above. ChildKey31 shares the same canonical name, so both build the same writer.
        IdentifierNames.Add(PropertyKeys.HandlerKey, StringTable.Get(-301765442));
        IdentifierNames[PropertyKeys.ChildKey31] = StringTable.Get(-301765442);

        // A format and its alias identifier map to one name, so either one yields an identical
        // handler writer.
        IdentifierNames[FontFormat.FirstFormat] = StringTable.Get(-301765483);
        IdentifierNames[FontFormat.FirstFormatAlias] = StringTable.Get(-301765483);

        IdentifierNames[FontFormat.SecondFormat] = StringTable.Get(-301765413);
        IdentifierNames[FontFormat.SecondFormatAlias] = StringTable.Get(-301765413);
    }

    /// <summary>
    /// An identifier only succeeds when its canonical name is handled by the one-argument builder.
    /// A known identifier whose name only the parameterised builder or CreateWriter recognises
    /// still ends in EncodeException.
    /// </summary>
    public static IBigValueStore Create(ObjectIdentifier oid) {
        if (oid == null) {
            throw new System.ArgumentNullException(StringTable.Get(-301627528));
        }

        if (IdentifierNames.TryGetValue(oid, out var name)) {
            IBigValueStore result = CreateAlgorithm(name);
            if (result != null) {
                return result;
            }
        }

        throw new EncodeException(StringTable.Get(-301627531));
    }

    public static IBigValueStore GetByName(string name) {
        if (name == null) {
            throw new System.ArgumentNullException(StringTable.Get(-301627581));
        }

        // Resolution order is alias first, then the text parsed as a registered identifier, then
        // the input upper-cased. For example, an unregistered "abc" is tried as "ABC". Only the
        // alias table ignores case; the builder compares ordinally.
        return CreateAlgorithm(ResolveCanonicalName(name) ?? name.ToUpperInvariant()) ?? throw new EncodeException(StringTable.Get(-301628232) + name + StringTable.Get(-301628255));
    }

    /// <summary>
    /// Each branch uses case-sensitive string equality, and the first match wins. It returns null
    /// rather than throwing so that every caller can report its own error message.
    /// </summary>
    private static IBigValueStore CreateAlgorithm(string name) {
        if (name == StringTable.Get(-301627718)) {
            return new DefaultAlgorithm();
        }

        if (name == StringTable.Get(-301779527)) {
            return new AlternateAlgorithm();
        }

        if (name == StringTable.Get(-301847195)) {
            return new EcdhKeyAgreement();
        }

        if (name == StringTable.Get(-301847215)) {
            return new KeyAgreement();
        }

        return null;
    }

    /// <summary>
    /// A null parameterOid becomes a null parameter string, so this call then throws
    /// ArgumentNullException from the method below.
    /// </summary>
    public static IBigValueStore GetByIdentifier(ObjectIdentifier oid, ObjectIdentifier parameterOid) => GetByIdentifierWithParameter(oid, parameterOid?.GetId());

    public static IBigValueStore GetByIdentifierWithParameter(ObjectIdentifier oid, string parameter) {
        if (oid == null) {
            throw new System.ArgumentNullException(StringTable.Get(-301628278));
        }

        if (parameter == null) {
            throw new System.ArgumentNullException(StringTable.Get(-301628281));
        }

        if (IdentifierNames.TryGetValue(oid, out var name)) {
            // Here the two-argument builder is used, so only names for the parameterised families
            // succeed for this identifier.
            IBigValueStore result = CreateAlgorithm(name, parameter);
            if (result != null) {
                return result;
            }
        }

        throw new EncodeException(StringTable.Get(-301628164));
    }

    public static IBigValueStore GetByNameWithParameter(string name, string parameter) {
        if (name == null) {
            throw new System.ArgumentNullException(StringTable.Get(-301628217));
        }

        if (parameter == null) {
            throw new System.ArgumentNullException(StringTable.Get(-301628356));
        }

        // The fallback mirrors GetByName, but an unmatched name reports through a different
        // message prefix.
        return CreateAlgorithm(ResolveCanonicalName(name) ?? name.ToUpperInvariant(), parameter) ?? throw new EncodeException(StringTable.Get(-301628375) + name + StringTable.Get(-301628255));
    }

    /// <summary>
    /// The fifteen names split into three constructor families of five each. Every branch passes
    /// the caller's parameter plus a stream built from one of five data strings, and a new stream
    /// is created on every call so instances never share one.
    /// </summary>
    private static IBigValueStore CreateAlgorithm(string name, string parameter) {
        if (name == StringTable.Get(-301627759)) {
            return new CipherEngine(parameter, CreateStream(StringTable.Get(-301426713)));
        }

        if (name == StringTable.Get(-301627691)) {
            return new CipherEngine(parameter, CreateStream(StringTable.Get(-301765538)));
        }

        if (name == StringTable.Get(-301627901)) {
            return new CipherEngine(parameter, CreateStream(StringTable.Get(-301426693)));
        }

        if (name == StringTable.Get(-301627463)) {
            return new CipherEngine(parameter, CreateStream(StringTable.Get(-301765560)));
        }

        if (name == StringTable.Get(-301627401)) {
            return new CipherEngine(parameter, CreateStream(StringTable.Get(-301426699)));
        }

        if (name == StringTable.Get(-301627653)) {
            return new DerivedKeyValue(parameter, CreateStream(StringTable.Get(-301426713)));
        }

        if (name == StringTable.Get(-301627843)) {
            return new DerivedKeyValue(parameter, CreateStream(StringTable.Get(-301765538)));
        }

        if (name == StringTable.Get(-301627797)) {
            return new DerivedKeyValue(parameter, CreateStream(StringTable.Get(-301426693)));
        }

        if (name == StringTable.Get(-301627487)) {
            return new DerivedKeyValue(parameter, CreateStream(StringTable.Get(-301765560)));
        }

        if (name == StringTable.Get(-301627425)) {
            return new DerivedKeyValue(parameter, CreateStream(StringTable.Get(-301426699)));
        }

        if (name == StringTable.Get(-301627668)) {
            return new PrivateKeyAgreement(parameter, CreateStream(StringTable.Get(-301426713)));
        }

        if (name == StringTable.Get(-301627868)) {
            return new PrivateKeyAgreement(parameter, CreateStream(StringTable.Get(-301765538)));
        }

        if (name == StringTable.Get(-301627822)) {
            return new PrivateKeyAgreement(parameter, CreateStream(StringTable.Get(-301426693)));
        }

        if (name == StringTable.Get(-301627512)) {
            return new PrivateKeyAgreement(parameter, CreateStream(StringTable.Get(-301765560)));
        }

        if (name == StringTable.Get(-301627450)) {
            return new PrivateKeyAgreement(parameter, CreateStream(StringTable.Get(-301426699)));
        }

        return null;
    }

    /// <summary>
    /// This is the writer counterpart of Create: the identifier resolves through the same table,
    /// but only names known to CreateWriter succeed.
    /// </summary>
    public static BaseWriter GetHandler(ObjectIdentifier oid) {
        if (oid == null) {
            throw new System.ArgumentNullException(StringTable.Get(-301628401));
        }

        if (IdentifierNames.TryGetValue(oid, out var name)) {
            BaseWriter writer = CreateWriter(name);
            if (writer != null) {
                return writer;
            }
        }

        throw new EncodeException(StringTable.Get(-301628412));
    }

    public static BaseWriter GetHandlerByName(string name) {
        if (name == null) {
            throw new System.ArgumentNullException(StringTable.Get(-301628324));
        }

        return CreateWriter(ResolveCanonicalName(name) ?? name.ToUpperInvariant()) ?? throw new EncodeException(StringTable.Get(-301628343) + name + StringTable.Get(-301628255));
    }

    /// <summary>
    /// The last three branches differ only in the data handed to HandlerSpecImpl. The first two
    /// construct dedicated writer types.
    /// </summary>
    private static BaseWriter CreateWriter(string name) {
        if (name == StringTable.Get(-301627603)) {
            return new TargetWriter();
        }

        if (name == StringTable.Get(-301627624)) {
            return new CellStreamWriter();
        }

        if (name == StringTable.Get(-301765442)) {
            return CreateHandlerWriter(StringTable.Get(-301764772));
        }

        if (name == StringTable.Get(-301765483)) {
            return CreateHandlerWriter(StringTable.Get(-301765459));
        }

        if (name == StringTable.Get(-301765413)) {
            return CreateHandlerWriter(StringTable.Get(-301765389));
        }

        return null;
    }

    /// <summary>
    /// This returns null when the name is neither an alias nor a parsable identifier present in the
    /// table. Callers treat that null as the signal to try the upper-cased input instead.
    /// </summary>
    private static string ResolveCanonicalName(string name) {
        if (NameAliases.TryGetValue(name, out var alias)) {
            return alias;
        }

        // The parse must succeed and the parsed identifier must be registered. A well-formed but
        // unknown identifier string falls through to null.
        if (ObjectIdentifier.TryParse(name, out var oid) && IdentifierNames.TryGetValue(oid, out var identifierName)) {
            return identifierName;
        }

        return null;
    }

    /// <summary>
    /// The data string goes through BinaryHelper.ToBytes and is wrapped in a new EncryptingStream
    /// for each caller.
    /// </summary>
    private static StreamBase CreateStream(string data) => new EncryptingStream(BinaryHelper.ToBytes(data));

    private static BaseWriter CreateHandlerWriter(string data) => new HandlerSpecImpl(BinaryHelper.ToBytes(data));
}
