/*
 * Disposable rendering context, also an IResourceHolder and a whr. It reads and sets clip and
 * dirty flags, reports bounds with or without clipping as RectangleF, gives style, brush, pen,
 * matrix and layout objects, and can clone itself.
 */
using System.Runtime.CompilerServices;
using System;

    [ComInterfaceTypeAttribute(ComponentPriority.InterfaceIsIDispatch)]
       internal interface IRenderContext2 : IResourceHolder, System.IDisposable, whr
    {
        bool IsClipped();
        /// <summary>
        /// Out parameters must be assigned on every normal return, so data and info are set even
        /// when the result is false.
        /// </summary>
        bool TryReadData(jzg source , vje options , out byte[] data , out ImageInfo info , System.Threading.CancellationToken cancellationToken);
        DrawCommand GetStyle();
        ColorSpaceInput GetClip();
        ICssStyleDeclaration2 GetBrush();
        rln GetStartPoint();
        rln GetEndPoint();
        IRenderContext2 Clone();
        System.Drawing.RectangleF GetClipBounds();
        System.Drawing.RectangleF GetBounds(bool clipped);
        System.Drawing.RectangleF GetVisibleBounds();
        void SetDirty(bool dirty);
        void SetClipped(bool clipped);
        IStyleComputer GetMatrix();
        IGraphicsFactory GetLayout();
        zsf GetPen();
        bool IsDirty();
    }
