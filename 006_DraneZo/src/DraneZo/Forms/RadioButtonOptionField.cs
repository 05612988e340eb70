/*
 * Models one option of a radio button group as a form field. It writes its own entries into the
 * field dictionary, attaches itself to a page's annotation list, and produces drawing operators
 * for its checked and unchecked looks. SetAppearanceStates takes the checked state's name from
 * ReadOptionName and builds six forms through CreateAppearanceForm, which calls
 * BuildAppearanceOperators. That method picks a circle or check frame from ReadStyle, falling back
 * to Style, and then draws the mark chosen by ReadStyleCharacter. The radioStyle and optName
 * fields cache what ReadStyle and ReadOptionName last found, and ExportField and ImportField carry
 * the style character and radio group link.
 */
#region Usings
using System;
using System.Collections.Generic;

using DraneZo.Annotations;
using DraneZo.Text;
using DraneZo.Operators;
#endregion

namespace DraneZo.Forms
{
    /// <summary>
    /// Radio button option field
    /// </summary>
    public sealed class RadioButtonOptionField : Field
    {
        /// <summary>
        /// The same string is the resource key registered in CreateAppearanceForm and the font
        /// selected for text marks in BuildAppearanceOperators, so the mark's font reference
        /// resolves inside each appearance form.
        /// </summary>
        private static string FieldMarkFont = MessageLookup.GetString(1581038854);

        /// <summary>
        /// Holds the name given through SetOptionName; ReadOptionName overwrites it whenever the
        /// dictionary supplies a state name.
        /// </summary>
        internal string optName;

        internal RadioButtonField radioGroup;

        private TextFragment caption;

        /// <summary>
        /// Remembers the last style read or applied; ReadStyle returns it unchanged when the
        /// dictionary has no recognised entry.
        /// </summary>
        private RadioStyle radioStyle;

        internal override void AddToPage(Page page)
        {
            // Creates the page's annotation array on first use and stores it back on the page box,
            // then appends this field's engine object to it. InvalidateAnnotations comes last so
            // the page drops any annotation list it built before the new entry existed.
            PageBoxBase box = page.EnginePage.AsPageBox();
            IMutableNodeList annots = box.AnnotationsArray();
            if (annots == null)
            {
                annots = new JsonArrayNode((DocumentContext)page.EnginePage);
                box.AnnotationsArray(annots);
            }
            annots.Add((IStreamObject)EngineObject);
            page.InvalidateAnnotations();
        }

        internal override void SetupDictionary(DocumentContext context)
        {
            // The base setup runs first so Dictionary exists before the entries below are added.
            // The subdictionary is added only when absent, so existing content survives. The two
            // entries after it are written every time and replace any earlier values.
            base.SetupDictionary(context);

            if (!Dictionary.ContainsKey(MessageLookup.GetString(1580665644)))
            {
                EngineObject.ToDictionary().AddChild(MessageLookup.GetString(1580665644), new DictionaryNode(context));
            }
            EngineObject.ToDictionary().AddChild(MessageLookup.GetString(1580565794), new NumericValue4(4d));
            EngineObject.ToDictionary().AddChild(MessageLookup.GetString(1581216452), new PathReference(MessageLookup.GetString(1581164895)));
        }

        private void CrossArray(List<Operator> oper, double x0, double y0, double radius)
        {
            // Draws a closed circle from two cubic curves, starting at the left point and ending
            // back at it. Control points sit 4/3 of the radius above and below the centre, which
            // puts each curve's midpoint one radius away. Example: centre (10,10) and radius 6
            // start at (4,10), use controls (4,18) and (16,18), end at (16,10) and peak at y = 10
            // + 0.75 * 8 = 16.
            double mn = 4.0 / 3;
            oper.Add(new MoveTo(x0 - radius, y0));
            oper.Add(new CurveTo(x0 - radius, y0 + mn * radius, x0 + radius, y0 + mn * radius, x0 + radius, y0));
            oper.Add(new CurveTo(x0 + radius, y0 - mn * radius, x0 - radius, y0 - mn * radius, x0 - radius, y0));
        }

        internal override bool IsSelected()
        {
            return IsChecked();
        }

        internal RadioStyle ReadStyle()
        {
            // Matches the stored entry against two names, mapping one to Check and the other to
            // Circle. Any other value, a missing entry or a null Dictionary leaves radioStyle as
            // it was.
            string name = MessageLookup.GetString(1581028953);
            if (Dictionary != null)
            {
                if (Dictionary.ContainsKey(name) && Dictionary[name].GetYuv() != null)
                {
                    string nameObj = Dictionary[name].GetYuv().ToString();
                    if (nameObj == MessageLookup.GetString(1580566002))
                    {
                        radioStyle = RadioStyle.Check;
                    }
                    else if (nameObj == MessageLookup.GetString(1580565778))
                    {
                        radioStyle = RadioStyle.Circle;
                    }
                }
            }
            return radioStyle;
        }

