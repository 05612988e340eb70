using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Options;
using GalnoRas.Watermark.Search.Objects;
using System;
using System.Collections.Generic;
using System.IO;

namespace GalnoRas.Watermark.Contents
{
    /// <summary>
    /// A base class for the open content unit.
    /// </summary>
    public abstract partial class Content : ContentPart, IDisposable
    {
        private bool disposed;
        /// <summary>
        /// Not copied: SetSearchableObjects writes into this instance, so anything else holding the
        /// same settings sees the change.
        /// </summary>
        private readonly WatermarkerSettings settings;
        private EventHandler saved;
        private StreamHolder stream;

        /// <summary>
        /// Saves open content to file path.
        /// </summary>
        /// <param name="outputFilePath">The output file path.</param>
        internal abstract void Save3(string outputFilePath);

        /// <summary>
        /// Saves open content to the stream.
        /// </summary>
        /// <param name="outputStream">The output stream.</param>
        internal abstract void Save5(Stream outputStream);

        /// <summary>
        /// Saves open content to file path. Allows to specify the <see cref="T:GalnoRas.Watermark.Options.SaveOptions" />.
        /// </summary>
        /// <param name="outputFilePath">The output file path.</param>
        /// <param name="saveOptions">The save options.</param>
        internal abstract void Save2(string outputFilePath, SaveOptions saveOptions);

        /// <summary>
        /// Saves open content to the stream. Allows to specify the <see cref="T:GalnoRas.Watermark.Options.SaveOptions" />.
        /// </summary>
        /// <param name="outputStream">The output stream.</param>
        /// <param name="saveOptions">The save options.</param>
        internal abstract void Save4(Stream outputStream, SaveOptions saveOptions);

        /// <summary>
        /// Adds the specific watermark.
        /// </summary>
        /// <param name="watermark">The watermark.</param>
        /// <param name="watermarkOptions">The watermark options.</param>
        internal abstract AddWatermarkResult InnerAdd(Watermark watermark, WatermarkOptions watermarkOptions);

        /// <summary>
        /// Generates the preview.
        /// </summary>
        /// <param name="previewOptions">The preview options.</param>
        internal abstract void InnerGeneratePreview(PreviewOptions previewOptions);

        /// <summary>
        /// Objects disposed together with this content, in the order they were tracked.
        /// </summary>
        private readonly List<IDisposable> disposables = new List<IDisposable>();

        internal Content(StreamHolder disposableStream, ContentContext2 originalStream, LoadOptions loadOptions, WatermarkerSettings settings)
            : base(null, originalStream)
        {
            // Runs before any other constructor step.
            ContentWatermarkRegistry.Initialize();

            this.settings = settings;

            // This content becomes the owner of the stream and disposes it in Dispose.
            this.ToStreamSource(disposableStream);
        }
        internal WatermarkerSettings GetSettings2() => this.settings;

        internal SearchableObjects GetSearchableObjects() => this.settings.SearchableObjects;

        internal void SetSearchableObjects(SearchableObjects searchableObjects)
        {
            this.settings.SearchableObjects = searchableObjects;
        }

        internal EventHandler GetChangedHandler() => this.saved;

        internal void SetChangedHandler(EventHandler saved)
        {
            this.saved = saved;
        }

        internal StreamHolder GetSource() => this.stream;

        private void ToStreamSource(StreamHolder disposableStream)
        {
            this.stream = disposableStream;
        }

        /// <summary>
        /// Saves open content to file path.
        /// </summary>
        internal void SaveAs(string outputFilePath)
        {
            // A null or empty path is rejected before OnPrepare runs or anything is written.
            ArgumentChecker.ThrowIfNullOrEmpty(nameof(outputFilePath), outputFilePath);

            EnsureInitialized();

            this.Save3(outputFilePath);
        }

        /// <summary>
        /// Saves open content to the stream.
        /// </summary>
        internal void SaveAs(Stream outputStream)
        {
            ArgumentChecker.ThrowIfNull(nameof(outputStream), outputStream);

            this.EnsureInitialized();

            this.Save5(outputStream);
        }

        /// <summary>
        /// Saves open content to the source stream.
        /// </summary>
        internal virtual void Save()
        {
            // Rewind and truncate so the new output fully replaces the old bytes. Without
            // SetLength(0), a shorter output would leave stale trailing bytes.
            this.GetSource().ResetLocation();
            this.GetSource().SetLength(0);

            this.SaveAs(this.GetSource().GetStream());

            // Raised only after the write returns. If saving throws, no event fires and the source
            // may be left truncated.
            this.RaiseChanged();
        }

        /// <summary>
        /// Saves open content to the source stream. Allows to specify the <see cref="T:GalnoRas.Watermark.Options.SaveOptions" />.
        /// </summary>
        /// <param name="saveOptions">The save options.</param>
        internal virtual void Save(SaveOptions saveOptions)
        {
            this.GetSource().ResetLocation();
            this.GetSource().SetLength(0);

            this.SaveAs(this.GetSource().GetStream(), saveOptions);

            this.RaiseChanged();
        }

        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal virtual void OnPrepare()
        {
        }

        /// <summary>
        /// OnPrepare is skipped whenever the registry reports invariant.
        /// </summary>
        internal void EnsureInitialized()
        {
            if (!ContentWatermarkRegistry.IsInvariant())
            {
                this.OnPrepare();
            }
        }

        internal void TrackDisposable(IDisposable disposable)
        {
            // Prevents double tracking, so a tracked object is disposed only once by Dispose.
            if (!this.disposables.Contains(disposable))
            {
                this.disposables.Add(disposable);
            }
        }

        internal static FileFormatInfo2 Load(string filePath)
        {
            FileFormatInfo2 fileInfo = default;
            // FileShare.Read lets other readers open the file meanwhile. The using block closes it
            // on return or on exception.
            using (FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                fileInfo = Load(fileStream);
            }
            return fileInfo;
        }

        internal static FileFormatInfo2 Load(Stream stream)
        {
            // Any exception during detection is swallowed and yields Default. A null loader also
            // yields Default.
            IContentLoader @object = null;
            FileFormatInfo2 fileTypeInfo;
            try
            {
                @object = CodecRegistry.GetInstance().DoCreate(new StreamHolder(stream, false));

                if (@object == null)
                {
                    return FileFormatInfo2.Default;
                }
                fileTypeInfo = @object.GetFileTypeInfo();
            }
            catch
            {
                fileTypeInfo = FileFormatInfo2.Default;
            }
            return fileTypeInfo;
        }

        internal bool UntrackDisposable(IDisposable disposable)
        {
            // Returns false if the object was not tracked. An untracked object is not disposed by
            // this content.
            return this.disposables.Remove(disposable);
        }

        internal void RaiseChanged()
        {
            // Raise changed event
            if (GetChangedHandler() != null)
                GetChangedHandler()(this, new EventArgs());
        }

        #region IDisposable Support

        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        /// <param name="disposing">
        /// If set to true the object will release all resources,
        /// if set to false then only unmanaged resources will be released.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls do nothing.
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Skips a source that has already been disposed.
                if (!GetSource().IsDisposed())
                    GetSource().Dispose();

                // If one Dispose throws, the remaining objects are not disposed, the list is not
                // cleared, and disposed stays false.
                foreach (IDisposable current in this.disposables)
                {
                    current.Dispose();
                }

                this.disposables.Clear();
            }

            // Also set when disposing is false, so a later Dispose(true) returns early without
            // releasing managed resources.
            this.disposed = true;
        }
        #endregion
    }
}
