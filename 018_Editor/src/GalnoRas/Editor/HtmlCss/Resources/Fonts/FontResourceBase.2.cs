/*
 * Holds one font as a binary stream plus a cached Base64 copy and serves it through IHtmlResource.
 * Subclass constructors fill the protected fields, and the base only reads them. ByteContent,
 * TextContent and Save each rewind the stream to _streamOrigPosition first, so every read starts
 * at the font's first byte and not at zero. Dispose releases the stream, clears the cached text
 * and raises Disposed once, after which the content accessors throw ObjectDisposedException. Two
 * resources are equal only if they are the same object.
 */
using GalnoRas.Editor.HtmlCss.Resources.Images;

namespace GalnoRas.Editor.HtmlCss.Resources.Fonts
{
    using System;
    using System.IO;

    public abstract class FontResourceBase : IHtmlResource, IEquatable<FontResourceBase>
    {
        protected string _name;
        /// <summary>
        /// Offset in _binaryContent where the font data begins; for a stream passed to a subclass
        /// constructor this is its position at construction time.
        /// </summary>
        protected long _streamOrigPosition;
        protected Stream _binaryContent;
        /// <summary>
        /// Null means TextContent has not been computed yet; the string constructors fill it up
        /// front and Dispose clears it.
        /// </summary>
        protected string _base64TextContent;



        /// <inheritdoc />
        public abstract FontType Type { get; }



        protected FontResourceBase()
        {
        }



        /// <inheritdoc />
        public string Name
        {
            get { return this._name; }
        }

        /// <inheritdoc />
        public string FilenameWithExtension
        {
            // For example, name "logo" with the Ttf type gives "logo.ttf".
            get { return this._name + '.' + this.Type.FileExtension; }
        }

        /// <exception cref="ObjectDisposedException" />
        /// <inheritdoc />
        IResourceType IHtmlResource.Type
        {
            get { return this.Type; }
        }

        /// <exception cref="ObjectDisposedException" />
        /// <inheritdoc />
        public Stream ByteContent
        {
            get
            {
                if (this._isDisposed) throw new ObjectDisposedException(string.Empty);
                // The stream is shared, not copied, so a caller's reads move its position; the
                // next call rewinds it again.
                this._binaryContent.Position = this._streamOrigPosition;
                return this._binaryContent;
            }
        }

        /// <exception cref="ObjectDisposedException" />
        /// <inheritdoc />
        public string TextContent
        {
            get
            {
                if (this._isDisposed) throw new ObjectDisposedException(string.Empty);

                // Returns the cached string, so the stream is converted at most once per instance.
                if (this._base64TextContent != null) return this._base64TextContent;

                this._binaryContent.Position = this._streamOrigPosition;
                this._base64TextContent = Base64Images.StreamToBase64(this._binaryContent, true);
                // Rewinds again after conversion so the stream is left at the font's start for
                // ByteContent and Save.
                this._binaryContent.Position = this._streamOrigPosition;
                return this._base64TextContent;
            }
        }

        /// <exception cref="ObjectDisposedException" />
        /// <exception cref="ArgumentException" />
        /// <inheritdoc />
        public void Save(string fullPathToFile)
        {
            if (this._isDisposed) throw new ObjectDisposedException(string.Empty);

            // File.Create replaces an existing file, and a bad path surfaces as its
            // ArgumentException.
            using (FileStream fromFileStream = File.Create(fullPathToFile))
            {
                this._binaryContent.Position = this._streamOrigPosition;
                StreamUtilities.CopyStream(this._binaryContent, fromFileStream, true);
            }
        }

        /// <inheritdoc />
        public bool Equals(IHtmlResource other)
        {
            // Reference equality, so two resources with identical bytes and names are still
            // unequal.
            return Object.ReferenceEquals(this, other);
        }



        #region IEquatable<FontResourceBase> implementation

        /// <summary>
        /// Checks equality of the current object and another instance.
        /// </summary>
        /// <param name="other">The instance to compare with the current instance.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(FontResourceBase other)
        {
            return Object.ReferenceEquals(this, other);
        }

        #endregion

        #region IDisposable implementation

        /// <inheritdoc />
        public void Dispose()
        {
            // Repeated calls return here, so the stream is disposed and Disposed is raised only
            // once.
            if (this._isDisposed) return;

            // For stream-based subclass constructors this is the caller's own stream, which is
            // disposed along with the resource.
            this._binaryContent.Dispose();
            this._base64TextContent = null;

            // The flag is set before raising the event so handlers already see IsDisposed as true.
            this._isDisposed = true;
            this.OnDisposed(EventArgs.Empty);
        }

        /// <summary>
        /// Called when current instance has been disposed.
        /// </summary>
        /// <param name="e">Arguments of the event being raised.</param>
        void OnDisposed(EventArgs e)
        {
            // Copied to a local so the null check and the call use the same delegate even if a
            // handler unsubscribes in between.
            EventHandler handler = this.Disposed;
            if (handler != null) handler(this, e);
        }

        /// <inheritdoc />
        public bool IsDisposed
        {
            get { return this._isDisposed; }
        }

        /// <inheritdoc />
        public event EventHandler Disposed;

        private bool _isDisposed;

        #endregion
    }
}
