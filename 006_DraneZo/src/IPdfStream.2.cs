/*
 * Disposable drawable block source with an open flag that can be read and set, and a title.
 */
using System.Runtime.CompilerServices;
using System;

       internal interface IPdfStream : IDrawable2, IVisualSequence, IBlockSource2, System.IDisposable
    {
        bool IsOpen();
        void SetOpen(bool open);
        string GetTitle();
    }
