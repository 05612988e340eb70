/// <summary>
/// Stream filter that decodes LZW data. TransformStream rewinds the input and reads up to five
/// integer settings from an optional map given as the first parameter. It builds an LzwDecodeStream
/// from those settings and wraps it in a 4 KB buffer. Transform drains that stream into the output
/// in 4096-byte chunks. An OutOfMemoryException while copying is rethrown only when the map's
/// context yields a scoped ImageDownscaler; otherwise Transform returns with the output written so
/// far. IsReversible reports the shared static flag.
/// </summary>
internal sealed class StreamCopier5 : IStreamFilter2
{
    private readonly object lockObj = new object();

    /// <summary>
    /// This flag is static and mutable, so changing it alters IsReversible for every instance.
    /// </summary>
    internal static bool enabled = true;

    public ObjectKind3 CreateContext()
    {
        return ObjectKind3.Filter;
    }

    public void Transform(System.IO.Stream input, System.IO.Stream output, int length, params object[] parameters)
    {
        INamedValueMap streamsLimit = null;
        // Only the first parameter is considered, and only when it is an INamedValueMap; anything
        // else leaves the map null.
        if (parameters != null && parameters.Length > 0)
            streamsLimit = parameters[0] as INamedValueMap;

        // Empty input writes nothing and never builds the decoder. Reading Length requires a
        // seekable stream.
        if (input.Length == 0)
            return;

        using (System.IO.Stream wrapper = TransformStream(input, length, parameters))
        {
            try
            {
                byte[] buffer = new byte[1 * 1024 * 4];
                int read;
                // The loop ends when Read returns 0, and each chunk is written with exactly the
                // count that was read.
                while ((read = wrapper.Read(buffer, 0, buffer.Length)) > 0)
                    output.Write(buffer, 0, read);
            }
            catch (System.OutOfMemoryException)
            {
                // With no map, or with a context that is not scoped, memory exhaustion is
                // swallowed and the output is left partial.
                if (streamsLimit != null && ImageDownscaler.FromContext(streamsLimit.GetContext()).IsScoped())
                    throw;
            }
        }
    }

    public System.IO.Stream TransformStream(System.IO.Stream input, int defaultSize, params object[] parameters)
    {
        // Decoding always starts from the beginning of the input, whatever its current position.
        input.Seek(0, System.IO.SeekOrigin.Begin);

        // The defaults are 1 for header, footer, subset arrays and encoding, and 8 for subset
        // strings. Each default is replaced only when its key is present.
        int headerCapacity = 1 * 1;
        int footerCapacity = 1 * 1;
        int subsetArraysCapacity = 1 * 1;
        int subsetStringsCapacity = 1 * 8;
        int encodingCapacity = 1 * 1;

        INamedValueMap streamsLimit =
            parameters != null && parameters.Length > 0 ?
                parameters[0] as INamedValueMap :
                null;

        if (streamsLimit != null)
        {
            // The map is first replaced by the result of ResolveTypeArgument with defaultSize, and
            // the keys below are looked up in that result.
            streamsLimit = ResultFactory3.ResolveTypeArgument(streamsLimit, defaultSize);
            if (streamsLimit.ContainsKey(StringDecoder2.GetString(1581141245)))
            {
                headerCapacity =
                    streamsLimit
                        .GetChild(StringDecoder2.GetString(1581141245))
                        .GetSm()
                        .GetIntValue();
            }

            if (streamsLimit.ContainsKey(StringDecoder2.GetString(1581235617)))
            {
                footerCapacity =
                    streamsLimit
                        .GetChild(StringDecoder2.GetString(1581235617))
                        .GetSm()
                        .GetIntValue();
            }

            if (streamsLimit.ContainsKey(StringDecoder2.GetString(1581141133)))
            {
                subsetArraysCapacity =
                    streamsLimit
                        .GetChild(StringDecoder2.GetString(1581141133))
                        .GetSm()
                        .GetIntValue();
            }

            if (streamsLimit.ContainsKey(StringDecoder2.GetString(1580231550)))
            {
                subsetStringsCapacity =
                    streamsLimit
                        .GetChild(StringDecoder2.GetString(1580231550))
                        .GetSm()
                        .GetIntValue();
            }

            if (streamsLimit.ContainsKey(StringDecoder2.GetString(1581140369)))
            {
                encodingCapacity =
                    streamsLimit
                        .GetChild(StringDecoder2.GetString(1581140369))
                        .GetSm()
                        .GetIntValue();
            }
        }

        LzwDecodeStream source = new LzwDecodeStream(
            input,
            headerCapacity,
            footerCapacity,
            subsetArraysCapacity,
            subsetStringsCapacity,
            encodingCapacity);
        source.Reset();

        // The 4096-byte buffer matches the copy buffer used in Transform.
        return new System.IO.BufferedStream(source, 1 * 1024 * 4);
    }

    public bool IsReversible()
    {
        return enabled;
    }
}
