using DraneZo;
using DraneZo.Annotations;

namespace DraneZo.Annotations
{
    public sealed class SquigglyAnnotation : TextMarkupAnnotation
    {
        internal override void WriteXfdf(System.Xml.XmlWriter myWriter)
        {
            // Writes the squiggly element with attributes first, then child elements, then the end
            // tag. XmlWriter rejects attributes after content.
            myWriter.WriteStartElement(MessageLookup.GetString(1581164152));
            this.WriteXfdfAttributes(myWriter);
            this.WriteXfdfElements(myWriter);
            myWriter.WriteEndElement();
        }

        /// <summary>
        /// Gets the type of the annotation.
        /// </summary>
        /// <value>The type of the annotation.</value>
        public override DraneZo.Annotations.AnnotationType AnnotationType
        {
            get { return DraneZo.Annotations.AnnotationType.Squiggly; }
        }

        /// <summary>
        /// Accept the AnnotationSelector to visit the squiggly annotation
        /// </summary>
        /// <param name="visitor">AnnotationSelector</param>
        public override void Accept(AnnotationSelector visitor)
        {
            // Double dispatch: the visitor's Squiggly-specific overload is chosen by this static
            // type.
            visitor.Visit(this);
        }
    }
}
