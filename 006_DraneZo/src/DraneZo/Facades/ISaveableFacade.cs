/*
 * Extends the bindable facade so the result can be saved to a file path or a stream.
 */
using System;
using System.IO;

namespace DraneZo.Facades
{
    public interface ISaveableFacade : IFacade, IDisposable
    {
        void Save(string destFile);

        void Save(Stream destStream);
    }
}
