using System.IO;

internal sealed partial class StreamTransformer : IStreamFilter
{
    public DecodeMode GetFilterParams()
    {
        return DecodeMode.Keyed;
    }

    /// <summary>
    /// Both streams are rewound, so output is written from position 0. An empty args array throws.
    /// A null or non-dictionary first argument means no key stream.
    /// </summary>
    public void Filter(Stream input, Stream output, int objectNumber, params object[] args)
    {
        IObjectDictionary parameters;
        input.Seek(0, SeekOrigin.Begin);
        output.Seek(0, SeekOrigin.Begin);
        IObjectDictionary candidate = args[0] as IObjectDictionary;
        parameters = candidate;
        IStyleSource2 source = null;
        if (parameters != null)
        {
            parameters = KeyFactory.ResolveDictionary(parameters, objectNumber);
            if (parameters.ContainsKey(StringTable2.GetString2(-1500181476)))
            {
                source = parameters.GetValue(StringTable2.GetString2(-1500181476)).GetAttributes();
            }
        }

        // Stays null when there are no parameters or the key entry is absent. The reader is then
        // built with a null key stream.
        Stream keyStream = null;
        if (source != null)
        {
            keyStream = source.GetContent().ToStream();
        }

        KeyedStreamReader reader = new KeyedStreamReader(input, keyStream);
        int value;
        int endOfStream = -1;
        // Reading continues until ReadNext returns -1.
        do
        {
            value = reader.ReadNext();
            output.WriteByte((byte)value);
        }
        while (value != endOfStream);
    }

    /// <summary>
    /// Decoding only; this filter cannot encode.
    /// </summary>
    public bool IsReversible()
    {
        return false;
    }
}
