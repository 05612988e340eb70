using System;
using System.Xml;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Defines an underline annotation.
    /// </summary>
    public sealed class UnderlineAnnotation : TextMarkupAnnotation
    {
        internal override void WriteXfdfElement(XmlWriter writer)
        {
            // The XFDF element name for this type; attributes must be written before child
            // elements.
            writer.WriteStartElement("underline");
            this.WriteXfdfAttributes(writer);
            this.WriteXfdfElements(writer);
            writer.WriteEndElement();
        }

        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        ///  Gets Type of the annotation.
        /// </summary>
        /// <value>Type of the annotation.</value>
        public override AnnotationType AnnotationType
        {
            get { return AnnotationType.Underline; }
        }
    }
}
