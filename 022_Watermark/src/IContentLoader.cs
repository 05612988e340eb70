/*
 * Contract to load content from load options and settings, and to save content to a stream holder.
 */
using GalnoRas.Watermark.Contents;
using GalnoRas.Watermark.Options;

internal interface IContentLoader
{
    Content LoadContent(LoadOptions p0, GalnoRas.Watermark.WatermarkerSettings p1);
    void SaveContent(StreamHolder p0);
}
