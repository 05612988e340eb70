using System;
using DraneZo.Actions;
namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents a hypertext link that corresponds to either a portion of a text string or a rectangular area on the page.
    /// </summary>
    public sealed class LinkAnnotation : Annotation
    {
        /// <summary>
        /// Filled lazily by the getters and replaced by the setters.
        /// </summary>
        private PdfAction hcle;
        private IAppointment hclf;

        /// <summary>
        /// Gets or sets an action to be performed when the annotation is activated. If annotation has destination - it is converted to action.
        /// </summary>
        public PdfAction Action
        {
            get
            {
                // The stored entry is parsed only while no action is cached, so later direct edits
                // to the dictionary are not seen here.
                if (hcle == null && hcei() != null && hcei().Contains(StringTable5.Lookup(-844735328)))
                {
                    hcle = PdfAction.hcre(hcei().Get(StringTable5.Lookup(-844735328)).__n60ce7a6f460d0f6727ed136b());
                }
                return hcle;
            }
            set
            {
                hcle = value;
                // A null action deletes the stored entry, so no action key is left behind.
                if (value == null)
                {
                    if (hcei().Contains(StringTable5.Lookup(-844735328)))
                    {
                        hcei().Remove(StringTable5.Lookup(-844735328));
                    }
                }
                else if (value.hcra() == null)
                {
                    hcei().Add(StringTable5.Lookup(-844735328), hcle.hcra());
                }
                else
                {
                    hcei().Add(StringTable5.Lookup(-844735328), value.hcra());
                }
            }
        }

        /// <summary>
        /// Gets or sets an appointment to be displayed where annotation is activated. If annotation has action - it is converted to destination.
        /// </summary>
        public IAppointment Destination
        {
            get
            {
                // As with Action, the stored entry is parsed only while no destination is cached.
                if (hclf == null && hcei() != null && hcei().Contains(StringTable5.Lookup(-845035848)))
                {
                    hclf = ActionFactory.epus(hcei().Get(StringTable5.Lookup(-845035848)));
                }
                return hclf;
            }
            set
            {
                hclf = value;
                // Only explicit and named destinations are written to the dictionary; null deletes
                // the stored entry, and any other value changes the cached field but leaves the
                // stored entry as it was.
                if (hclf == null)
                {
                    if (hcei().Contains(StringTable5.Lookup(-845035848)))
                    {
                        hcei().Remove(StringTable5.Lookup(-845035848));
                    }
                }
                else if (hclf is ExplicitDestination)
                {
                    hcei().Add(StringTable5.Lookup(-845035848), ((ExplicitDestination)hclf).GetDestinationArray());
                }
                else if (hclf is NamedDestination)
                {
                    hcei().Set(StringTable5.Lookup(-845035848), ((NamedDestination)hclf).hcmx());
                }
            }
        }

        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Gets or sets the annotation's highlighting mode
        /// </summary>
        public HighlightingMode Highlighting
        {
            get
            {
                // Highlighting is not cached and is read from the dictionary on every call.
                return HighlightingConverter.aykw(PdfUtilities.ReadTextItem(hcei(), StringTable5.Lookup(-844882019)));
            }
            set
            {
                hcei().Set(StringTable5.Lookup(-844882019), new PdfName(HighlightingConverter.aykv(value)));
            }
        }

        public override AnnotationType AnnotationType
        {
            get { return AnnotationType.Link; }
        }

        internal override bool __n23a88d50ccfde76eec500066()
        {
            return false;
        }
    }
}
