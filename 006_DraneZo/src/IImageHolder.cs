using System;



using System.Drawing.Drawing2D;

using DraneZo;

/// <summary>
/// A disposable holder that hands out its image source.
/// </summary>
internal interface IImageHolder : rld, IDisposable
{
    IImageSource3 GetImageSource();
}