        internal void ApplyStyle(RadioStyle value)
        {
            // Caches the style even when Dictionary is null. The dictionary entry is written only
            // for Circle or Check, and the appearance is refreshed in every case.
            radioStyle = value;
            if (Dictionary != null)
            {
                string nameObj = null;
                if (radioStyle == RadioStyle.Circle)
                {
                    nameObj = MessageLookup.GetString(1580565778);
                }
                else if (radioStyle == RadioStyle.Check)
                {
                    nameObj = MessageLookup.GetString(1580566002);
                }
                if (nameObj != null)
                {
                    Dictionary.AddChild(MessageLookup.GetString(1581028953), new PathReference(nameObj));
                }
            }
            RefreshAppearance();
        }

        private List<Operator> CircleControl(DraneZo.Annotations.Annotation annotation, DraneZo.Rectangle r, double radius)
        {
            var oper = new List<Operator>();

            // Border and background colours replace the black and empty defaults only when their
            // alpha is non-zero. A fully transparent colour counts as unset.
            System.Drawing.Color clr = System.Drawing.Color.Black;
            System.Drawing.Color fillColor = System.Drawing.Color.Empty;

            if (annotation.Characteristics != null)
            {
                if (annotation.Characteristics.Border.A != 0)
                {
                    clr = annotation.Characteristics.Border;
                }

                if (annotation.Characteristics.Background.A != 0)
                {
                    fillColor = annotation.Characteristics.Background;
                }
            }

            Border border = annotation.Border;

            // When the annotation has no border, the parent's border is used. With neither, the
            // method returns an empty list and draws no frame.
            if (border == null && Parent != null)
            {
                border = Parent.Border;
            }

            if (border != null)
            {
                double width = border.Width;
                // A zero border width is drawn as one unit so the outline stays visible.
                if (width == 0)
                {
                    width = 1;
                }

                if (fillColor.A != 0)
                {
                    oper.Add(new SetRGBColorStroke(fillColor));
                    oper.Add(new SetRGBColor(fillColor));
                    // The background circle uses half the rectangle height as its radius, so it
                    // fills the full height. The outline below uses the smaller radius the caller
                    // passes in.
                    CrossArray(oper, r.Height / 2, r.Height / 2, r.Height / 2);

                    oper.Add(new Fill());
                }

                oper.Add(new SetLineWidth(width));
                oper.Add(new SetRGBColorStroke(clr));
                oper.Add(new SetRGBColor(clr));
                CrossArray(oper, r.Height / 2, r.Height / 2, radius);


                oper.Add(new ClosePathStroke());

                // An inset border gets a second gray circle one border width further in.
                if (border.Style == BorderStyle.Inset)
                {
                    oper.Add(new SetRGBColorStroke(System.Drawing.Color.Gray));
                    oper.Add(new SetRGBColor(System.Drawing.Color.Gray));
                    CrossArray(oper, r.Height / 2, r.Height / 2, radius - width);
                    oper.Add(new ClosePathStroke());
                }
            }

            return oper;
        }

