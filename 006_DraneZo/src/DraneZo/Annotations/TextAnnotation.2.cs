using System.Collections.Generic;
using System.Xml;
using DraneZo.Operators;
using System.Drawing;
using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// The <see cref="TextAnnotation"/> is a kind of <see cref="MarkupAnnotation"/> which contains a short text string
    /// to be displayed while user click on  annotation.
    /// </summary>
    public sealed class TextAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Converts to XfdfAsAnnot.
        /// </summary>
        internal override void WriteXfdf(XmlWriter writer)
        {
            // Attributes must precede WriteXfdfElements, since XmlWriter cannot add attributes
            // after child content.
            writer.WriteStartElement(StringTable5.Lookup(-844711529));
            base.WriteXfdfAttributes(writer);

            if (GetDictionary().Contains(StringTable5.Lookup(-844739806)))
            {
                // The written value comes from the Icon round trip, not from the raw stored name.
                writer.WriteAttributeString(StringTable5.Lookup(-844986466), TextIconNames.ToName(this.Icon));
            }

            // The state attribute depends on the state key, and the state-model attribute depends
            // on a separate key.
            if (GetDictionary().Contains(StringTable5.Lookup(-844175424)))
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844175404), AnnotationStateNames.ToName(this.ReadAnnotationState()));
            }

            if (GetDictionary().Contains(StringTable5.Lookup(-844175400)))
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844175369), StateModelNames.ToName(this.ReadStateModel()));
            }

            WriteXfdfElements(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Converts from XfdfAsAnnot.
        /// </summary>
        internal override void ReadXfdf(XmlReader reader)
        {
            ReadXfdfAttributes(reader);
            
            if (reader.MoveToAttribute(StringTable5.Lookup(-844986466)))
            {
                this.Icon = TextIconNames.Parse(reader.GetAttribute(StringTable5.Lookup(-844986466)));
            }

            // State and state model are read independently; either may be absent.
            if (reader.MoveToAttribute(StringTable5.Lookup(-844175404)))
            {
                this.WriteAnnotationState(AnnotationStateNames.Parse(reader.GetAttribute(StringTable5.Lookup(-844175404))));
            }

            if (reader.MoveToAttribute(StringTable5.Lookup(-844175369)))
            {
                this.WriteStateModel(StateModelNames.Parse(reader.GetAttribute(StringTable5.Lookup(-844175369))));
            }

            ReadXfdfElements(XfdfReader.GetElements(reader));
        }

        /// <summary>
        /// Gets or sets a value indicating whether the annotation should initially be drawn as open. The default value is false, which means that the pop-up window is not displayed.
        /// </summary>        
        public bool Open
        {
            get
            {
                // This returns false when the entry is missing.
                return PdfUtilities.ReadBoolItem(GetDictionary(), StringTable5.Lookup(-844180228), false);
            }

            set
            {
                // An explicit boolean is stored even when the value is false.
                GetDictionary().Set(StringTable5.Lookup(-844180228), new PdfBoolean(value));
            }
        }
                
        /// <summary>
        /// Gets or sets the Text icon.
        /// </summary>
        /// <value>
        /// The Text icon.
        /// </value>
        public TextIcon Icon
        {
            get
            {
                return TextIconNames.Parse(PdfUtilities.ReadTextItem(GetDictionary(), StringTable5.Lookup(-844739806)));
            }

            set
            {
                // No appearance update runs here, so the drawn icon changes only when the
                // appearance is rebuilt.
                GetDictionary().Set(StringTable5.Lookup(-844739806), new PdfName(TextIconNames.ToName(value)));
            }
        }

        internal AnnotationState ReadAnnotationState()
        {
            // The state model is read first; without it the result is Undefined, even if a state
            // value is stored.
            string state = PdfUtilities.ReadStringItem(GetDictionary(), StringTable5.Lookup(-844175400));
            if (state != null)
            {
                string substate = PdfUtilities.ReadStringItem(GetDictionary(), StringTable5.Lookup(-844175424));
                // If no state value is set return Annotation's default state - "Unmarked", "None" or "Undefined".
                if (substate == null)
                {
                    if (state == StringTable5.Lookup(-844188804))
                    {
                        return AnnotationState.Unmarked;
                    }
                    else if (state == StringTable5.Lookup(-844188718))
                    {
                        return AnnotationState.None;
                    }
                    else
                    {
                        return AnnotationState.Undefined;
                    }
                }
                else
                {
                    // Unrecognised state values map to Undefined rather than raising an error.
                    if (substate == StringTable5.Lookup(-844188912))
                    {
                        return AnnotationState.Accepted;
                    }
                    else if (substate == StringTable5.Lookup(-844188878))
                    {
                        return AnnotationState.Cancelled;
                    }
                    else if (substate == StringTable5.Lookup(-844188734))
                    {
                        return AnnotationState.Completed;
                    }
                    else if (substate == StringTable5.Lookup(-844188895))
                    {
                        return AnnotationState.Rejected;
                    }
                    else if (substate == StringTable5.Lookup(-844188913))
                    {
                        return AnnotationState.Unmarked;
                    }
                    else if (substate == StringTable5.Lookup(-844188804))
                    {
                        return AnnotationState.Marked;
                    }
                    else if (substate == StringTable5.Lookup(-844767642))
                    {
                        return AnnotationState.None;
                    }
                    else
                    {
                        return AnnotationState.Undefined;
                    }
                }
            }
            else
            {
                return AnnotationState.Undefined;
            }
        }

        internal void WriteAnnotationState(AnnotationState value)
        {
            var name = AnnotationStateNames.ToName(value);
            // The state is stored as a PdfString because ReadAnnotationState reads it back with
            // ReadStringItem.
            GetDictionary().Set(StringTable5.Lookup(-844175424), new PdfString((INodeContainer)GetDictionary(), name));
        }

        internal AnnotationStateModel ReadStateModel()
        {
            return StateModelNames.Parse(PdfUtilities.ReadStringItem(GetDictionary(), StringTable5.Lookup(-844175400)));
        }

        internal void WriteStateModel(AnnotationStateModel value)
        {
            // The model is stored as a string for the same reason: ReadStateModel uses
            // ReadStringItem.
            GetDictionary().Set(StringTable5.Lookup(-844175400), new PdfString((INodeContainer)GetDictionary(), StateModelNames.ToName(value)));
        }

        /// <summary>
        /// Gets the type of annotation.
        /// </summary>
        /// <value>
        /// Always returns <see cref="AnnotationType.Text"/>
        /// </value>
        public override AnnotationType AnnotationType
        {
            get
            {
                return AnnotationType.Text;
            }
        }

        /// <summary>
        /// Accept functions, to be used, when Visitor pattern in action.
        /// </summary>
        public override void Accept(AnnotationSelector visitor)
        {
            ((AnnotationSelector)visitor).Visit(this);
        }

        /// <summary>
        /// Checks whether an annotation needs to be processed to create an appearance for the annotation.
        /// A concrete annotation class can override this method if the annotation requires
        /// an appearance (appearance is not created automatically).
        /// </summary>
        /// <returns>true when creation of annotation's appearance is needed and false - otherwise.</returns>
        internal override bool CheckIfAppearanceNeedsToBeCreated()
        {
            return this.ContainsXfdfName();
        }

        internal override List<Operator> CreateAppearanceOperators(Annotation.AppearanceContext context, Annotation baseAnnotation)
        {
            List<Operator> operators = new List<Operator>();

            operators.Add(new GSave());
            // The fill colour set here may be replaced below.
            operators.Add(new SetRGBColorStroke(this.Color.ToRgb()));
            operators.Add(new SetRGBColor(this.Color.ToRgb()));

            // Icons are drawn in a 20x20 space and each axis is scaled separately: a 10x30 Rect
            // gives scaleX 0.5 and scaleY 1.5, so the longer side is stretched.
            if (baseAnnotation.Rect.Width < 20 || baseAnnotation.Rect.Height < 20)
            {
                double scaleX = baseAnnotation.Rect.Width / 20;
                double scaleY = baseAnnotation.Rect.Height / 20;
                operators.Add(new ConcatenateMatrix(scaleX, 0, 0, scaleY, 0, 0));
            }

            // The fill is the annotation colour when this key is present; otherwise it is white
            // (gray 1.0).
            if (GetDictionary().Contains(StringTable5.Lookup(-844881923)))
            {
                operators.Add(new SetRGBColor(this.Color.ToRgb()));
            }
            else
            {
                operators.Add(new SetGray(1.0));
            }

            operators.AddRange(new TextIconOperators().GetOperators(this.Icon));
            operators.Add(new GRestore());

            return operators;
        }

        /// <summary>
        /// Resizing leaves the dictionary and appearance unchanged.
        /// </summary>
        public override void ChangeAfterResize(Matrix transform)
        {
        }
    }
}
