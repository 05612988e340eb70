/*
 * Disposable writer that exposes an IStreamReader info object and an efw format. It saves with
 * SaveOptions to a file path, to a Stream or to a target the implementation chooses, and each of
 * the three has a synchronous form and a cancellable Task form.
 */
using System.Runtime.CompilerServices;
using System;

       internal interface IDocumentWriter2 : System.IDisposable
    {
        IStreamReader GetInfo();
        efw GetFormat();
        void Save(string path, DraneZo.SaveOptions options);
        void Save(System.IO.Stream stream , DraneZo.SaveOptions options);
        void Save(DraneZo.SaveOptions options);
        System.Threading.Tasks.Task SaveAsync(string path , DraneZo.SaveOptions options , System.Threading.CancellationToken cancellationToken);
        System.Threading.Tasks.Task SaveAsync(System.IO.Stream stream , DraneZo.SaveOptions options , System.Threading.CancellationToken cancellationToken);
        System.Threading.Tasks.Task SaveAsync(DraneZo.SaveOptions options , System.Threading.CancellationToken cancellationToken);
    }
