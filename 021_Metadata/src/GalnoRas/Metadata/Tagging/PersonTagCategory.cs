namespace GalnoRas.Metadata.Tagging
{
              /// <summary>  
           /// A tag category for person names.  
           /// </summary>  
           /// <seealso cref="GalnoRas.Metadata.Tagging.TagCategory" />  
           public class PersonTagCategory : TagCategory  
    {
        /// <summary>  
               /// Initializes a new instance of the <see cref="PersonTagCategory"/> class.  
               /// </summary>  
               internal PersonTagCategory()
        {
            // Each tag gets this category instance as its owner. Equality between tags compares
            // only the id, so a tag built elsewhere with the same id still equals these.
            this.Creator = new PropertyTag(PropertyTagId.PersonCreator, this);
            this.Contributor = new PropertyTag(PropertyTagId.PersonContributor, this);
            this.Editor = new PropertyTag(PropertyTagId.PersonEditor, this);
            // Every property here is created once in the constructor and has a private setter, so
            // callers always see the same tag instance for the life of this category.
            this.Model = new PropertyTag(PropertyTagId.PersonModel, this);
            this.Client = new PropertyTag(PropertyTagId.PersonClient, this);
            this.Manager = new PropertyTag(PropertyTagId.PersonManager, this);
            this.Publisher = new PropertyTag(PropertyTagId.PersonPublisher, this);
            this.Artist = new PropertyTag(PropertyTagId.PersonArtist, this);
            // A new person tag needs a property, a matching PropertyTagId and a line here; a
            // property left unset stays null.
            this.Recipient = new PropertyTag(PropertyTagId.PersonRecipient, this);
        }

        /// <summary>  
               /// Gets the creator.  
               /// </summary>  
               /// <value>  
               /// The creator.  
               /// </value>  
               public PropertyTag Creator { get; private set; }

        /// <summary>  
               /// Gets the contributor.  
               /// </summary>  
               /// <value>  
               /// The contributor.  
               /// </value>  
               public PropertyTag Contributor { get; private set; }

        /// <summary>  
               /// Gets the editor.  
               /// </summary>  
               /// <value>  
               /// The editor.  
               /// </value>  
               public PropertyTag Editor { get; private set; }

        /// <summary>  
               /// Gets the model.  
               /// </summary>  
               /// <value>  
               /// The model.  
               /// </value>  
               public PropertyTag Model { get; private set; }

        /// <summary>  
               /// Gets the client.  
               /// </summary>  
               /// <value>  
               /// The client.  
               /// </value>  
               public PropertyTag Client { get; private set; }

        /// <summary>  
               /// Gets the manager.  
               /// </summary>  
               /// <value>  
               /// The manager.  
               /// </value>  
               public PropertyTag Manager { get; private set; }

        /// <summary>  
               /// Gets the publisher.  
               /// </summary>  
               /// <value>  
               /// The publisher.  
               /// </value>  
               public PropertyTag Publisher { get; private set; }

        /// <summary>  
               /// Gets the artist.  
               /// </summary>  
               /// <value>  
               /// The artist.  
               /// </value>  
               public PropertyTag Artist { get; private set; }

        /// <summary>  
               /// Gets the recipient.  
               /// </summary>  
               /// <value>  
               /// The recipient.  
               /// </value>  
               public PropertyTag Recipient { get; private set; }

    }
}
