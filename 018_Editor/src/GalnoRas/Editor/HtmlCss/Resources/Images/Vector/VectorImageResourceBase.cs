/*
 * Common base for the vector image resources. It holds the state the subclasses fill in their
 * constructors: name, stream and its start position, cached Base64 text, dimensions and the
 * disposed flag. It derives the file name with extension from the name and the subclass Type. It
 * also guards AspectRatio and LinearDimensions against use after Dispose and raises the Disposed
 * event when a subclass asks for it.
 */
using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

namespace GalnoRas.Editor.HtmlCss.Resources.Images.Vector
{
    public abstract class VectorImageResourceBase : IImageResource, IHtmlResource, IAuxDisposable, IDisposable, IEquatable<IHtmlResource>, IImage
    {
        protected string _name;
        /// <summary>
        /// Offset in _binaryContent where the image begins; readers seek here before reading.
        /// </summary>
        protected long _streamOrigPosition;
        protected Stream _binaryContent;
        protected string _textContent;
        protected Ratio _aspectRatio;
        protected Dimensions _linearDimensions;
        protected bool _isDisposed;


        public abstract ImageType Type { get; }

        public abstract Stream ByteContent { get; }

        public abstract string TextContent { get; }

        public abstract void Save(string fullPathToFile);

        public abstract void SaveToPng(Stream outputPngContent);
        
        public abstract void Dispose();


        protected VectorImageResourceBase()
        {
        }


        public string Name => _name;

        public string FilenameWithExtension => _name + StringTable.Lookup(2080127476) + Type.FileExtension;

        IResourceType IHtmlResource.Type => Type;

        public Ratio AspectRatio
        {
            get
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException(StringTable.Lookup(2080141070));
                }

                return _aspectRatio;
            }
        }

        public Dimensions LinearDimensions
        {
            get
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException(StringTable.Lookup(2080141070));
                }

                return _linearDimensions;
            }
        }

        /// <summary>
        /// Equality is reference identity, so two images with identical bytes are still unequal.
        /// </summary>
        public bool Equals(IHtmlResource other) => ReferenceEquals(this, other);


        public bool IsDisposed => _isDisposed;

        public event EventHandler Disposed;

        protected void FireDisposedEvent()
        {
            // Each subclass Dispose returns early once the object is disposed, so the event fires
            // at most once per object.
            Disposed?.Invoke(this, EventArgs.Empty);
        }
    }
}
