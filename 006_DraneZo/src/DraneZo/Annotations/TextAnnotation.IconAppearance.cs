/*
 * Handles a PDF text annotation: its XFDF form, its review state and the drawing of its icon.
 * WriteXfdf and ReadXfdf move the icon, state and state-model between XFDF attributes and the
 * annotation dictionary. That dictionary is the one store that every property and accessor here
 * reads and writes. GetState reads the State key only when StateModel is present, so the two keys
 * together decide its result. PreRenderingRoutine builds the appearance: it saves the graphics
 * state, sets the annotation colour, scales small rectangles, appends the operator list of the
 * selected icon from one of the private builders, and restores the state.
 */
using System.Collections.Generic;
using System.Xml;
using DraneZo.Annotations;
using DraneZo.Text;
using DraneZo.Operators;

namespace DraneZo.Annotations
{
    /// <summary>
    /// <para>Represents the text annotation.</para>
    /// <para>The text annotation displays a text field that behaves like an annotation.
    /// The field's content is mapped to the Contents property of DraneZo.Annotation.Annotation class.</para>
    /// </summary>
    public sealed partial class TextAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Writes annotation to xfdf.
        /// </summary>
        /// <param name="writer">Xml writer.</param>
        internal override void WriteXfdf(XmlWriter writer)
        {
            // The element is opened before any attribute is written. Every attribute below must
            // come before WriteXfdfElements adds child content, because XmlWriter accepts
            // attributes only while the start tag is still open.
            writer.WriteStartElement("text");

            // Shared markup attributes are written first. The three text-specific attributes
            // follow only when their dictionary key exists, so a missing key is left out of the
            // XFDF rather than written as a default value.
            WriteXfdfAttributes(writer);

            if (GetDictionary().ContainsKey("Name"))
            {
                // The value goes through the Icon property: the stored Name is mapped to a
                // TextIcon, and TextIconExtensions.Get turns it back into the string written here.
                writer.WriteAttributeString("icon", TextIconExtensions.Get(this.Icon));
            }

            if (GetDictionary().ContainsKey("State"))
            {
                // GetState also depends on StateModel. If State is present but StateModel is
                // absent, the string written here is the one for AnnotationState.Undefined.
                writer.WriteAttributeString("state", AnnotationStateExtensions.Get(GetState()));
            }

            if (GetDictionary().ContainsKey("StateModel"))
            {
                // The model string is also mapped through the enum and back, via GetStateModel and
                // AnnotationStateModelExtensions.Get.
                writer.WriteAttributeString("state-model", AnnotationStateModelExtensions.Get(GetStateModel()));
            }

            // Child elements are written after all attributes and before the element is closed by
            // WriteEndElement.
            WriteXfdfElements(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads annotation from xfdf.
        /// </summary>
        /// <param name="reader">Xml reader.</param>
        internal override void ReadXfdf(XmlReader reader)
        {
            // Common attributes are read first. Each text-specific attribute is then applied only
            // if it is present, so a missing attribute leaves the existing dictionary value
            // untouched.
            ReadXfdfAttributes(reader);

            // MoveToAttribute returns false when the attribute is absent; when it returns true, it
            // also positions the reader on that attribute. GetAttribute reads by name, so it
            // returns the value from that position.
            if (reader.MoveToAttribute("icon"))
            {
                // Assigning Icon writes the dictionary Name key through the property setter. This
                // is the same key WriteXfdf checks before writing "icon".
                Icon = DraneZo.Annotations.TextIconExtensions.GetIcon(reader.GetAttribute("icon"));
            }

            if (reader.MoveToAttribute("state"))
            {
                // SetState stores only the State key. If the XFDF carries no state-model, GetState
                // will still report Undefined, because it reads State only when StateModel exists.
                SetState(DraneZo.Annotations.AnnotationStateExtensions.GetState(reader.GetAttribute("state")));
            }

            if (reader.MoveToAttribute("state-model"))
            {
                // The state-model is applied after the state. Both values end up in the dictionary
                // no matter which is set first, since each setter writes a separate key.
                SetStateModel(DraneZo.Annotations.AnnotationStateModelExtensions.GetStateModel(reader.GetAttribute("state-model")));
            }

            // Child elements are read last, after the reader has visited the attributes above.
            ReadXfdfElements(XfdfReader.GetElements(reader));
        }

        /// <summary>
        /// Gets or sets whether the annotation should initially be displayed open.
        /// The default value is false (closed).
        /// </summary>
        public bool Open
        {
            get
            {
                // A missing "Open" key yields false.
                return DoubleComparer.GetBool(GetDictionary(), "Open", false);
            }

            set
            {
                // The setter always writes an explicit boolean. After any assignment the key
                // exists, even when the value is false.
                GetDictionary().UpdateValue("Open", new PdfBoolean(value));
            }
        }
        /// <summary>
        /// <para>Gets or sets the name of an icon that is used in displaying the annotation.</para>
        /// </summary>
        public DraneZo.Annotations.TextIcon Icon
        {
            get
            {
                // The icon is kept in the dictionary under "Name" as a name object. The getter
                // maps that name to a TextIcon through TextIconExtensions.GetIcon. The setter maps
                // back with TextIconExtensions.Get, so both directions must agree for a value to
                // survive a round trip.
                return TextIconExtensions.GetIcon(DoubleComparer.GetName(GetDictionary(), "Name"));
            }

            set
            {
                // Any earlier Name entry is replaced. PreRenderingRoutine reads this key through
                // the getter to choose which icon builder runs.
                GetDictionary().UpdateValue("Name", new NameObject(TextIconExtensions.Get(value)));
            }
        }

        /// <summary>
        /// Derives the review state from two dictionary keys. With no StateModel the result is
        /// Undefined, whatever State holds. With StateModel but no State, a default is chosen from
        /// the model. Otherwise State is matched by its exact string.
        /// </summary>
        internal AnnotationState GetState()
        {
            var stateModelValue = DoubleComparer.GetString(GetDictionary(), "StateModel");
            if (stateModelValue != null)
            {
                // State is read only inside this branch, so a State key without a StateModel key
                // is never looked at.
                var stateValue = DoubleComparer.GetString(GetDictionary(), "State");
                if (stateValue == null)
                {
                    // For example, StateModel "Marked" with no State gives Unmarked, StateModel
                    // "Review" with no State gives None, and any other model string gives
                    // Undefined.
                    return stateModelValue switch
                    {
                        "Marked" => AnnotationState.Unmarked,
                        "Review" => AnnotationState.None,
                        _ => AnnotationState.Undefined
                    };
                }

                // Matching is on exact literal strings, so "marked" in lower case or an unlisted
                // value falls through to Undefined. For instance, State "Accepted" with StateModel
                // "Review" gives Accepted, because the model is not checked against the state
                // here.
                return stateValue switch
                {
                    "Marked" => AnnotationState.Marked,
                    "Unmarked" => AnnotationState.Unmarked,
                    "Accepted" => AnnotationState.Accepted,
                    "Rejected" => AnnotationState.Rejected,
                    "Cancelled" => AnnotationState.Cancelled,
                    "Completed" => AnnotationState.Completed,
                    "None" => AnnotationState.None,
                    _ => AnnotationState.Undefined
                };
            }
            // Reached only when StateModel is absent.
            return AnnotationState.Undefined;
        }

        internal void SetState(AnnotationState state)
        {
            // The enum is turned into its string by AnnotationStateExtensions.Get, the same
            // mapping WriteXfdf uses for the "state" attribute.
            string stateValue = AnnotationStateExtensions.Get(state);
            // Any previous State value is replaced, and StateModel is left unchanged. A caller who
            // wants GetState to return the new value must also make sure a StateModel is set.
            GetDictionary().UpdateValue("State", new DateValue(GetDictionary(), stateValue));
        }

        /// <summary>
        /// <para>Gets an annotation type.</para>
        /// </summary>
        public override AnnotationType AnnotationType => AnnotationType.Text;

        /// <summary>
        /// Accepts of selector.
        /// </summary>
        /// <param name="visitor">Annotation selector.</param>
        public override void Accept(AnnotationSelector visitor)
        {
            // The call resolves to the visitor's overload for TextAnnotation, so the visitor
            // receives this concrete type rather than the base annotation.
            visitor.Visit(this);
        }

        internal AnnotationStateModel GetStateModel()
        {
            // StateModel is read as a string. Mapping it to the enum, including the case of a
            // missing key, is left to AnnotationStateModelExtensions.GetStateModel.
            return AnnotationStateModelExtensions.GetStateModel(DoubleComparer.GetString(GetDictionary(), "StateModel"));
        }

        internal void SetStateModel(AnnotationStateModel stateModel)
        {
            // The model string is written under StateModel, replacing any earlier value. Because
            // GetState checks this key first, setting it can change what GetState returns even
            // when State is unchanged.
            GetDictionary().UpdateValue("StateModel", new DateValue(GetDictionary(), AnnotationStateModelExtensions.Get(stateModel)));
        }

        internal override bool IsAppearanceRequired()
        {
            // An appearance is required exactly when IsInGroup reports true. The icon, colour and
            // rectangle play no part in this decision.
            return IsInGroup();
        }

        /// <summary>
        /// The first block fills the key silhouette white inside GSave/GRestore, so its fill colour
        /// and translation do not outlive that block. The second block sets a white fill, a black
        /// stroke and a 0.59 line width. It concatenates the same translation again, because the
        /// restore dropped the first one. It then traces a small closed loop plus the silhouette
        /// once more, so that ClosePathFillStroke fills and outlines both.
        /// </summary>
        private List<Operator> GenerateTextAnnotationOperatorsForKeyIcon()
        {
            // The second block opens no saved state of its own. Its translation and colours stay
            // in effect until the GRestore that PreRenderingRoutine appends after the icon.
            return new List<Operator>()
            {
                new Operators.GSave(),
                new Operators.SetRGBColor(1, 1, 1),
                new Operators.SetFlat(0),
                new Operators.SetLineWidth(1),
                new Operators.SetMiterLimit(4),
                new Operators.SetLineCap(Operators.LineCap.ButtCap),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 6.5, 12.6729),
                new Operators.MoveTo(0.001, 5.138),
                new Operators.CurveTo(-2.543, 5.138, -4.604, 3.077, -4.604, 0.534),
                new Operators.CurveTo(-4.604, -1.368, -3.449, -3.001, -1.802, -3.702),
                new Operators.LineTo(-1.802, -4.712),
                new Operators.LineTo(-0.795, -5.719),
                new Operators.LineTo(-1.896, -6.82),
                new Operators.LineTo(-0.677, -8.039),
                new Operators.LineTo(-1.595, -8.958),
                new Operators.LineTo(-0.602, -9.949),
                new Operators.LineTo(-1.479, -10.829),
                new Operators.LineTo(-0.085, -12.483),
                new Operators.LineTo(1.728, -10.931),
                new Operators.LineTo(1.728, -3.732),
                new Operators.CurveTo(1.737, -3.728, 1.75, -3.724, 1.76, -3.721),
                new Operators.CurveTo(3.429, -3.03, 4.604, -1.385, 4.604, 0.534),
                new Operators.CurveTo(4.604, 3.077, 2.542, 5.138, 0.001, 5.138),
                new Operators.Fill(),
                new Operators.GRestore(),
                new Operators.SetGray(1),
                new Operators.SetGrayStroke(0),
                new Operators.SetFlat(0),
                new Operators.SetLineWidth(0.59),
                new Operators.SetMiterLimit(4),
                new Operators.SetLineCap(Operators.LineCap.ButtCap),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 6.5, 12.6729),
                new Operators.MoveTo(0, 0),
                new Operators.CurveTo(-1.076, 0, -1.95, 0.874, -1.95, 1.95),
                new Operators.CurveTo(-1.95, 3.028, -1.076, 3.306, 0, 3.306),
                new Operators.CurveTo(1.077, 3.306, 1.95, 3.028, 1.95, 1.95),
                new Operators.CurveTo(1.95, 0.874, 1.077, 0, 0, 0),
                new Operators.MoveTo(0.001, 5.138),
                new Operators.CurveTo(-2.543, 5.138, -4.604, 3.077, -4.604, 0.534),
                new Operators.CurveTo(-4.604, -1.368, -3.449, -3.001, -1.802, -3.702),
                new Operators.LineTo(-1.802, -4.712),
                new Operators.LineTo(-0.795, -5.719),
                new Operators.LineTo(-1.896, -6.82),
                new Operators.LineTo(-0.677, -8.039),
                new Operators.LineTo(-1.595, -8.958),
                new Operators.LineTo(-0.602, -9.949),
                new Operators.LineTo(-1.479, -10.829),
                new Operators.LineTo(-0.085, -12.483),
                new Operators.LineTo(1.728, -10.931),
                new Operators.LineTo(1.728, -3.732),
                new Operators.CurveTo(1.737, -3.728, 1.75, -3.724, 1.76, -3.721),
                new Operators.CurveTo(3.429, -3.03, 4.604, -1.385, 4.604, 0.534),
                new Operators.CurveTo(4.604, 3.077, 2.542, 5.138, 0.001, 5.138),
                new Operators.ClosePathFillStroke()
            };
        }

