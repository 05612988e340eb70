/*
 * Declares a FilterKind filter that encodes stream to stream and decodes into a returned stream,
 * given a predictor and parameters.
 */
using System.IO;

internal interface IStreamFilter
{
    FilterKind GetFilter();

    void Encode(Stream input, Stream output, int predictor, object[] parameters);

    Stream Decode(Stream input, int predictor, object[] parameters);

    bool CanTransformMultipleBlocks();
}
