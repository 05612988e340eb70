/*
 * Collects registered entries and two optional sources, then builds a DocumentWrapper around an
 * AlgorithmParameters object and, when a value reader is given, a ReferenceInfo as well. Every
 * Build and Create overload goes through BuildCore, which turns the entry list and any data
 * sources into DerSequence values using delegates cached in DelegateCache. Any path that supplies
 * a reader needs SetPrimarySource to have been called first; the parameterless Build does not.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ContextBuilder
{
    private ByteBuffer7 primarySource;

    private OrderedKeyMap fallbackSource;

    /// <summary>
    /// Keeps registration order, and nothing removes items, so each build sees every entry added so
    /// far.
    /// </summary>
    private readonly List<ContextBuilder.Registration> entries = new List<ContextBuilder.Registration>();

    public ContextBuilder()
    {
    }

    public void AddEntry(EntrySource entry)
    {
        entries.Add(new ContextBuilder.Registration(entry, null));
    }

    public void AddEntry(EntrySource entry, OrderedKeyMap map)
    {
        entries.Add(new ContextBuilder.Registration(entry, map));
    }

    /// <summary>
    /// If the ByteBuffer7 constructor throws, the error is rethrown as ArgumentException with the
    /// original as inner exception, and primarySource keeps its previous value.
    /// </summary>
    public void SetPrimarySource(ConfigDefaults defaults)
    {
        try
        {
            primarySource = new ByteBuffer7(4, defaults);
        }
        catch (Exception e)
        {
            throw new ArgumentException(StringTable.GetString(-301834226), e);
        }
    }

    public void SetPrimarySource(ByteBuffer7 source)
    {
        primarySource = source;
    }

    public void SetFallbackSource(OrderedKeyMap source)
    {
        fallbackSource = source;
    }

    /// <summary>
    /// Entries are converted first, so a conversion failure surfaces as ReaderException even when
    /// no reader is given. With a null reader the result carries only the parameters and a null
    /// reference.
    /// </summary>
    private DocumentWrapper BuildCore(IValueReader reader, DataSource[] sources)
    {
        AlgorithmParameters parameters;
        ReferenceInfo reference;
        DerSequence sourceSequence;
        DerSequence entrySequence = default(DerSequence);
        try
        {
            // The selector delegate is created on first use and stored in a static field, so later
            // builds reuse it.
            entrySequence = DerSequence.FromCollectionOrNull<ContextBuilder.Registration>(entries, ContextBuilder.DelegateCache.SourceSelector ?? (ContextBuilder.DelegateCache.SourceSelector = new Func<ContextBuilder.Registration, WritableContent>(ContextBuilder.DelegateCache.Instance.ToContent)));
        }
        catch (Exception ex)
        {
            Exception innerException = ex;
            throw new ReaderException(StringTable.GetString(-301833325), innerException);
        }
        parameters = new AlgorithmParameters(primarySource, entrySequence, fallbackSource);
        reference = null;
        if (reader != null)
        {
            // The reader path depends on a primary source, so Create or the named Build fails here
            // if SetPrimarySource was never called.
            if (primarySource == null)
            {
                throw new ReaderException(StringTable.GetString(-301834136));
            }
            // If the reader's Value is not a FunctionWrapper, the cast throws
            // InvalidCastException, and that exception is not wrapped.
            FunctionWrapper target = (FunctionWrapper)reader.Value();
            ByteBuffer4 writer;
            try
            {
                writer = ConversionHelper2.CreateWriterForTarget(reader, parameters);
            }
            catch (Exception ex2)
            {
                Exception ex3 = ex2;
                throw new ReaderException(StringTable.GetString(-301833804), ex3);
            }
            sourceSequence = null;
            object[] array = sources;
            // Null or empty sources leave sourceSequence null rather than an empty sequence.
            if (!ArrayCopier.IsNullOrEmpty(array))
            {
                sourceSequence = DerSequence.FromArray(sources, ContextBuilder.DelegateCache.ParamSelector ?? (ContextBuilder.DelegateCache.ParamSelector = new Func<DataSource, WritableContent>(ContextBuilder.DelegateCache.Instance.ToContent)));
            }
            reference = new ReferenceInfo(target, writer, sourceSequence);
        }
        return new DocumentWrapper(new OperandPair2(parameters, reference));
    }

    public DocumentWrapper Build()
    {
        return BuildCore(null, null);
    }

    public DocumentWrapper Build(string name, FlagOperand flag, DataSource[] sources)
    {
        return Build(name, flag, sources, null);
    }

    /// <summary>
    /// The name is checked before BuildCore, then wrapped with the flag and the optional random
    /// source into a RefValue that serves as the reader.
    /// </summary>
    public DocumentWrapper Build(string name, FlagOperand flag, DataSource[] sources, RandomSource3 random)
    {
        if (name == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301833842));
        }
        return BuildCore(new RefValue(name, flag, random), sources);
    }

    public DocumentWrapper Create(IValueReader reader, DataSource[] sources)
    {
        if (reader == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301833733));
        }
        return BuildCore(reader, sources);
    }

    public IEnumerable<string> GetNames()
    {
        return RefValue.GetSupportedNames();
    }

    [Serializable]
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Both selectors start null and are filled by BuildCore on first use; Instance supplies
        /// the ToContent methods they point to.
        /// </summary>
        public static Func<ContextBuilder.Registration, WritableContent> SourceSelector;

        public static Func<DataSource, WritableContent> ParamSelector;

        public static readonly ContextBuilder.DelegateCache Instance = new ContextBuilder.DelegateCache();

        public DelegateCache()
        {
        }
    }

    /// <summary>
    /// Pairs an entry with the map given to AddEntry, or with null for the single-argument
    /// overload.
    /// </summary>
    private sealed class Registration
    {
        internal EntrySource Primary;

        internal OrderedKeyMap Secondary;

        public Registration(EntrySource entry, OrderedKeyMap map)
        {
            Primary = entry;
            Secondary = map;
        }
    }
}
