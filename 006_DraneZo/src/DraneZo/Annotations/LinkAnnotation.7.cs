/*
 * Reads an optional action entry and an optional destination entry from the annotation's attribute
 * dictionary at construction and caches them in fields. The property setters replace the cached
 * value and also write the matching entry back to the dictionary returned by EngineDict, so the
 * field and that dictionary are kept in step. Highlighting is not cached; each get and set goes
 * straight to the dictionary through HighlightingModeConverter. Visitors reach this type through
 * Accept.
 */
using DraneZo.Annotations;
using System;

namespace DraneZo.Annotations
{
    public sealed class LinkAnnotation : Annotation
    {
        private PdfAction action;
        private IAppointment destination;

        internal LinkAnnotation(IDataCursor a, Document b)
            : base(a, b)
        {
            PdfDictionary dictionary = a.GetAttributes();
            // With no attribute dictionary, neither field is set, so Action and Destination both
            // return null until assigned.
            if (dictionary == null)
            {
                return;
            }

            if (dictionary.ContainsKey(StringTable.Get(1671150666)))
            {
                action = PdfAction.Create(dictionary.GetValue(StringTable.Get(1671150666)).GetAttributes());
            }
            if (dictionary.ContainsKey(StringTable.Get(1671186407)))
            {
                destination = DestinationFactory.Create(dictionary.GetValue(StringTable.Get(1671186407)));
            }
        }

        public PdfAction Action
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
                // Assigning null clears the cached action and removes the entry only when it
                // exists, so the link ends up with no action.
                if (value == null)
                {
                    if (EngineDict().ContainsKey(StringTable.Get(1671150666)))
                    {
                        EngineDict().Remove(StringTable.Get(1671150666));
                    }
                    return;
                }

                if (value.GetEngineObject() == null)
                {
                    EngineDict().Add(StringTable.Get(1671150666), action.GetEngineObject() as IDocumentObject);
                }
                else
                {
                    EngineDict().Add(StringTable.Get(1671150666), value.GetEngineObject() as IDocumentObject);
                }
            }
        }

        public IAppointment Destination
        {
            get
            {
                return destination;
            }
            set
            {
                destination = value;
                // Any other destination type, or null, changes only the cached field and leaves
                // the dictionary as it was.
                if (destination is ExplicitDestination)
                {
                    EngineDict().Add(StringTable.Get(1671186407), ((destination as ExplicitDestination).GetEngineArray()));
                }
                else if (destination is NamedDestination)
                {
                    EngineDict().Update(StringTable.Get(1671186407), ((destination as NamedDestination).GetNameObject()));
                }
            }
        }

        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        public HighlightingMode Highlighting
        {
            get
            {
                // The stored name is read from the dictionary and mapped to a HighlightingMode on
                // each access.
                return HighlightingModeConverter.FromName(Codec.GetNameValue(EngineDict(), StringTable.Get(1671021923)));
            }
            set
            {
                EngineDict().Update(StringTable.Get(1671021923), new PdfNumber(HighlightingModeConverter.ToNumber(value)));
            }
        }

        public override AnnotationType AnnotationType
        {
            get { return AnnotationType.Link; }
        }

        /// <summary>
        /// Returns false for every link annotation.
        /// </summary>
        internal override bool ShouldHideBorder()
        {
            return false;
        }
    }
}
