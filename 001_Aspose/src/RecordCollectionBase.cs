/*
 * Collects record objects into one ordered list that later code reads. Each Add method wraps its
 * inputs in a formula reader, a stored-cipher factory, a name record or a key agreement session,
 * and appends it in call order. No method removes items or checks for duplicates. Construction
 * requires a non-null context, which CreateOperand passes on. Two style slots and a set of lookup
 * key strings, computed once when the type initialises, sit alongside.
 */
using System;
using System.Collections.Generic;

internal abstract class RecordCollectionBase
{
    /// <summary>
    /// Insertion order is call order, and duplicates are kept. The reference is readonly, but the
    /// list contents are not.
    /// </summary>
    internal readonly List<FactoryBase2> records = new List<FactoryBase2>();

    /// <summary>
    /// Never null after construction, because the constructor rejects null.
    /// </summary>
    internal readonly RandomSource3 workbookContext;

    /// <summary>
    /// Null until SetPrimaryStyle is called. The field is internal, so it can also be assigned
    /// directly.
    /// </summary>
    internal ITemplateRenderer primaryStyle;

    /// <summary>
    /// Null until SetSecondaryStyle is called, and it is also directly assignable.
    /// </summary>
    internal SourceWrapper2 secondaryStyle;

    /// <summary>
    /// Gets its context from QueryFactory.Create, which still goes through the null check below.
    /// </summary>
    protected RecordCollectionBase()
        : this(QueryFactory.Create())
    {
    }

    protected RecordCollectionBase(RandomSource3 context)
    {
        if (context == null)
        {
            // The message comes from StringTable, and nothing is stored when the check fails.
            throw new ArgumentNullException(StringTable.xjd(-301787785));
        }
        workbookContext = context;
    }

    /// <summary>
    /// Each key is computed once by calling ausi on a constant, in declaration order, when the type
    /// initialises.
    /// </summary>
    public static readonly string LookupKey01 = CoreMembers.bzrt.ausi();

    public static readonly string LookupKey02 = ChartRecordKeys.ChartKey031.ausi();

    public static readonly string LookupKey03 = ChartRecordKeys.ChartKey032.ausi();

    public static readonly string LookupKey04 = BinaryKeyProvider.bmnr.ausi();

    public static readonly string LookupKey05 = BinaryKeyProvider.bmoa.ausi();

    public static readonly string LookupKey06 = BinaryKeyProvider.bmoj.ausi();

    public static readonly string LookupKey07 = BinaryKeyProvider.bmnw.ausi();

    public static readonly string LookupKey08 = BinaryKeyProvider.bmof.ausi();

    public static readonly string LookupKey09 = BinaryKeyProvider.bmoo.ausi();

    public static readonly string LookupKey10 = BinaryKeyProvider.bmnv.ausi();

    public static readonly string LookupKey11 = BinaryKeyProvider.bmoe.ausi();

    public static readonly string LookupKey12 = BinaryKeyProvider.bmon.ausi();

    public static readonly string LookupKey13 = ShapeKeyProvider.sjp.ausi();

    public static readonly string LookupKey14 = ShapeKeyProvider.sjq.ausi();

    public static readonly string LookupKey15 = ShapeKeyProvider.sjr.ausi();

    public static readonly string LookupKey16 = NamespaceConstants.FirstNamespace.ausi();

    public static readonly string LookupKey17 = ChartRecordKeys.ChartKey077.ausi();

    public static readonly string LookupKey18 = BinaryKeyProvider.bmnu.ausi();

    public static readonly string LookupKey19 = BinaryKeyProvider.bmod.ausi();

    public static readonly string LookupKey20 = BinaryKeyProvider.bmom.ausi();

    public static readonly string LookupKey21 = ShapeKeyProvider.sjs.ausi();

    public static readonly string LookupKey22 = ShapeKeyProvider.sjt.ausi();

    public static readonly string LookupKey23 = ShapeKeyProvider.sju.ausi();

    public static readonly string LookupKey24 = NamespaceConstants.SecondNamespace.ausi();

    public static readonly string LookupKey25 = PropertyKeys.bysc.ausi();

    public static readonly string LookupKey26 = PropertyKeys.bysd.ausi();

    public static readonly string LookupKey27 = AttributeKeyProvider.aaxb.ausi();

    public static readonly string LookupKey28 = AttributeKeyProvider.aaxc.ausi();

    public static readonly string LookupKey29 = AttributeKeyProvider.aaxd.ausi();

    public static readonly string LookupKey30 = OidRegistry.RegistryOid44.ausi();

    public static readonly string LookupKey31 = OidRegistry.RegistryOid51.ausi();

    public static readonly string LookupKey32 = OidRegistry.RegistryOid56.ausi();

    public static readonly string LookupKey33 = OidRegistry.RegistryOid45.ausi();

    public static readonly string LookupKey34 = OidRegistry.RegistryOid52.ausi();

    public static readonly string LookupKey35 = OidRegistry.RegistryOid57.ausi();

    public static readonly string LookupKey36 = OidRegistry.RegistryOid46.ausi();

    public static readonly string LookupKey37 = OidRegistry.RegistryOid53.ausi();

    public static readonly string LookupKey38 = OidRegistry.RegistryOid58.ausi();

    public static readonly string LookupKey39 = OidRegistry.ajgr.ausi();

    public static readonly string LookupKey40 = OidRegistry.RegistryOid54.ausi();

    public static readonly string LookupKey41 = OidRegistry.RegistryOid59.ausi();

    public ITemplateRenderer GetPrimaryStyle()
    {
        return primaryStyle;
    }

    public void SetPrimaryStyle(ITemplateRenderer value)
    {
        primaryStyle = value;
    }

