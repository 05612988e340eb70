using Aspose.Email;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Email
{
    /// <summary>
    /// <see cref="EmailContent"/> attachment. Usually image.
    /// </summary>
    public class EmailEmbeddedObject : EmailAttachmentBase
    {
        /// <summary>
        /// Kept as the typed linked resource so the collection can find and remove it from
        /// whichever resource list holds it.
        /// </summary>
        private LinkedResource linkedResource;

        /// <summary>
        /// Create new instance.
        /// </summary>
        /// <param name="content">Embedded object's containter.</param>
        /// <param name="linkedResource">Linked resource.</param>
        internal EmailEmbeddedObject(EmailContent content, LinkedResource linkedResource)
            : base(content, linkedResource)
        {
            this.linkedResource = linkedResource;
        }

        /// <summary>
        /// Gets the internal linked resource.
        /// </summary>
        /// <returns>Linked resource.</returns>
        internal LinkedResource GetLinkedResource()
        {
            return this.linkedResource;
        }
    }
}
