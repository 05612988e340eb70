/*
 * Saves to a binary writer, given a graphics context and save options.
 */
using DraneZo;

internal interface IDocumentWriter
{
    void Save(IBinaryWriter writer, IGraphicsContext4 context, SaveOptions options);
}
