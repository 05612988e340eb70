/*
 * An abstract structure element that owns a list of annotations and links each one into the
 * structure tree when annotation objects are appended. Callers fill the list through
 * GetAnnotations. AppendAnnotationObjects then gives each annotation its alternate text and adds
 * one OBJRElement child that refers to it.
 */
using DraneZo;
using DraneZo.Annotations;
using DraneZo.LogicalStructure;
using System;
using System.Collections.Generic;

namespace DraneZo.LogicalStructure
{
    public abstract class AnnotationElement : ILSElement
    {
        private List<Annotation> annotations;
        private String alternateDescriptions;

        internal AnnotationElement(TaggedPdfBuilder document, StructureTypeStandard type, IStreamObject defaultAttributes) : base(document, type, defaultAttributes)
        {
            annotations = new List<Annotation>();
        }

        /// <summary>
        /// Returns the live list, not a copy, so annotations added here are the ones
        /// AppendAnnotationObjects processes.
        /// </summary>
        internal List<Annotation> GetAnnotations()
        {
            return annotations;
        }

        public string AlternateDescriptions
        {
            get { return alternateDescriptions; }
            set { alternateDescriptions = value; }
        }

        internal override void AppendAnnotationObjects()
        {
            base.AppendAnnotationObjects();

            if (annotations != null)
            {
                // Chosen once for all annotations. AlternateDescriptions wins when it is
                // non-empty, otherwise AlternativeText is used, and if both are empty no text
                // entry is written.
                var text = !string.IsNullOrEmpty(AlternateDescriptions) ? AlternateDescriptions : AlternativeText;

                foreach (var annotation in annotations)
                {
                    if (!string.IsNullOrEmpty(text))
                    {
                        annotation.heam().__n885732ca1f6f240a23f73279(MessageLookup.GetString(1580249440), new EncodedText2(hiqu(), text, ImageFormat2.XYZ));
                    }

                    var structureObjectTag = hiqv().StructTreeRootElement.hisn(hiqt().eytt());
                    annotation.heao(structureObjectTag);
                    var objROTag = new OBJRElement(hiqt().eytq(), null);
                    objROTag.hiqt().eytu().__n885732ca1f6f240a23f73279(MessageLookup.GetString(1580926730), annotation.heal());

                    // One OBJRElement child is appended per annotation, so an empty list adds no
                    // children beyond what the base call added.
                    AppendChild(objROTag, true);
                }
            }
        }
    }
}
