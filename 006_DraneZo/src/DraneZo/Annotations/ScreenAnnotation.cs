using System;
using DraneZo;
using DraneZo.Annotations;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents a screen annotation.
    /// </summary>
    public sealed class ScreenAnnotation : Annotation, Annotation.IAnnotationVisitable
    {
        #region Public methods

        /// <summary>
        /// Calls Visit method for current annotation
        /// </summary>
        /// <param name="visitor">AnnotationSelector object.</param>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        #endregion Public methods

        #region Public properties

        /// <summary>
        /// Gets or sets string value that specifies the annotation's title bar,
        /// which in general is used as popup name.
        /// </summary>
        public string Title
        {
            get
            {
                return CommonHelpers.GetStringEntry(this.GetDictionary(), StringDecoder2.GetString(1580565898));
            }

            set
            {
                // A null title removes the entry rather than storing an empty string, so the
                // getter afterwards reads the dictionary with no title entry.
                if (value == null)
                {
                    this.GetDictionary().RemoveChild(StringDecoder2.GetString(1580565898));
                    return;
                }

                // AddChild replaces any earlier title; the text is wrapped in EncodedText2 with
                // the document context so it is encoded for this document.
                this.GetDictionary().AddChild(
                    StringDecoder2.GetString(1580565898),
                    new EncodedText2((DocumentContext)this.GetDocumentContext(), value));
            }
        }

        /// <summary>
        /// Gets the action to be performed when the annotation is activated.
        /// </summary>
        public PdfAction Action
        {
            get
            {
                // The action entry is read through GetObject, so an entry stored as an indirect
                // reference is followed to the action dictionary itself.
                return PdfAction.GetPdfAction(
                    this.GetDictionary().GetChild(StringDecoder2.GetString(1580727373)).GetObject());
            }
        }

        private void SetAction(PdfAction newAction)
        {
            IStreamObject actionValue;

            // An action that already lives as an indirect object is linked by reference, so
            // several annotations can share it; otherwise its dictionary is embedded directly.
            if (newAction.GetIndirectObject() != null)
            {
                actionValue = newAction.GetIndirectObject();
            }
            else
            {
                actionValue = newAction.GetDictionaryObject();
            }

            // Setting the action overwrites any previous action entry under the same key.
            this.GetDictionary().AddChild(StringDecoder2.GetString(1580727373), actionValue);
        }

        #endregion Public properties

        #region Annotation overrides

        /// <summary>
        /// Gets the type of the annotation.
        /// </summary>
        public override AnnotationType AnnotationType
        {
            get
            {
                return DraneZo.Annotations.AnnotationType.Screen;
            }
        }

        /// <summary>
        /// Indicates whether this annotation has screen content.
        /// </summary>
        internal override bool HasScreenContent()
        {
            // Screen content is taken to be whatever visible content the annotation has, with no
            // check specific to screen annotations.
            return this.HasVisibleContent();
        }

        #endregion Annotation overrides
    }
}
