/*
 * Disposable image factory that is also a path builder. It creates bitmap frames from bytes, from
 * raw buffers with dimensions, from streams or render surfaces, or empty at a given size, and also
 * creates rendering viewports, decoders and path point arrays.
 */
using System;
using System.Drawing;
using System.IO;

internal interface IImageFactory : IPathBuilder, IDisposable
{
	ICanvasViewport CreateRendering(RectangleF bounds, float scale, bool antialias, IStrokeStyle2[] strokes, RenderOptions options);

	IBitmapFrame CreateFromBytes(byte[] data);

	IBitmapFrame CreateFromBuffer(byte[] data, int width, int height);

	IBitmapFrame CreateFromStream(Stream stream);

	IBitmapFrame CreateFromSource(IRenderSurface2 source);

	IBitmapFrame CreateEmpty(int width, int height);

	IImageSource CreateDecoder(byte[] data);

	PointF[] GetPoints(object path);
}
