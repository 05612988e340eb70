using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents the <see cref="T:DraneZo.Annotations.LinkAnnotation" /> for PDF documents.
    /// </summary>
    public sealed class LinkAnnotation : Annotation
    {
        private PdfAction action;

        public PdfAction Action
        {
            get
            {
                // The action is read from the "A" entry only on first access and then cached, so
                // later changes to that entry are not picked up.
                if (action == null && GetDictionary() != null && GetDictionary().ContainsKey("A"))
                    action = PdfAction.Create(GetDictionary().GetItem("A").ToDictionary());
                return action;
            }
            set
            {
                action = value;
                // Setting null clears both the cached action and the "A" entry, so the link then
                // runs no action.
                if (value == null)
                {
                    if (GetDictionary().ContainsKey("A"))
                        GetDictionary().RemoveItem("A");
                }
                else if (value.GetEngineObject() == null)
                    GetDictionary().AddItem("A", action.GetEngineObject());
                else
                    GetDictionary().AddItem("A", value.GetEngineObject());
            }
        }

        private IAppointment destination;

        public IAppointment Destination
        {
            get
            {
                // Loaded once from the "Dest" entry and cached, like Action.
                if (destination == null && GetDictionary() != null && GetDictionary().ContainsKey("Dest"))
                    destination = DestinationFactory.Create(GetDictionary().GetItem("Dest"));
                return destination;
            }
            set
            {
                destination = value;
                // Only explicit and named destinations are written; null removes the stored
                // "Dest" entry, and any other value leaves it as it is.
                if (value == null)
                {
                    if (GetDictionary().ContainsKey("Dest"))
                        GetDictionary().RemoveItem("Dest");
                }
                else if (destination is ExplicitDestination)
                    GetDictionary().AddItem("Dest", ((ExplicitDestination)destination).GetEngineObject());
                else if (destination is NamedDestination)
                    GetDictionary().SetItem("Dest", ((NamedDestination)destination).GetEngineObject());
            }
        }

        /// <inheritdoc />
        public override void Accept(AnnotationSelector visitor) => visitor.Visit(this);

        /// <summary>
        /// Gets or sets link default appearance mode. Not applicable if there are other appearance streams. PDF default is Invert.
        /// </summary>
        public HighlightingMode Highlighting
        {
            get => HighlightingConverter.FromName(DictionaryHelper.GetName(GetDictionary(), "H"));
            set => GetDictionary().SetItem("H", new PdfName(HighlightingConverter.ToName(value)));
        }

        /// <inheritdoc />
        public override AnnotationType AnnotationType => AnnotationType.Link;

        internal override bool IsExportable() => false;
    }
}