        /// <summary>
        /// A single outline of twelve corners, translated by (18.6924, 3.1357). The start (0, 0)
        /// lands at about (18.69, 3.14), and (-18.384, 12.728) lands at about (0.31, 15.86). The
        /// cross therefore spans roughly 0.3 to 18.7 on both axes. ClosePath closes the outline
        /// before ClosePathFillStroke fills it white and strokes it black.
        /// </summary>
        private List<Operator> GenerateTextAnnotationOperatorsForCrossIcon()
        {
            return new List<Operator>()
            {
                new Operators.SetGray(1),
                new Operators.SetGrayStroke(0),
                new Operators.SetFlat(0),
                new Operators.SetLineWidth(0.59),
                new Operators.SetMiterLimit(4),
                new Operators.SetLineCap(Operators.LineCap.ButtCap),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 18.6924, 3.1357),
                new Operators.MoveTo(0, 0),
                new Operators.LineTo(-6.363, 6.364),
                new Operators.LineTo(0, 12.728),
                new Operators.LineTo(-2.828, 15.556),
                new Operators.LineTo(-9.192, 9.192),
                new Operators.LineTo(-15.556, 15.556),
                new Operators.LineTo(-18.384, 12.728),
                new Operators.LineTo(-12.02, 6.364),
                new Operators.LineTo(-18.384, 0),
                new Operators.LineTo(-15.556, -2.828),
                new Operators.LineTo(-9.192, 3.535),
                new Operators.LineTo(-2.828, -2.828),
                new Operators.ClosePath(),
                new Operators.ClosePathFillStroke()
            };
        }

        /// <summary>
        /// Traces the check mark as one closed shape, mixing CurveTo with CurveTo1 and CurveTo2,
        /// which take two points instead of three. After the translation by (7.1836, 1.2061), the
        /// start (0, 0) sits at about (7.18, 1.21). The highest point, at y 17.587, lands near y
        /// 18.79.
        /// </summary>
        private List<Operator> GenerateTextAnnotationOperatorsForCheckIcon()
        {
            return new List<Operator>()
            {
                new Operators.SetGray(1),
                new Operators.SetGrayStroke(0),
                new Operators.SetFlat(0),
                new Operators.SetLineWidth(0.59),
                new Operators.SetMiterLimit(4),
                new Operators.SetLineCap(Operators.LineCap.ButtCap),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 7.1836, 1.2061),
                new Operators.MoveTo(0, 0),
                new Operators.CurveTo1(6.691, 11.152, 11.31, 14.196),
                new Operators.CurveTo(10.773, 15.201, 9.626, 16.892, 8.155, 17.587),
                new Operators.CurveTo2(2.293, 10.706, -0.255, 4.205),
                new Operators.LineTo(-4.525, 9.177),
                new Operators.LineTo(-6.883, 5.608),
                new Operators.ClosePath(),
                new Operators.ClosePathFillStroke()
            };
        }

        /// <summary>
        /// First fills a white disc of radius about 6.36 around the translated centre (9.999,
        /// 10.0). It then sets a black stroke and redraws that inner circle together with an outer
        /// circle of radius about 9.757 around the same centre. Both subpaths reach
        /// ClosePathFillStroke together, giving a ringed outline. The outer circle spans about y
        /// 0.24 to 19.76.
        /// </summary>
        private List<Operator> GenerateTextAnnotationOperatorsForCircleIcon()
        {
            return new List<Operator>()
            {
                new Operators.GSave(),
                new Operators.SetRGBColor(1, 1, 1),
                new Operators.SetFlat(0),
                new Operators.SetLineWidth(1),
                new Operators.SetMiterLimit(4),
                new Operators.SetLineCap(Operators.LineCap.ButtCap),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 9.999, 3.6387),
                new Operators.MoveTo(0, 0),
                new Operators.CurveTo(-3.513, 0, -6.36, 2.85, -6.36, 6.363),
                new Operators.CurveTo(-6.36, 9.875, -3.513, 12.724, 0, 12.724),
                new Operators.CurveTo(3.514, 12.724, 6.363, 9.875, 6.363, 6.363),
                new Operators.CurveTo(6.363, 2.85, 3.514, 0, 0, 0),
                new Operators.ClosePath(),
                new Operators.Fill(),
                new Operators.GRestore(),
                new Operators.SetGray(1),
                new Operators.SetGrayStroke(0),
                new Operators.SetFlat(0),
                new Operators.SetLineWidth(0.59),
                new Operators.SetMiterLimit(4),
                new Operators.SetLineCap(Operators.LineCap.ButtCap),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 9.999, 3.6387),
                new Operators.MoveTo(0, 0),
                new Operators.CurveTo(-3.513, 0, -6.36, 2.85, -6.36, 6.363),
                new Operators.CurveTo(-6.36, 9.875, -3.513, 12.724, 0, 12.724),
                new Operators.CurveTo(3.514, 12.724, 6.363, 9.875, 6.363, 6.363),
                new Operators.CurveTo(6.363, 2.85, 3.514, 0, 0, 0),
                new Operators.MoveTo(0, 16.119),
                new Operators.CurveTo(-5.388, 16.119, -9.756, 11.751, -9.756, 6.363),
                new Operators.CurveTo(-9.756, 0.973, -5.388, -3.395, 0, -3.395),
                new Operators.CurveTo(5.391, -3.395, 9.757, 0.973, 9.757, 6.363),
                new Operators.CurveTo(9.757, 11.751, 5.391, 16.119, 0, 16.119),
                new Operators.ClosePathFillStroke()
            };
        }

        /// <summary>
        /// Used for TextIcon.Comment. Draws a rounded rectangle spanning -8.707 to 8.707 across and
        /// -4.798 to 12.616 up before the (9, 5.0908) translation, which is about 0.29 to 17.71 on
        /// both axes. The rectangle is filled white inside a saved state, and a bubble outline is
        /// then drawn inside it with a 0.59 line width.
        /// </summary>
        private List<Operator> GenerateTextAnnotationOperatorsForIcon()
        {
            var operations = new List<Operator>();
            operations.Add(new Operators.GSave());
            operations.Add(new Operators.SetRGBColor(1, 1, 1));
            operations.Add(new Operators.SetFlat(0));
            operations.Add(new Operators.SetLineWidth(1));
            operations.Add(new Operators.SetMiterLimit(4));
            operations.Add(new Operators.SetLineCap(Operators.LineCap.ButtCap));
            operations.Add(new Operators.ConcatenateMatrix(1, 0, 0, 1, 9, 5.0908));
            operations.Add(new Operators.MoveTo(7.74, 12.616));
            operations.Add(new Operators.LineTo(-7.74, 12.616));
            operations.Add(new Operators.CurveTo(-8.274, 12.616, -8.707, 12.184, -8.707, 11.649));
            operations.Add(new Operators.LineTo(-8.707, -3.831));
            operations.Add(new Operators.CurveTo(-8.707, -4.365, -8.274, -4.798, -7.74, -4.798));
            operations.Add(new Operators.LineTo(7.74, -4.798));
            operations.Add(new Operators.CurveTo(8.274, -4.798, 8.707, -4.365, 8.707, -3.831));
            operations.Add(new Operators.LineTo(8.707, 11.649));
            operations.Add(new Operators.CurveTo(8.707, 12.184, 8.274, 12.616, 7.74, 12.616));
            operations.Add(new Operators.ClosePath());
            operations.Add(new Operators.Fill());
            operations.Add(new Operators.GRestore());
            operations.Add(new Operators.SetGrayStroke(0));
            // The fill colour comes from the annotation's Color only when the dictionary holds a
            // Color key; without that key the fill is white. This is the only icon builder here
            // that uses Color, because every other builder sets its own gray or RGB fill.
            if (GetDictionary().ContainsKey("Color"))
            {
                operations.Add(new Operators.SetRGBColor(this.Color.ToRgb()));
            }
            else
            {
                operations.Add(new Operators.SetGray(1));
            }

            operations.Add(new Operators.SetFlat(0));
            operations.Add(new Operators.SetLineWidth(0.6));
            operations.Add(new Operators.SetMiterLimit(4));
            operations.Add(new Operators.SetLineCap(Operators.LineCap.ButtCap));
            // The same Color check is made again after the line settings. Both checks pick the
            // same colour, so this is the fill in force when ClosePathFillStroke runs.
            if (GetDictionary().ContainsKey("Color"))
            {
                operations.Add(new Operators.SetRGBColor(this.Color.ToRgb()));
            }
            else
            {
                operations.Add(new Operators.SetGray(1));
            }

            operations.Add(new Operators.SetGrayStroke(0));
            operations.Add(new Operators.SetFlat(0));
            operations.Add(new Operators.SetLineWidth(0.59));
            operations.Add(new Operators.SetMiterLimit(4));
            operations.Add(new Operators.SetLineCap(Operators.LineCap.ButtCap));
            operations.Add(new Operators.ConcatenateMatrix(1, 0, 0, 1, 9, 5.0908));
            // The bubble is traced first, and the rounded-rectangle outline is traced again after
            // it. One ClosePathFillStroke then fills and strokes both subpaths with the chosen
            // fill and the black stroke.
            operations.Add(new Operators.MoveTo(0, 0));
            operations.Add(new Operators.CurveTo(-0.142, 0, -0.28, 0.008, -0.418, 0.015));
            operations.Add(new Operators.CurveTo(-2.199, -1.969, -5.555, -2.242, -4.642, -1.42));
            operations.Add(new Operators.CurveTo(-4.024, -0.862, -3.916, 0.111, -3.954, 0.916));
            operations.Add(new Operators.CurveTo(-5.658, 1.795, -6.772, 3.222, -6.772, 4.839));
            operations.Add(new Operators.CurveTo(-6.772, 7.509, -3.74, 9.674, 0, 9.674));
            operations.Add(new Operators.CurveTo(3.74, 9.674, 6.772, 7.509, 6.772, 4.839));
            operations.Add(new Operators.CurveTo(6.772, 2.167, 3.74, 0, 0, 0));
            operations.Add(new Operators.MoveTo(7.74, 12.616));
            operations.Add(new Operators.LineTo(-7.74, 12.616));
            operations.Add(new Operators.CurveTo(-8.274, 12.616, -8.707, 12.184, -8.707, 11.649));
            operations.Add(new Operators.LineTo(-8.707, -3.831));
            operations.Add(new Operators.CurveTo(-8.707, -4.365, -8.274, -4.798, -7.74, -4.798));
            operations.Add(new Operators.LineTo(7.74, -4.798));
            operations.Add(new Operators.CurveTo(8.274, -4.798, 8.707, -4.365, 8.707, -3.831));
            operations.Add(new Operators.LineTo(8.707, 11.649));
            operations.Add(new Operators.CurveTo(8.707, 12.184, 8.274, 12.616, 7.74, 12.616));
            operations.Add(new Operators.ClosePathFillStroke());
            return operations;
        }

        /// <summary>
        /// Fills a white disc of radius about 9.86, centred near (10.0, 10.06) after the
        /// translation by (12.1465, 10.5137). It then draws a hooked path starting at the
        /// translated origin and a small closed loop below it. The circle is traced once more, so
        /// the final ClosePathFillStroke fills and outlines all three subpaths with a white fill
        /// and a black stroke.
        /// </summary>
        private List<Operator> GenerateTextAnnotationOperatorsForHelpIcon()
        {
            return new List<Operator>()
            {
                new Operators.GSave(),
                new Operators.SetRGBColor(1, 1, 1),
                new Operators.SetFlat(0),
                new Operators.SetLineWidth(1),
                new Operators.SetMiterLimit(4),
                new Operators.SetLineCap(Operators.LineCap.ButtCap),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 12.1465, 10.5137),
                new Operators.MoveTo(-2.146, 9.403),
                new Operators.CurveTo(-7.589, 9.403, -12.001, 4.99, -12.001, -0.453),
                new Operators.CurveTo(-12.001, -5.895, -7.589, -10.309, -2.146, -10.309),
                new Operators.CurveTo(3.296, -10.309, 7.709, -5.895, 7.709, -0.453),
                new Operators.CurveTo(7.709, 4.99, 3.296, 9.403, -2.146, 9.403),
                new Operators.ClosePath(),
                new Operators.Fill(),
                new Operators.GRestore(),
                new Operators.SetGray(1),
                new Operators.SetGrayStroke(0),
                new Operators.SetFlat(0),
                new Operators.SetLineWidth(0.59),
                new Operators.SetMiterLimit(4),
                new Operators.SetLineCap(Operators.LineCap.ButtCap),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 12.1465, 10.5137),
                new Operators.MoveTo(0, 0),
                new Operators.CurveTo(-0.682, -0.756, -0.958, -1.472, -0.938, -2.302),
                new Operators.LineTo(-0.938, -2.632),
                new Operators.LineTo(-3.385, -2.632),
                new Operators.LineTo(-3.403, -2.154),
                new Operators.CurveTo(-3.459, -1.216, -3.147, -0.259, -2.316, 0.716),
                new Operators.CurveTo(-1.729, 1.433, -1.251, 2.022, -1.251, 2.647),
                new Operators.CurveTo(-1.251, 3.291, -1.674, 3.715, -2.594, 3.751),
                new Operators.CurveTo(-3.202, 3.751, -3.937, 3.531, -4.417, 3.2),
                new Operators.LineTo(-5.041, 5.205),
                new Operators.CurveTo(-4.361, 5.591, -3.274, 5.959, -1.968, 5.959),
                new Operators.CurveTo(0.46, 5.959, 1.563, 4.616, 1.563, 3.089),
                new Operators.CurveTo(1.563, 1.691, 0.699, 0.771, 0, 0),
                new Operators.MoveTo(-2.227, -6.863),
                new Operators.LineTo(-2.245, -6.863),
                new Operators.CurveTo(-3.202, -6.863, -3.864, -6.146, -3.864, -5.189),
                new Operators.CurveTo(-3.864, -4.196, -3.182, -3.516, -2.227, -3.516),
                new Operators.CurveTo(-1.233, -3.516, -0.589, -4.196, -0.57, -5.189),
                new Operators.CurveTo(-0.57, -6.146, -1.233, -6.863, -2.227, -6.863),
                new Operators.MoveTo(-2.146, 9.403),
                new Operators.CurveTo(-7.589, 9.403, -12.001, 4.99, -12.001, -0.453),
                new Operators.CurveTo(-12.001, -5.895, -7.589, -10.309, -2.146, -10.309),
                new Operators.CurveTo(3.296, -10.309, 7.709, -5.895, 7.709, -0.453),
                new Operators.CurveTo(7.709, 4.99, 3.296, 9.403, -2.146, 9.403),
                new Operators.ClosePathFillStroke()
            };
        }

        /// <summary>
        /// A single triangle. Its apex sits at (8.5386, 19.8545), and its base runs from about
        /// (0.149, 0.136) to (16.93, 0.136). The base follows from subtracting 19.719 from the apex
        /// height and adding -8.39 and 8.388 to its x.
        /// </summary>
        private List<Operator> GenerateTextAnnotationOperatorsForInsertIcon()
        {
            return new List<Operator>()
            {
                new Operators.SetGrayStroke(0),
                new Operators.SetGray(1),
                new Operators.SetFlat(0),
                new Operators.SetLineWidth(0.59),
                new Operators.SetMiterLimit(4),
                new Operators.SetLineCap(Operators.LineCap.ButtCap),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 8.5386, 19.8545),
                new Operators.MoveTo(0, 0),
                new Operators.LineTo(-8.39, -19.719),
                new Operators.LineTo(8.388, -19.719),
                new Operators.ClosePath(),
                new Operators.ClosePathFillStroke()
            };
        }

        /// <summary>
        /// Of the two runs of fill, stroke and line settings, the later one (line width 0.59) is in
        /// force. Each of the three parts sits in its own GSave/GRestore, so every translation
        /// applies only to its own part. The triangle, with apex at (6.4995, 20) and base near y
        /// 7.29, is filled and stroked. The two shapes below it use Fill only, so they get no
        /// outline.
        /// </summary>
        private List<Operator> GenerateTextAnnotationOperatorsForNewParagraph()
        {
            return new List<Operator>()
            {
                new Operators.SetGray(1),
                new Operators.SetGrayStroke(0),
                new Operators.SetFlat(0),
                new Operators.SetLineWidth(0.58),
                new Operators.SetMiterLimit(4),
                new Operators.SetLineCap(Operators.LineCap.ButtCap),
                new Operators.SetGray(1),
                new Operators.SetGrayStroke(0),
                new Operators.SetFlat(0),
                new Operators.SetLineWidth(0.59),
                new Operators.SetMiterLimit(4),
                new Operators.SetLineCap(Operators.LineCap.ButtCap),
                new Operators.GSave(),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 6.4995, 20),
                new Operators.MoveTo(0, 0),
                new Operators.LineTo(-6.205, -12.713),
                new Operators.LineTo(6.205, -12.713),
                new Operators.ClosePath(),
                new Operators.ClosePathFillStroke(),
                new Operators.GRestore(),
                new Operators.GSave(),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 1.1909, 6.2949),
                new Operators.MoveTo(0, 0),
                new Operators.LineTo(1.278, 0),
                new Operators.CurveTo(1.353, 0, 1.362, -0.02, 1.391, -0.066),
                new Operators.CurveTo(2.128, -1.363, 3.78, -4.275, 3.966, -4.713),
                new Operators.LineTo(3.985, -4.713),
                new Operators.CurveTo(3.976, -4.453, 3.957, -3.91, 3.957, -3.137),
                new Operators.LineTo(3.957, -0.076),
                new Operators.CurveTo(3.957, -0.02, 3.976, 0, 4.041, 0),
                new Operators.LineTo(4.956, 0),
                new Operators.CurveTo(5.021, 0, 5.04, -0.029, 5.04, -0.084),
                new Operators.LineTo(5.04, -6.049),
                new Operators.CurveTo(5.04, -6.113, 5.021, -6.133, 4.947, -6.133),
                new Operators.LineTo(3.695, -6.133),
                new Operators.CurveTo(3.621, -6.133, 3.611, -6.113, 3.574, -6.066),
                new Operators.CurveTo(3.052, -4.955, 1.353, -2.063, 0.971, -1.186),
                new Operators.LineTo(0.961, -1.186),
                new Operators.CurveTo(0.999, -1.68, 0.999, -2.146, 1.008, -3.025),
                new Operators.LineTo(1.008, -6.049),
                new Operators.CurveTo(1.008, -6.104, 0.989, -6.133, 0.933, -6.133),
                new Operators.LineTo(0.009, -6.133),
                new Operators.CurveTo(-0.046, -6.133, -0.075, -6.123, -0.075, -6.049),
                new Operators.LineTo(-0.075, -0.066),
                new Operators.CurveTo(-0.075, -0.02, -0.056, 0, 0, 0),
                new Operators.Fill(),
                new Operators.GRestore(),
                new Operators.GSave(),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 9.1367, 3.0273),
                new Operators.MoveTo(0, 0),
                new Operators.CurveTo(0.075, 0, 0.215, -0.008, 0.645, -0.008),
                new Operators.CurveTo(1.4, -0.008, 2.119, 0.281, 2.119, 1.213),
                new Operators.CurveTo(2.119, 1.969, 1.633, 2.381, 0.737, 2.381),
                new Operators.CurveTo(0.354, 2.381, 0.075, 2.371, 0, 2.361),
                new Operators.ClosePath(),
                new Operators.MoveTo(-1.146, 3.201),
                new Operators.CurveTo(-1.146, 3.238, -1.129, 3.268, -1.082, 3.268),
                new Operators.CurveTo(-0.709, 3.275, 0.02, 3.285, 0.729, 3.285),
                new Operators.CurveTo(2.613, 3.285, 3.248, 2.314, 3.258, 1.232),
                new Operators.CurveTo(3.258, -0.27, 2.007, -0.914, 0.607, -0.914),
                new Operators.CurveTo(0.327, -0.914, 0.057, -0.914, 0, -0.904),
                new Operators.LineTo(0, -2.789),
                new Operators.CurveTo(0, -2.836, -0.019, -2.865, -0.074, -2.865),
                new Operators.LineTo(-1.082, -2.865),
                new Operators.CurveTo(-1.119, -2.865, -1.146, -2.846, -1.146, -2.799),
                new Operators.ClosePath(),
                new Operators.Fill(),
                new Operators.GRestore()
            };
        }

        /// <summary>
        /// The rounded rectangle is translated by (16.959, 1.3672), covering about x 1.26 to 16.96
        /// and y 0.58 to 19.42, and is filled white and stroked black with width 0.61. Four
        /// horizontal strokes, each 9.418 long and starting near x 4.40, follow at y 13.92, 11.22,
        /// 8.52 and 5.81, about 2.70 apart. Each stroke has its own saved state, so the
        /// translations never add up.
        /// </summary>
        private List<Operator> GenerateTextAnnotationOperatorsForNote()
        {
            return new List<Operator>()
            {
                new Operators.SetGray(1),
                new Operators.SetGrayStroke(0),
                new Operators.SetFlat(0),
                new Operators.SetLineWidth(0.61),
                new Operators.SetMiterLimit(4),
                new Operators.SetLineCap(Operators.LineCap.ButtCap),
                new Operators.GSave(),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 16.959, 1.3672),
                new Operators.MoveTo(0, 0),
                new Operators.CurveTo(0, -0.434, -0.352, -0.785, -0.784, -0.785),
                new Operators.LineTo(-14.911, -0.785),
                new Operators.CurveTo(-15.345, -0.785, -15.696, -0.434, -15.696, 0),
                new Operators.LineTo(-15.696, 17.266),
                new Operators.CurveTo(-15.696, 17.699, -15.345, 18.051, -14.911, 18.051),
                new Operators.LineTo(-0.784, 18.051),
                new Operators.CurveTo(-0.352, 18.051, 0, 17.699, 0, 17.266),
                new Operators.ClosePath(),
                new Operators.ClosePathFillStroke(),
                new Operators.GRestore(),
                new Operators.GSave(),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 4.4023, 13.9243),
                new Operators.MoveTo(0, 0),
                new Operators.LineTo(9.418, 0),
                new Operators.Stroke(),
                new Operators.GRestore(),
                new Operators.GSave(),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 4.4019, 11.2207),
                new Operators.MoveTo(0, 0),
                new Operators.LineTo(9.418, 0),
                new Operators.Stroke(),
                new Operators.GRestore(),
                new Operators.GSave(),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 4.4023, 8.5176),
                new Operators.MoveTo(0, 0),
                new Operators.LineTo(9.418, 0),
                new Operators.Stroke(),
                new Operators.GRestore(),
                new Operators.GSave(),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 4.4023, 5.8135),
                new Operators.MoveTo(0, 0),
                new Operators.LineTo(9.418, 0),
                new Operators.Stroke(),
                new Operators.GRestore()
            };
        }

        /// <summary>
        /// A circle of radius 9.662 centred at (10.034, 10.0005) is first filled white, then
        /// stroked black inside a saved state with the same translation. A single glyph path,
        /// translated by (11.6787, 2.6582), is then filled white and stroked black by
        /// ClosePathFillStroke.
        /// </summary>
        private List<Operator> GenerateTextAnnotationOperatorsForParagraph()
        {
            return new List<Operator>()
            {
                new Operators.GSave(),
                new Operators.SetRGBColor(1, 1, 1),
                new Operators.SetFlat(0),
                new Operators.SetLineWidth(1),
                new Operators.SetMiterLimit(4),
                new Operators.SetLineCap(Operators.LineCap.ButtCap),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 19.6973, 10.0005),
                new Operators.MoveTo(0, 0),
                new Operators.CurveTo(0, -5.336, -4.326, -9.662, -9.663, -9.662),
                new Operators.CurveTo(-14.998, -9.662, -19.324, -5.336, -19.324, 0),
                new Operators.CurveTo(-19.324, 5.335, -14.998, 9.662, -9.663, 9.662),
                new Operators.CurveTo(-4.326, 9.662, 0, 5.335, 0, 0),
                new Operators.ClosePath(),
                new Operators.Fill(),
                new Operators.GRestore(),
                new Operators.SetGray(1),
                new Operators.SetGrayStroke(0),
                new Operators.SetFlat(0),
                new Operators.SetLineWidth(0.59),
                new Operators.SetMiterLimit(4),
                new Operators.SetLineCap(Operators.LineCap.ButtCap),
                new Operators.GSave(),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 19.6973, 10.0005),
                new Operators.MoveTo(0, 0),
                new Operators.CurveTo(0, -5.336, -4.326, -9.662, -9.663, -9.662),
                new Operators.CurveTo(-14.998, -9.662, -19.324, -5.336, -19.324, 0),
                new Operators.CurveTo(-19.324, 5.335, -14.998, 9.662, -9.663, 9.662),
                new Operators.CurveTo(-4.326, 9.662, 0, 5.335, 0, 0),
                new Operators.ClosePath(),
                new Operators.Stroke(),
                new Operators.GRestore(),
                new Operators.GSave(),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 11.6787, 2.6582),
                new Operators.MoveTo(0, 0),
                new Operators.LineTo(-1.141, 0),
                new Operators.CurveTo(-1.227, 0, -1.244, 0.052, -1.227, 0.139),
                new Operators.CurveTo(-0.656, 1.157, -0.52, 2.505, -0.52, 3.317),
                new Operators.LineTo(-0.52, 3.594),
                new Operators.CurveTo(-2.833, 3.783, -5.441, 4.838, -5.441, 8.309),
                new Operators.CurveTo(-5.441, 10.778, -3.714, 12.626, -0.57, 13.024),
                new Operators.CurveTo(-0.535, 13.508, -0.381, 14.129, -0.242, 14.389),
                new Operators.CurveTo(-0.207, 14.44, -0.174, 14.475, -0.104, 14.475),
                new Operators.LineTo(1.088, 14.475),
                new Operators.CurveTo(1.156, 14.475, 1.191, 14.458, 1.175, 14.372),
                new Operators.CurveTo(1.105, 14.095, 0.881, 13.127, 0.881, 12.402),
                new Operators.CurveTo(0.881, 9.431, 0.932, 7.324, 0.95, 4.06),
                new Operators.CurveTo(0.95, 2.298, 0.708, 0.813, 0.189, 0.07),
                new Operators.CurveTo(0.155, 0.034, 0.103, 0, 0, 0),
                new Operators.ClosePathFillStroke(),
                new Operators.GRestore()
            };
        }

        /// <summary>
        /// Ten vertices traced from the top point, which lands at (9.999, 18.8838) after the
        /// translation. The lowest points sit near y 0.12, and the sides reach about x 0.13 and
        /// 19.87. ClosePathFillStroke closes the outline back to the top, fills it white and
        /// strokes it black.
        /// </summary>
        private List<Operator> GenerateTextAnnotationOperatorsForStar()
        {
            return new List<Operator>()
            {
                new Operators.SetGray(1),
                new Operators.SetGrayStroke(0),
                new Operators.SetFlat(0),
                new Operators.SetLineWidth(0.59),
                new Operators.SetMiterLimit(4),
                new Operators.SetLineCap(Operators.LineCap.ButtCap),
                new Operators.ConcatenateMatrix(1, 0, 0, 1, 9.999, 18.8838),
                new Operators.MoveTo(0, 0),
                new Operators.LineTo(3.051, -6.178),
                new Operators.LineTo(9.867, -7.168),
                new Operators.LineTo(4.934, -11.978),
                new Operators.LineTo(6.099, -18.768),
                new Operators.LineTo(0, -15.562),
                new Operators.LineTo(-6.097, -18.768),
                new Operators.LineTo(-4.933, -11.978),
                new Operators.LineTo(-9.866, -7.168),
                new Operators.LineTo(-3.048, -6.178),
                new Operators.ClosePathFillStroke()
            };
        }

        /// <summary>
        /// Wraps the chosen icon in GSave/GRestore so that its colours and matrices do not affect
        /// operators that follow. Stroke and fill start as this.Color. The scaling, however, reads
        /// the Rect of the annotation argument, not of this instance.
        /// </summary>
        internal override List<Operator> PreRenderingRoutine(Annotation.PageContext page, Annotation annotation)
        {
            var operators = new List<Operator>();
            operators.Add(new Operators.GSave());
            // Every icon builder later sets its own fill and stroke. These two colours therefore
            // last only until the icon's first colour operator, or through the whole output when
            // no builder runs.
            operators.Add(new Operators.SetRGBColorStroke(this.Color.ToRgb()));
            operators.Add(new Operators.SetRGBColor(this.Color.ToRgb()));
            // The icon paths fit a box of about 20 by 20 units. When either side of Rect is under
            // 20, the x axis is scaled by width/20 and the y axis by height/20. For example, a 10
            // by 30 rectangle gives scales 0.5 and 1.5, so the long side is stretched too. A 30 by
            // 30 rectangle adds no matrix, and the icon is drawn at its own size. A side of zero
            // gives a scale of zero.
            if ((annotation.Rect.Width < 20) || (annotation.Rect.Height < 20))
            {
                var scaleFactorWidth = annotation.Rect.Width / 20;
                var sacleFactorHeight = annotation.Rect.Height / 20;
                operators.Add(new Operators.ConcatenateMatrix(scaleFactorWidth, 0, 0, sacleFactorHeight, 0, 0));
            }

            // Any TextIcon value without a case here adds nothing. The result then holds only the
            // save, the two colours, any scale and the restore.
            switch (Icon)
            {
                case TextIcon.Key:
                    operators.AddRange(this.GenerateTextAnnotationOperatorsForKeyIcon());
                    break;
                case TextIcon.Cross:
                    operators.AddRange(this.GenerateTextAnnotationOperatorsForCrossIcon());
                    break;
                case TextIcon.Check:
                    operators.AddRange(this.GenerateTextAnnotationOperatorsForCheckIcon());
                    break;
                case TextIcon.Circle:
                    operators.AddRange(this.GenerateTextAnnotationOperatorsForCircleIcon());
                    break;
                case TextIcon.Comment:
                    operators.AddRange(this.GenerateTextAnnotationOperatorsForIcon());
                    break;
                case TextIcon.Help:
                    operators.AddRange(this.GenerateTextAnnotationOperatorsForHelpIcon());
                    break;
                case TextIcon.Insert:
                    operators.AddRange(this.GenerateTextAnnotationOperatorsForInsertIcon());
                    break;
                case TextIcon.NewParagraph:
                    operators.AddRange(this.GenerateTextAnnotationOperatorsForNewParagraph());
                    break;
                case TextIcon.Note:
                    operators.AddRange(this.GenerateTextAnnotationOperatorsForNote());
                    break;
                case TextIcon.Paragraph:
                    operators.AddRange(this.GenerateTextAnnotationOperatorsForParagraph());
                    break;
                case TextIcon.Star:
                    operators.AddRange(this.GenerateTextAnnotationOperatorsForStar());
                    break;
            }

            // This restore pairs with the GSave at the start. It undoes the scale and any
            // translation or colour the icon builder left in effect outside its own saved blocks.
            operators.Add(new Operators.GRestore());
            return operators;
        }

        public override void ChangeAfterResize(Matrix transform)
        {
        }
    }
}
