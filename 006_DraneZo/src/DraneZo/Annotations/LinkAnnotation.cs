using System;
using DraneZo;
using DraneZo.Annotations;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Link annotation whose action, destination and highlighting mode are stored in the
    /// annotation's own dictionary.
    /// </summary>
    public sealed class LinkAnnotation : Annotation
    {
        private PdfAction action;
        private IAppointment destination;

        /// <summary>
        /// Gets or sets annotation action.
        /// </summary>
        public PdfAction Action
        {
            get
            {
                // Read lazily and cached once found; while the entry is absent the getter returns
                // null and checks the dictionary again on each call.
                if (action == null && GetDictionary() != null && GetDictionary().ContainsKey(MessageLookup.GetString(1580727373)))
                {
                    action = PdfAction.FromDictionary(GetDictionary().GetChild(MessageLookup.GetString(1580727373)).ToDictionary());
                }
                return action;
            }

            set
            {
                action = value;
                // Null removes the stored entry, so a later get finds nothing to read back and
                // returns null.
                if (value == null)
                {
                    if (GetDictionary().ContainsKey(MessageLookup.GetString(1580727373)))
                    {
                        GetDictionary().RemoveChild(MessageLookup.GetString(1580727373));
                    }
                }
                else if (value.GetEngineObject() == null)
                {
                    GetDictionary().SetChild(MessageLookup.GetString(1580727373), action.GetEngineObject());
                }
                else
                {
                    GetDictionary().SetChild(MessageLookup.GetString(1580727373), value.GetEngineObject());
                }
            }
        }

        /// <summary>
        /// Gets or sets the destination to be displayed when the annotation is activated (described in 12.3.2, "Destinations").
        /// </summary>
        public IAppointment Destination
        {
            get
            {
                // Same lazy caching as Action: parsed from the dictionary only when no destination
                // is cached yet.
                if (destination == null && GetDictionary() != null && GetDictionary().ContainsKey(MessageLookup.GetString(1580231987)))
                {
                    destination = DestinationConverter.ToAppointment(GetDictionary().GetChild(MessageLookup.GetString(1580231987)));
                }
                return destination;
            }

            set
            {
                destination = value;
                // An explicit destination is stored as its destination array, a named one as a
                // name object. Null removes the stored entry.
                if (destination == null)
                {
                    if (GetDictionary().ContainsKey(MessageLookup.GetString(1580231987)))
                    {
                        GetDictionary().RemoveChild(MessageLookup.GetString(1580231987));
                    }
                }
                else if (destination is ExplicitDestination val)
                {
                    GetDictionary().SetChild(MessageLookup.GetString(1580231987), val.GetDestinationArray());
                }
                else if (destination is NamedDestination val2)
                {
                    GetDictionary().AddChild(MessageLookup.GetString(1580231987), val2.ToNameObject());
                }
            }
        }

        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Gets or sets the annotation's highlighting mode, the visual effect to be used when the mouse button is pressed or held down inside its active area.
        /// </summary>
        public HighlightingMode Highlighting
        {
            get
            {
                // Read from the dictionary on every call rather than cached.
                return HighlightingModes.ParseMode(CommonHelpers.GetTextEntry(GetDictionary(), MessageLookup.GetString(1580565810)));
            }
            set
            {
                GetDictionary().AddChild(MessageLookup.GetString(1580565810), new PathReference(HighlightingModes.ModeToName(value)));
            }
        }

        public override AnnotationType AnnotationType => DraneZo.Annotations.AnnotationType.Link;

        /// <inheritdoc />
        internal override bool HasCustomBorderStyle()
        {
            // Links always report no custom border style.
            return false;
        }
    }
}
