using System;
using System.Text;
using GalnoRas.Metadata.Xmp.Resources;

namespace GalnoRas.Metadata.Xmp.Types.Complex.Version
{
    /// <summary>
    /// Respresents format element structure of XMP version resource data type.
    /// </summary>
    public sealed class Version : XmpComplexType
    {
        private string comments;

        private ResourceEvent.ResourceEvent versionEvent;
        private string modifier;
        private DateTime modifiedDate;
        private string versionText;

        /// <summary>
        /// Initializes new instance of <see cref="Version"/> class.
        /// </summary>
        public Version() : base(Values.Prefix, Values.Namespace)
        {
            // Starts with a default event because GetXmpRepresentation calls
            // VersionEvent.GetXmpRepresentation() without a null check. VersionEvent must be
            // non-null when rendering.
            VersionEvent = new ResourceEvent.ResourceEvent();
        }

        /// <summary>
        /// Gets or sets the comments.
        /// </summary>
        public string Comments
        {
            get { return comments; }
            set { comments = value; }
        }

        /// <summary>
        /// Gets or sets the version event.
        /// </summary>
        public ResourceEvent.ResourceEvent VersionEvent
        {
            get { return versionEvent; }
            set { versionEvent = value; }
        }

        /// <summary>
        /// Gets or sets the modifier (entity name).
        /// </summary>
        public string Modifier
        {
            get { return modifier; }
            set { modifier = value; }
        }

        /// <summary>
        /// Gets or sets the modified date of resource.
        /// </summary>
        public DateTime ModifiedDate
        {
            get { return modifiedDate; }
            set { modifiedDate = value; }
        }

        /// <summary>
        /// Gets or sets the version text.
        /// </summary>
        public string VersionText
        {
            get { return versionText; }
            set { versionText = value; }
        }

        /// <summary>
        /// Writes five child elements in the fixed order: comments, event, modifier, modify date,
        /// version text. Each string is inserted as given, and a null one gives an empty element
        /// like &lt;tag&gt;&lt;/tag&gt;.
        /// </summary>
        public override string GetXmpRepresentation()
        {
            // If ModifiedDate was never set, it is default(DateTime), and that value is passed to
            // XmpDate as is.
            var date = new Basic.XmpDate(this.ModifiedDate);

            var builder = new StringBuilder();
            builder.AppendFormat("<{0}>{1}</{0}>\n", Values.VersionCommentsTag, Comments);
            builder.AppendFormat("<{0}>{1}</{0}>\n", Values.VersionEventTag, VersionEvent.GetXmpRepresentation());
            builder.AppendFormat("<{0}>{1}</{0}>\n", Values.VersionModifierTag, Modifier);
            builder.AppendFormat("<{0}>{1}</{0}>\n", Values.VersionModifyDateTag, date.GetXmpRepresentation());
            builder.AppendFormat("<{0}>{1}</{0}>\n", Values.VersionTag, VersionText);

            return builder.ToString();
        }
    }
}
