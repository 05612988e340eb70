/*
 * Operator that turns a filter name into a wrapped stream on the execution context. Process reads
 * the name and sends names with a given suffix to TryApplyFilter, which wraps a writer's base
 * stream in an encoder, and all other names to ApplyFilterChain, which wraps a readable source in
 * a decoder. Each path either pushes a new stream or reports an error through
 * ProtocolMessage.SendError, and always returns true; Process turns invalid casts and I/O failures
 * into reported errors.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.XPath;

[System.Serializable]
internal sealed class StreamFilter3 : ComponentRegistry6
{
    private bool initialized = false;
    /// <summary>
    /// initialized is false on every new instance, so allowedTypes is always set; the serialization
    /// constructor does not set it.
    /// </summary>
    public StreamFilter3()
    {
        bool needsInit = !initialized;
        if (needsInit)
        {
            InitAllowedTypes();
            initialized = true;
        }
    }
    public StreamFilter3(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580726249);
    }
    private void InitAllowedTypes()
    {
        allowedTypes = new System.Type[]{typeof(StringLiteral)};
    }
    /// <summary>
    /// Writing side: recognized names take an optional ConfigTable and a writer from the context,
    /// then push a FileBackedStream over an encoder around the writer's base stream.
    /// </summary>
    public bool TryApplyFilter(ExecutionContext context, string filterName)
    {
        // This name first takes an integer from the context, then the optional table and the
        // writer; after pushing a run-length stream it still reports an error, so both happen.
        if (filterName.Equals(StringDecoder2.GetString(1580223846)))
        {
            context.PeekSsp().GetValue();
            if (context.IsTopOfType(typeof(ConfigTable)))
            {
                context.PeekConfigTable();
            }
            IStreamWriter3 writer = context.PeekStreamWriter();
            context.Push(new FileBackedStream(new RunLengthStream(writer.GetBaseStream())));
            ProtocolMessage.SendError(context, new TypeTokenTwo());
            return true;
        }
        // For the remaining names the table and writer are taken before the name is checked, so an
        // unknown name still consumes them before its error is reported.
        if (context.IsTopOfType(typeof(ConfigTable)))
        {
            context.PeekConfigTable();
        }
        IStreamWriter3 target = context.PeekStreamWriter();
        if (filterName.Equals(StringDecoder2.GetString(1580223756)))
        {
            context.Push(new FileBackedStream(new DeflateStreamWrapper(target.GetBaseStream())));
        }
        else if (filterName.Equals(StringDecoder2.GetString(1580223771)))
        {
            context.Push(new FileBackedStream(new Ascii85Stream(target.GetBaseStream())));
        }
        else if (filterName.Equals(StringDecoder2.GetString(1580223783)))
        {
            ProtocolMessage.SendError(context, new TypeTokenTwo());
            return true;
        }
        else if (filterName.Equals(StringDecoder2.GetString(1580223799)))
        {
            context.Push(new FileBackedStream(new FlushingDeflateStream(target.GetBaseStream())));
        }
        else if (filterName.Equals(StringDecoder2.GetString(1580223937)))
        {
            ProtocolMessage.SendError(context, new TypeTokenTwo());
            return true;
        }
        else if (filterName.Equals(StringDecoder2.GetString(1580223980)))
        {
            // This name pushes the base stream without any encoder.
            context.Push(new FileBackedStream(target.GetBaseStream()));
        }
        else
        {
            // Names that match no branch push nothing and are reported, as are the two names above
            // that report errors.
            ProtocolMessage.SendError(context, new TypeTokenTwo());
            return true;
        }
        return true;
    }
    /// <summary>
    /// Reading side: most names take an optional ConfigTable and a stream source, push a
    /// SignableDocumentStream over a decoder, and finally check that a stream source sits on top.
    /// </summary>
    public bool ApplyFilterChain(ExecutionContext context, string filterName)
    {
        ConfigTable parameters = null;
        // This name reads a text delimiter and an integer count first, then chooses its path by
        // what is on top of the context.
        if (filterName.Equals(StringDecoder2.GetString(1580223999)))
        {
            TextSegment2 delimiter = context.PeekAbei();
            int count = context.PeekSsp().GetValue();
            if (context.IsTopOfType(typeof(ConfigTable)))
            {
                // With a table present, a following array is taken and nothing is pushed, while a
                // text segment or anything else is reported as an error.
                parameters = context.PeekConfigTable();
                if (context.IsTopOfType(typeof(ArrayNode)))
                {
                    context.PeekAnb();
                }
                else if (context.IsTopOfType(typeof(TextSegment2)))
                {
                    context.PeekAbei();
                    ProtocolMessage.SendError(context, new TypeTokenTwo());
                }
                else
                {
                    ProtocolMessage.SendError(context, new TypeTokenTwo());
                }
            }
            else if (context.IsTopOfType(typeof(ArrayNode)))
            {
                // Without a table, an array is taken and pushed back unchanged.
                ArrayNode array = context.PeekAnb();
                context.Push(array);
            }
            else if (context.IsTopOfType(typeof(IStreamSource)))
            {
                IStreamSource source = context.PeekZgd();
                // A text segment source is read as-is only when count is 0 and the delimiter is
                // empty; a SignableDocumentStream source is wrapped in a StreamAdapter with the
                // count and delimiter text; any other source is reported.
                if (source is TextSegment2 && count == 0 && delimiter.Size() == 0)
                {
                    context.Push(new SignableDocumentStream(source.GetStream(), true));
                }
                else if (source is SignableDocumentStream)
                {
                    context.Push(new StreamAdapter((SignableDocumentStream)source, count, delimiter.ToText()));
                }
                else
                {
                    ProtocolMessage.SendError(context, new TypeTokenTwo());
                }
            }
            else
            {
                ProtocolMessage.SendError(context, new TypeTokenTwo());
            }
            // Returning here skips the final top-of-stack check that the other names go through.
            return true;
        }
        // The table is optional; only the parameterized decoder and the multi-step branch below
        // read it.
        if (context.IsTopOfType(typeof(ConfigTable)))
        {
            parameters = context.PeekConfigTable();
        }
        // The source is taken before the name is checked, so an unknown name still consumes it.
        IStreamSource streamSource = context.PeekZgd();
        if (filterName.Equals(StringDecoder2.GetString(1580223883)))
        {
            context.Push(new SignableDocumentStream(new ByteReader5(streamSource.GetStream()), true));
        }
        else if (filterName.Equals(StringDecoder2.GetString(1580223894)))
        {
            context.Push(new SignableDocumentStream(new ByteStream(streamSource.GetStream()), true));
        }
        else if (filterName.Equals(StringDecoder2.GetString(1580223906)))
        {
            // Needs the source stream to be a StreamBase; anything else raises
            // InvalidCastException, which Process reports. Like the two returns below, this skips
            // the final check.
            context.Push(new SignableDocumentStream(new LzwDecodeStream2((StreamBase)streamSource.GetStream()), true));
            return true;
        }
        else if (filterName.Equals(StringDecoder2.GetString(1580223922)))
        {
            context.Push(new SignableDocumentStream(new ResourceDecoder(streamSource.GetStream()), true));
        }
        else if (filterName.Equals(StringDecoder2.GetString(1580223580)))
        {
            context.Push(new SignableDocumentStream(new DecodingStream(streamSource.GetStream()), true));
        }
        else if (filterName.Equals(StringDecoder2.GetString(1580223594)))
        {
            context.Push(new SignableDocumentStream(new ParameterizedDecodingStream(streamSource.GetStream(), parameters), true));
            return true;
        }
        else if (filterName.Equals(StringDecoder2.GetString(1580223601)))
        {
            context.Push(new SignableDocumentStream(new IByteSource(streamSource.GetStream()), true));
            return true;
        }
        else if (filterName.Equals(StringDecoder2.GetString(1580223489)))
        {
            if (parameters != null)
            {
                ProtocolMessage entry = parameters.GetEntry(StringDecoder2.GetString(1580232699));
                if (entry != null)
                {
                    // A non-array entry fails the cast and is reported as a type error.
                    ArrayNode filters = (ArrayNode)entry;
                    System.IO.Stream input = streamSource.GetStream();
                    System.IO.MemoryStream buffer = new System.IO.MemoryStream();
                    // Stays null until a step yields the final bytes; buffer holds the output of
                    // the last draining step and starts out empty.
                    byte[] decoded = null;
                    for (int i = 0; i < filters.Count(); i++)
                    {
                        string name = filters.GetText(i).GetText();
                        if (name.Equals(StringDecoder2.GetString(1580223883)))
                        {
                            input = new ByteReader5(input);
                            buffer = new System.IO.MemoryStream();
                            int value;
                            // Each byte-level step drains its whole input into a fresh buffer,
                            // which then becomes the input of the next step.
                            while ((value = input.ReadByte()) != -1)
                            {
                                buffer.WriteByte((byte)value);
                            }
                            buffer.Position = 0L;
                            input = buffer;
                        }
                        else if (name.Equals(StringDecoder2.GetString(1580223894)))
                        {
                            input = new ByteStream(input);
                            buffer = new System.IO.MemoryStream();
                            int value;
                            while ((value = input.ReadByte()) != -1)
                            {
                                buffer.WriteByte((byte)value);
                            }
                            buffer.Position = 0L;
                            input = buffer;
                        }
                        else if (name.Equals(StringDecoder2.GetString(1580223922)))
                        {
                            // Drops the first two bytes of the buffer before decompressing; a
                            // buffer shorter than two bytes is reported as an error.
                            if (buffer.Length < 2L)
                            {
                                ProtocolMessage.SendError(context, new NamedTypeInfo2());
                                return true;
                            }
                            // Because the check uses buffer rather than input, this step placed
                            // first sees the initial empty buffer and errors; with 10 buffered
                            // bytes it decompresses bytes 2 to 9, and break ignores any later
                            // names.
                            byte[] data = new byte[buffer.Length - 2L];
                            System.Array.Copy(buffer.GetBuffer(), 2, data, 0, data.Length);
                            decoded = DeflateStreamAdapter.Decompress(data);
                            break;
                        }
                        else if (name.Equals(StringDecoder2.GetString(1580223906)))
                        {
                            // This name is accepted alone in the single-filter path but reported
                            // as an error inside a chain.
                            ProtocolMessage.SendError(context, new SerializableFault());
                            return true;
                        }
                        else if (name.Equals(StringDecoder2.GetString(1580223601)))
                        {
                            // As the last step, the IByteSource reads from buffer, the output of
                            // the last draining step, and sets decoded; any earlier position only
                            // wraps input for the next step.
                            if (i == filters.Count() - 1)
                            {
                                input = new IByteSource(buffer);
                                decoded = ((IByteSource)input).ReadDecodedBytes();
                            }
                            else
                            {
                                input = new IByteSource(input);
                            }
                        }
                        else
                        {
                            ProtocolMessage.SendError(context, new SerializableFault());
                            return true;
                        }
                    }
                    // A chain made only of draining steps, such as two byte-level names, leaves
                    // decoded null and is reported here.
                    if (decoded == null)
                    {
                        ProtocolMessage.SendError(context, new NamedTypeInfo2());
                        return true;
                    }
                    context.Push(new SignableDocumentStream(new ByteStreamWrapper(decoded), true));
                }
            }
            else
            {
                System.IO.Stream raw = streamSource.GetStream();
                // Sources that already decode are asked for their bytes directly; anything else is
                // copied byte by byte into a MemoryStream.
                if (raw is IByteSource)
                {
                    byte[] bytes = ((IByteSource)raw).ReadDecodedBytes();
                    context.Push(new SignableDocumentStream(new ByteStreamWrapper(bytes), true));
                }
                else if (raw is ResourceDecoder)
                {
                    byte[] bytes = ((ResourceDecoder)raw).ReadDecompressedBytes();
                    context.Push(new SignableDocumentStream(new ByteStreamWrapper(bytes), true));
                }
                else
                {
                    using (System.IO.MemoryStream copy = new System.IO.MemoryStream())
                    {
                        int value;
                        while ((value = raw.ReadByte()) != -1)
                        {
                            copy.WriteByte((byte)value);
                        }
                        copy.Position = 0L;
                        // ToArray returns a separate array, so disposing the MemoryStream at the
                        // end of the using block leaves the pushed data intact.
                        context.Push(new SignableDocumentStream(new ByteStreamWrapper(copy.ToArray()), true));
                    }
                }
            }
        }
        else
        {
            ProtocolMessage.SendError(context, new TypeTokenTwo());
            return true;
        }
        // After a push the top should be a stream source; otherwise a NameOnlyHandler error is
        // reported.
        if (!context.IsTopOfType(typeof(IStreamSource)))
        {
            ProtocolMessage.SendError(context, new NameOnlyHandler());
        }
        return true;
    }
    public override bool Process(ExecutionContext context)
    {
        string filterName = context.PeekIxt().GetText();
        try
        {
            // The suffix test is ordinal, so case rules and culture don't change the routing.
            return filterName.EndsWith(StringDecoder2.GetString(1580234146), System.StringComparison.Ordinal) ? TryApplyFilter(context, filterName) : ApplyFilterChain(context, filterName);
        }
        catch (System.InvalidCastException)
        {
            ProtocolMessage.SendError(context, new NameOnlyHandler());
            return true;
        }
        catch (System.IO.IOException)
        {
            ProtocolMessage.SendError(context, new DescribedItem3());
            return true;
        }
    }
}
