/*
 * Serializes a content stream into a ResultWrapper. The name and index overloads wrap an
 * IStreamConsumer through ConversionHelpers.WrapBce or build options from a SourceRangeFactory
 * cursor, so every call ends in WriteStreamContent. That method writes the source through the
 * options' wrapping stream into memory, then packages the captured bytes with the source's yah
 * value and the options' function. BuildResult converts the inherited records through SaveState
 * and combines them with optional style chains into a single expression.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed partial class PackageWriter2 : RecordCollectionBase
{
    public PackageWriter2()
    {
    }

    public PackageWriter2(RandomSource3 random)
        : base(random)
    {
    }

    public ResultWrapper WriteNamed(IStreamConsumer source, string name)
    {
        return WriteContent(ConversionHelpers.WrapBce(source), new ObjectIdentifier(name));
    }

    public ResultWrapper WriteNamedWithIndex(IStreamConsumer source, string name, int index)
    {
        return WriteContentWithIndex(ConversionHelpers.WrapBce(source), new ObjectIdentifier(name), index);
    }

    public ResultWrapper WriteWithOptions(IStreamConsumer source, IEncodingAware options)
    {
        return WriteStreamContent(ConversionHelpers.WrapBce(source), options);
    }

    public ResultWrapper WriteContent(ContainerStream source, ObjectIdentifier identifier)
    {
        // Index −1 is passed when the caller supplies none.
        return WriteContentWithIndex(source, identifier, -1);
    }

    public ResultWrapper WriteContentWithIndex(ContainerStream source, ObjectIdentifier identifier, int index)
    {
        return WriteStreamContent(source, new SourceRangeFactory(workbookContext, identifier, index).CreateCursor());
    }

    public ResultWrapper WriteStreamContent(ContainerStream source, IEncodingAware options)
    {
        ByteBuffer9 buffer;
        FormulaContext formulaContext;
        try
        {
            // options must also implement IValueHolder, and its Encoding must be a ByteBuffer9.
            // Otherwise these casts throw InvalidCastException, which is not caught below.
            buffer = (ByteBuffer9)(object)options.Encoding();
            FunctionWrapper function = (FunctionWrapper)((IValueHolder)options).Value();
            MemoryStream memoryStream = new MemoryStream();
            Stream stream = ((IValueHolder)options).Wrap(memoryStream).wen();
            try
            {
                // The source writes into the wrapper, which is disposed in finally before
                // memoryStream.ToArray. Anything the wrapper emits on close is therefore part of
                // the captured bytes.
                source.yso(stream);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }

            Bytes bytes = Bytes.aikk(memoryStream.ToArray());
            formulaContext = new FormulaContext(source.yah(), function, bytes);
        }
        catch (EncodeException inner)
        {
            throw new ProcessingException7(StringTable.xjd(-301787272), inner);
        }
        catch (CustomException inner2)
        {
            throw new ProcessingException7(StringTable.xjd(-301787302), inner2);
        }
        catch (IOException inner3)
        {
            throw new ProcessingException7(StringTable.xjd(-301787324), inner3);
        }

        return BuildResult(buffer, formulaContext);
    }

    private ResultWrapper BuildResult(ByteBuffer9 buffer, FormulaContext formulaContext)
    {
        // SaveState carries the output buffer and this writer into the per-record conversion
        // delegate bopo.
        SaveState state = new SaveState();
        state.buffer = buffer;
        state.owner = this;
        ElementGroup group;
        try
        {
            // Each entry in records is turned into WritableContent by state.bopo. A
            // CustomException or RenderException2 raised there is rewrapped below.
            group = ElementGroup.aesq<FactoryBase2>(records, new Func<FactoryBase2, WritableContent>(state.bopo));
        }
        catch (CustomException inner)
        {
            throw new ProcessingException7(StringTable.xjd(-301788011), inner);
        }
        catch (RenderException2 inner2)
        {
            throw new ProcessingException7(StringTable.xjd(-301787922), inner2);
        }

        Chain chain = null;
        // The style chain is built only when primaryStyle is set, and it is null otherwise. A null
        // secondaryStyle likewise passes null as the first expression argument.
        if (primaryStyle != null)
        {
            chain = Converter2.bywz((IReadOnlyCollection<WritableContent>)primaryStyle.ahhh(new Dictionary<AttributeId, object>()));
        }

        FormulaExpression expression = new FormulaExpression(secondaryStyle?.auvt(), (Chain)group, formulaContext, chain);
        return new ResultWrapper(new SequenceWrapper3(Defaults.busl, (WritableContent)expression));
    }

    private sealed partial class SaveState
    {
        public ByteBuffer9 buffer;

        public PackageWriter2 owner;
    }
}