    public SourceWrapper2 GetSecondaryStyle()
    {
        return secondaryStyle;
    }

    public void SetSecondaryStyle(SourceWrapper2 value)
    {
        secondaryStyle = value;
    }

    public void AddFormula(DataSource source)
    {
        // The parser takes its name from the source's own xme().Source(). AddNamedFormula takes
        // the name from the caller instead.
        FormulaParser6 parser = new FormulaParser6(source.xme().Source(), source);
        AddRecord(new ReaderFactory(source, (FormulaContext2)parser));
    }

    public void AddNamedFormula(string name, DataSource source)
    {
        FormulaParser6 parser = new FormulaParser6(name, source);
        AddRecord(new ReaderFactory(source, (FormulaContext2)parser));
    }

    public void AddReferenceData(FlagOperand operand, byte[] content)
    {
        // The parser name comes from the value EcPointEncoder.lbg returns. The explicit cast to
        // CipherParameters throws InvalidCastException at run time if the operand is not one.
        ValueWrapper wrapper = EcPointEncoder.lbg(operand);
        AddRecord(new ReaderFactory(content, (FormulaContext2)new FormulaParser6(wrapper.Source(), (CipherParameters)operand)));
    }

    public void AddNamedReference(string name, FlagOperand operand, byte[] content)
    {
        EcPointEncoder.lbg(operand);
        // The parser is named by the caller's name argument, not by the lbg result.
        AddRecord(new ReaderFactory(content, (FormulaContext2)new FormulaParser6(name, (CipherParameters)operand)));
    }

    public void AddNamedData(string name, ByteBuffer9 buffer, byte[] content)
    {
        // Wraps the raw content with null context and options, then goes through AddStoredRecord.
        AddStoredRecord(name, buffer, new StoredArgs(content, (ArgsContext)null, (ArgsOptions)null));
    }

    public void AddStoredRecord(string name, ByteBuffer9 buffer, StoredArgs args)
    {
        // The factory receives its context, algorithm name and key before it is appended to the
        // list directly.
        SymmetricCipherFactory factory = new SymmetricCipherFactory();
        factory.SetContext(args);
        factory.SetAlgorithm(name);
        factory.SetKey(buffer);
        records.Add(factory);
    }

    public void AddTextRecord(NamedRangeSource source, string text)
    {
        // The name record receives three values in order: a function wrapper over the range, the
        // text, and source.skw(text).
        RangeReference3 reference = new RangeReference3(source.aspb(), source.aspc());
        NameRecord record = new NameRecord();
        record.ablt(new FunctionWrapper(ChartRecordKeys.min, (WritableContent)reference));
        record.ablt(text);
        record.ablt(source.skw(text));
        records.Add(record);
    }

    public void AddCondition(string name, FlagOperand required, FlagOperand excluded, DataSource source, string peerName)
    {
        // A single source becomes a one-item list, so both entry points share the validation in
        // AddConditionList.
        List<DataSource> sources = new List<DataSource>(1) { source };
        AddConditionList(name, required, excluded, sources, peerName);
    }

    public void AddConditionList(string name, FlagOperand required, FlagOperand excluded, IEnumerable<DataSource> sources, string peerName)
    {
        // required must report its flag set and excluded must not. Either failure throws
        // ArgumentException before anything is built, leaving the list unchanged.
        if (!required.GetFlag())
        {
            throw new ArgumentException(StringTable.xjd(-301787796), StringTable.xjd(-301787831));
        }
        if (excluded.GetFlag())
        {
            throw new ArgumentException(StringTable.xjd(-301787834), StringTable.xjd(-301765972));
        }
        KeyAgreementSession session = new KeyAgreementSession(sources);
        session.SetMainKey(new ObjectIdentifier(name));
        session.SetPeerKey(new ObjectIdentifier(peerName));
        // OperandPair takes excluded first and required second.
        session.SetKeyMaterial(new OperandPair(excluded, required));
        records.Add(session);
    }

    public void AddConditionWithData(string name, FlagOperand required, FlagOperand excluded, byte[] content, FlagOperand extra, string peerName)
    {
        if (!required.GetFlag())
        {
            throw new ArgumentException(StringTable.xjd(-301787796), StringTable.xjd(-301765991));
        }
        if (excluded.GetFlag())
        {
            throw new ArgumentException(StringTable.xjd(-301787834), StringTable.xjd(-301765994));
        }
        // extra must also report its flag unset. Like the earlier checks, this one runs before
        // anything is built.
        if (extra.GetFlag())
        {
            throw new ArgumentException(StringTable.xjd(-301787834), StringTable.xjd(-301766013));
        }
        KeyAgreementSession session = new KeyAgreementSession(content, extra);
        session.SetMainKey(new ObjectIdentifier(name));
        session.SetPeerKey(new ObjectIdentifier(peerName));
        session.SetKeyMaterial(new OperandPair(excluded, required));
        records.Add(session);
    }

    /// <summary>
    /// The shared append used by the formula and reference methods.
    /// </summary>
    public void AddRecord(FactoryBase2 record)
    {
        records.Add(record);
    }

    /// <summary>
    /// Virtual, so subclasses can change how operands are made. By default it passes
    /// workbookContext along with the name and content.
    /// </summary>
    protected internal virtual WritableContent CreateOperand(string name, byte[] content)
    {
        return OperandFactory.vfm(workbookContext, name, content);
    }

    /// <summary>
    /// The out parameters value is whatever OperandFactory.vfm assigns. It has no context argument,
    /// unlike CreateOperand.
    /// </summary>
    protected internal virtual FunctionWrapper CreateOperandFromStore(string name, ByteBuffer9 buffer, WritableContent content, out CipherParameters parameters)
    {
        return OperandFactory.vfm(name, buffer, content, out parameters);
    }
}
