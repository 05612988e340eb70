/*
 * Collects the email's linked resources as embedded objects and lets callers add or remove them.
 * On creation it gathers the resources on the message itself first, then those of each alternate
 * view, in order. New objects are added only at message level, while removal searches the message
 * and then each alternate view.
 */
using Aspose.Email;
using Aspose.Email.Mime;
using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Resources;
using System.IO;
using AsposeLinkedResource = Aspose.Email.LinkedResource;

namespace GalnoRas.Watermark.Contents.Email
{
    /// <summary>
    /// <see cref="EmailEmbeddedObject"/> collection, contained within <see cref="EmailContent"/>.
    /// </summary>
    public class EmailEmbeddedObjectCollection : RemoveOnlyListBase<EmailEmbeddedObject>
    {
        private readonly EmailContent content;

        /// <summary>
        /// Create new instance.
        /// </summary>
        /// <param name="content">Embedded object collection's containter.</param>
        internal EmailEmbeddedObjectCollection(EmailContent content)
        {
            this.content = content;
            // Message-level resources are gathered first, so they take the lowest indexes in the
            // collection.
            this.GetEmbeddedObjects(content.GetMailMessage().LinkedResources);
            foreach (AlternateView alterView in content.GetMailMessage().AlternateViews)
            {
                this.GetEmbeddedObjects(alterView.LinkedResources);
            }
        }

        /// <summary>
        /// Create new embedded object.
        /// </summary>
        /// <param name="fileContent">Embedded object's file content.</param>
        /// <param name="name">Embedded object's file name.</param>
        public void Add(byte[] fileContent, string name)
        {
            ContentWatermarkRegistry.EnsureInitialized();
            ArgumentChecker.ArgumentNotNull(nameof(name), name);
            MemoryStream fileStream = new MemoryStream(fileContent);
            this.content.TrackDisposable(fileStream);
            // The media type is parsed from the name, and the content type's name keeps only the
            // file part; for example, "images/logo.png" gives "logo.png".
            LinkedResource linkedResource = new LinkedResource(fileStream, MediaTypeNames.ParseName(name))
            {
                ContentType =
                {
                    Name = Path.GetFileName(name)
                }
            };
            // Added at message level only, never to an alternate view.
            this.content.GetMailMessage().LinkedResources.Add(linkedResource);
            this.GetItems().Add(new EmailEmbeddedObject(this.content, linkedResource));
        }

        internal override void OnItemRemoving(EmailEmbeddedObject item)
        {
            // Stops at the first collection that removes the resource. If neither the message nor
            // any view holds it, nothing happens here.
            if (this.content.GetMailMessage().LinkedResources.Remove(item.GetLinkedResource()))
            {
                return;
            }

            foreach (AlternateView alterView in this.content.GetMailMessage().AlternateViews)
            {
                if (alterView.LinkedResources.Remove(item.GetLinkedResource()))
                {
                    return;
                }
            }
        }

        private void GetEmbeddedObjects(LinkedResourceCollection linkedResources)
        {
            // Each resource is wrapped with the shared content, so stream replacements are tracked
            // by it.
            foreach (AsposeLinkedResource resource in linkedResources)
            {
                this.GetItems().Add(new EmailEmbeddedObject(this.content, resource));
            }
        }
    }
}