        internal override List<Operator> BuildAppearanceOperators(DraneZo.Annotations.Annotation.AppearanceStateKey actual, DraneZo.Annotations.Annotation annotation)
        {
            System.Drawing.Color controlColor = System.Drawing.Color.Black;

            if (DefaultAppearance != null)
            {
                controlColor = DefaultAppearance.TextColor;
            }

            DraneZo.Rectangle rect = annotation.Rect;
            // Radius of the circle frame, half the height less half a unit. Example: a
            // 20-unit-high rectangle gives 9.5.
            double width = rect.Height / 2 - 0.5;

            List<Operator> oper = new List<Operator>();
            // This outer save pairs with the restore at the end, so colour and line settings
            // chosen here do not leak past this appearance.
            oper.Add(new GSave());

            RadioStyle st = ReadStyle();

            // With no style stored in the dictionary, the Style property decides. A Circle box
            // style gives a circle frame and every other box style gives a check frame.
            if (st == RadioStyle.Undefined)
            {
                if (Style == BoxStyle.Circle)
                {
                    st = RadioStyle.Circle;
                }
                else
                {
                    st = RadioStyle.Check;
                }
            }

            if (st == RadioStyle.Circle)
            {
                oper.AddRange(CircleControl(annotation, rect, width));
            }
            else if (st == RadioStyle.Check)
            {
                oper.AddRange(CheckControl(actual, annotation));
            }

            // A style character other than one specific value is drawn in the branch below, either
            // as two diagonal strokes or as a text glyph. A null character or that value falls
            // through to the filled dot in the else branch.
            if (ReadStyleCharacter() != null && ReadStyleCharacter() != MessageLookup.GetString(1580665441))
            {
                // Marks are drawn only for the checked state, so the unchecked form keeps just the
                // frame.
                if (actual.DrawTrace)
                {
                    oper.Add(new GSave());

                    if (ReadStyleCharacter() == MessageLookup.GetString(1580657254))
                    {
                        // Diagonals start 2 units in from the corners, or 4 units inside a circle
                        // frame so the cross stays within the round outline.
                        double delta = 2;
                        if (st == RadioStyle.Circle)
                        {
                            delta = 4;
                        }

                        oper.Add(new SetRGBColorStroke(controlColor));
                        oper.Add(new MoveTo(delta, delta));
                        oper.Add(new LineTo(annotation.RotatedRect.Width - delta, annotation.RotatedRect.Height - delta));
                        oper.Add(new Stroke());

                        oper.Add(new MoveTo(annotation.RotatedRect.Width - delta, delta));
                        oper.Add(new LineTo(delta, annotation.RotatedRect.Height - delta));
                        oper.Add(new Stroke());

                    }
                    else
                    {
                        oper.Add(new BT());

                        // The glyph is sized to the rectangle height less 4 and placed 4 units
                        // from the lower-left corner. Only its first character is shown, and an
                        // empty or null value is replaced by a default string first.
                        double fontSize = rect.Height - 4;
                        oper.Add(new MoveTextPosition(4, 4));

                        oper.Add(new SetRGBColor(controlColor));
                        oper.Add(new SetRGBColorStroke(controlColor));
                        oper.Add(new SelectFont(FieldMarkFont, fontSize));

                        var mark = ReadStyleCharacter();

                        if (mark == null || mark == String.Empty)
                        {
                            mark = MessageLookup.GetString(1580711603);
                        }

                        mark = mark.Substring(0, 1);
                        oper.Add(new ShowText(mark));
                        oper.Add(new ET());
                    }

                    oper.Add(new GRestore());
                }
            }
            else
            {
                if (actual.DrawTrace)
                {
                    oper.Add(new SetRGBColor(controlColor));
                    oper.Add(new SetRGBColorStroke(controlColor));

                    // Dot radius is the frame radius less 4, less another unit for an inset
                    // border, with a floor of 2. Example: height 20 gives 9.5 - 4 = 5.5, or 4.5
                    // when inset. Height 10 gives 0.5, which is raised to 2.
                    double r = width - 4;

                    if (Border != null)
                    {
                        if (Border.Style == BorderStyle.Inset)
                        {
                            r -= 1;
                        }
                    }

                    if (r < 2)
                    {
                        r = 2;
                    }
                    CrossArray(oper, rect.Height / 2, rect.Height / 2, r);
                    oper.Add(new Fill());
                }
            }

            oper.Add(new GRestore());

            return oper;
        }

        internal override void SetAppearanceStates(DraneZo.Annotations.Annotation page)
        {
            // The option name is read before any form is built and becomes the checked state's
            // key. The other key in each pair is the same name that ReadOptionName skips.
            string state = ReadOptionName();

            // Each of the three top-level appearance keys gets an unchecked form and a checked
            // form. That builds six forms, each with its own operator list.
            States.SetState(new string[] { MessageLookup.GetString(1580717241), MessageLookup.GetString(1581164895) }, CreateAppearanceForm(false, page));
            States.SetState(new string[] { MessageLookup.GetString(1580717241), state }, CreateAppearanceForm(true, page));

            States.SetState(new string[] { MessageLookup.GetString(1580565994), MessageLookup.GetString(1581164895) }, CreateAppearanceForm(false, page));
            States.SetState(new string[] { MessageLookup.GetString(1580565994), state }, CreateAppearanceForm(true, page));

            States.SetState(new string[] { MessageLookup.GetString(1580666656), MessageLookup.GetString(1581164895) }, CreateAppearanceForm(false, page));
            States.SetState(new string[] { MessageLookup.GetString(1580666656), state }, CreateAppearanceForm(true, page));
        }

        internal void RegisterOptions()
        {
            // Registers every nested appearance entry whose HasWav reports true, walking
            // appearance keys and then state names. The field's own engine object is registered
            // last whenever Dictionary exists.
            if (Dictionary == null)
            {
                return;
            }
            if (Dictionary.ContainsKey(MessageLookup.GetString(1580665644)))
            {
                DictionaryNode appearances = Dictionary[MessageLookup.GetString(1580665644)] as DictionaryNode;
                foreach (string stateKey in appearances.Keys())
                {
                    DictionaryNode states = appearances[stateKey] as DictionaryNode;
                    foreach (string name in states.Keys())
                    {
                        if (states[name].HasWav())
                        {
                            DocumentSource2.Current.GetResourceTracker().GetPlacedObjects().Register(states[name] as IChannelState);
                        }
                    }
                }
            }
            DocumentSource2.Current.GetResourceTracker().GetPlacedObjects().Register(EngineObject);
        }

