/*
 * Stream filter of a given type that encodes into an output stream or decodes to a new stream,
 * taking a level and parameters.
 */
using System.IO;

internal interface IStreamTransform
{
    nok GetFilterType();

    void Encode(Stream input, Stream output, int level, object[] parameters);

    Stream Decode(Stream input, int level, object[] parameters);

    bool IsEncoderSupported();
}