        internal XForm CreateAppearanceForm(bool state, DraneZo.Annotations.Annotation annot)
        {
            XForm appearance = XForm.CreateForm((DocumentContext)EngineObject);
            // The form's box covers the field rectangle from the origin, matching the coordinates
            // BuildAppearanceOperators uses.
            appearance.BBox = new Rectangle(0, 0, Rect.Width, Rect.Height, true);
            appearance.Matrix = new Matrix();

            appearance.GetResources().Fonts.Add(FieldMarkFont, MessageLookup.GetString(1580665056));

            // Resource checks stay off while operators are added. The finally block turns them
            // back on even if building the operators throws.
            Document.TurnOffResourceChecks();
            try
            {
                appearance.Contents.Add(BuildAppearanceOperators(new DraneZo.Annotations.Annotation.AppearanceStateKey(state), annot));
            }
            finally
            {
                Document.TurnOnResourceChecks();
            }
            return appearance;
        }

        /// <summary>
        /// Obtain option name
        /// </summary>
        public string OptionName
        {
            get
            {
                string name = ReadOptionName();
                return name;
            }
            set
            {
                SetOptionName(value);
            }
        }

        /// <summary>
        /// Caption
        /// </summary>
        public TextFragment Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        internal void SetOptionName(string value)
        {
            optName = value;
        }

        internal string ReadOptionName()
        {
            // Returns the first state name under the nested appearance entry that differs from the
            // unchecked name, caching it in optName. If that path is missing, the value last set
            // through SetOptionName is returned.
            if (Dictionary != null && Dictionary[MessageLookup.GetString(1580665644)] != null && Dictionary[MessageLookup.GetString(1580665644)].ToDictionary()[MessageLookup.GetString(1580565994)] != null)
            {
                foreach (string name in Dictionary[MessageLookup.GetString(1580665644)].ToDictionary()[MessageLookup.GetString(1580565994)].ToDictionary().Keys())
                {
                    if (name != MessageLookup.GetString(1581164895))
                    {
                        optName = name;
                        break;
                    }
                }
            }
            return optName;
        }

        internal string ReadStyleCharacter()
        {
            var mark = GetValueCharacteristics(MessageLookup.GetString(1580205998));
            return mark;
        }

        internal void WriteStyleCharacter(string value)
        {
            SetValueCharacteristics(MessageLookup.GetString(1580205998), value);
        }

        /// <summary>
        /// Style of the option mark
        /// </summary>
        public BoxStyle Style
        {
            get
            {
                // No stored character is reported as Circle. Otherwise the character maps through
                // CheckboxField.SymbolToStyle, and the setter stores the symbol for the chosen
                // style.
                if (ReadStyleCharacter() == null)
                {
                    return BoxStyle.Circle;
                }
                return CheckboxField.SymbolToStyle(ReadStyleCharacter());
            }
            set
            {
                WriteStyleCharacter(CheckboxField.StyleToSymbol(value));
            }
        }

        internal override FieldExportData ExportField(out FieldSerializationResult result, ExportFieldsOptions options)
        {
            var properties = base.ExportField(out result, options);
            properties.FieldType = FieldType.RadioButton;
            // A missing rectangle is reported as an error, but the export data is still returned
            // to the caller.
            if (properties.Rectangle == null)
            {
                result.ReportStatus(FieldSerializationStatus.Error, MessageLookup.GetString(1581036227));
            }
            if (ReadStyleCharacter() != null)
            {
                properties.Characteristics.NormalCaption = ReadStyleCharacter();
            }
            return properties;
        }

        internal override FieldSerializationResult ImportField(FieldExportData properties, ImportFieldsOptions fieldSdk)
        {
            // Appearance properties are loaded before the base import runs. The style character is
            // written afterwards so the imported caption is what the field keeps.
            Appearance.DeserializeProperties(properties.Appearance, fieldSdk, null);
            FieldSerializationResult baseResult = base.ImportField(properties, fieldSdk);
            if (properties.Characteristics != null)
            {
                if (properties.Characteristics.NormalCaption != null)
                {
                    WriteStyleCharacter(properties.Characteristics.NormalCaption);
                }
            }

            if (properties.GetRadioButtonField() != null)
            {
                // Links this option to the imported radio button field, both as PartialValue and
                // as a dictionary reference to that field's engine object.
                PartialValue = properties.GetRadioButtonField();
                Dictionary.AddChild(MessageLookup.GetString(1580231945), (IStreamObject)properties.GetRadioButtonField().EngineObject);
            }
            // Events are deserialized last and report into the same result the base import
            // produced, which is then returned.
            DeserializeEvents(properties, fieldSdk, baseResult);

            return baseResult;
        }
    }


}
