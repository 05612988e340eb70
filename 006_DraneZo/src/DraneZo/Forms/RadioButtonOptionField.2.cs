/*
 * Represents one option widget of a radio button group. It adds its dictionary to a page's
 * annotation list, keeps a circle or square option state in that dictionary, and builds appearance
 * operator streams for the checked and unchecked states. CreateAppearanceStates calls
 * CreateStateForm once per state. Each of those calls runs BuildAppearanceOperators inside an
 * operator scope. That method draws the frame (ReadOnlyStyle for circles, the base border for
 * squares), then a style character, a cross or a filled dot. ResolveOptionName reads the
 * checked-state name from the stored appearance keys and caches it in the same field that
 * SetOptionName writes.
 */
using DraneZo;
using DraneZo.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo.Operators;
using DraneZo.Text;
using DraneZo.Annotations;

namespace DraneZo.Forms
{
    /// <summary>
    /// Provides access to the radio button option field.
    /// </summary>
    public sealed class RadioButtonOptionField : DraneZo.Forms.Field
    {
        /// <summary>
        /// Option name written by SetOptionName; ResolveOptionName overwrites it with the first
        /// stored appearance key other than the unchecked-state key, so a set name may not read
        /// back.
        /// </summary>
        string name;
        internal RadioButtonField parentField;
        /// <summary>
        /// Cached option state; GetOptionState returns it unchanged when the dictionary holds no
        /// recognised value, so it keeps the enum default until read or set.
        /// </summary>
        WidgetAppearance _optionState;
        /// <summary>
        /// Font resource name shared by CreateStateForm, which registers the font, and
        /// BuildAppearanceOperators, which selects it; resolved once per type load.
        /// </summary>
        static string _font_name = StringTable5.Lookup(-844303674);

        internal override void AttachToPage(DraneZo.Page page)
        {
            // The annotation array is created and stored on the page model when absent, so Append
            // always has a target; UpdateAnnotations then lets the page pick up the new entry.
            IDocumentModel model = page.EnginePage.GetPageModel();
            IItemList3 annots = model.GetAnnotations();
            if (annots == null)
            {
                annots = new PdfArray2((INodeContainer)page.EnginePage);
                model.SetAnnotations(annots);
            }
            annots.Append((PdfObject)this.GetEngineObject());

            page.UpdateAnnotations();

        }

        internal override void InitializeAnnotation(INodeContainer container)
        {
            base.InitializeAnnotation(container);
            // The sub-dictionary is only created when absent, so appearance entries that already
            // exist survive re-initialisation.
            if (!this.GetEngineDictionary().Contains(StringTable5.Lookup(-844715414)))
                this.GetEngineObject().AsDictionary().Set(StringTable5.Lookup(-844715414), new PdfDictionary(container));
            this.GetEngineObject().AsDictionary().Set(StringTable5.Lookup(-844882035), new PdfNumber(4.0));
            this.GetEngineObject().AsDictionary().Set(StringTable5.Lookup(-844187925), new PdfName(StringTable5.Lookup(-844176903)));
        }

        /// <summary>
        /// Approximates a circle centred at (x, y) with two cubic curves, upper half then lower
        /// half, with control points 4/3·r above or below the endpoints. For x = y = r = 10 it
        /// starts at (0, 10), curves over via (0, 23.33) and (20, 23.33) to (20, 10), and comes
        /// back under. The path is left open; callers end it with Fill or ClosePathStroke.
        /// </summary>
        void AddCircleBezier(List<Operator> commands, double x, double y, double r)
        {
            double bezier = 4.0 / 3.0;
            commands.Add(new MoveTo(x - r, y));
            commands.Add(new CurveTo( x - r, y + bezier * r, x + r, y + bezier * r, x + r, y));
            commands.Add(new CurveTo( x + r, y - bezier * r, x - r, y - bezier * r, x - r, y));
        }

        internal override bool ClearAppearanceStates()
        {
            var checkBox = this.HasOwnAppearance();
            return checkBox;
        }

        /// <summary>
        /// Maps the stored name to Square or Circle. Any other value, a missing key or a null
        /// dictionary leaves the cached state as it was and returns it.
        /// </summary>
        internal WidgetAppearance GetOptionState()
        {
            string key = StringTable5.Lookup(-844294785);
            if (this.GetEngineDictionary() != null)
            {
                if (this.GetEngineDictionary().Contains(key) && this.GetEngineDictionary()[key].GetValue() != null)
                {
                    string value = this.GetEngineDictionary()[key].GetValue().ToString();
                    if (value == StringTable5.Lookup(-844883875))
                        _optionState = WidgetAppearance.Square;
                    else if (value == StringTable5.Lookup(-844881923))
                        _optionState = WidgetAppearance.Circle;
                }
            }
            return _optionState;
        }

        internal void SetOptionState(WidgetAppearance style)
        {
            // A style other than Circle or Square only updates the cache and writes nothing to the
            // dictionary, but the appearance is still refreshed.
            _optionState = style;
            if (this.GetEngineDictionary() != null)
            {
                string value = null;
                if (_optionState == WidgetAppearance.Circle)
                    value = StringTable5.Lookup(-844881923);
                else if (_optionState == WidgetAppearance.Square)
                    value = StringTable5.Lookup(-844883875);
                if (value != null)
                {
                    this.GetEngineDictionary().Set(StringTable5.Lookup(-844294785), new PdfName(value));
                }
            }
            RefreshAppearance();
        }
        /// <summary>
        /// Draws the round frame. Colours with alpha 0 count as unset: the border falls back to
        /// black and the background is skipped. If neither this widget nor its parent has a border,
        /// the list comes back empty. A zero width becomes 1. For height 20, r 9.5 and width 1:
        /// background circle radius 10, border radius 9.5, and for Inset a gray ring at 8.5.
        /// </summary>
        List<Operator> ReadOnlyStyle(Annotation _annot, Rectangle _b, double _r)
        {
            var ops = new List<Operator>();
            var border = System.Drawing.Color.Black;
            System.Drawing.Color bck = System.Drawing.Color.Empty;
            if (_annot.Characteristics != null)
            {
                if (_annot.Characteristics.Border.A != 0) border = _annot.Characteristics.Border;
                if (_annot.Characteristics.Background.A != 0) bck = _annot.Characteristics.Background;
            }
            var bd = _annot.Border;
            if (bd == null && this.Parent != null)
                bd = this.Parent.Border;
            if (bd != null)
            {
                double _w = bd.Width;
                if (_w == 0) _w = 1;
                if (bck.A != 0)
                {
                    ops.Add(new SetRGBColorStroke(bck));
                    ops.Add(new SetRGBColor(bck));
                    AddCircleBezier(ops, _b.Height / 2, _b.Height / 2, _b.Height / 2);
                    ops.Add(new Fill());
                }
                ops.Add(new SetLineWidth(_w));
                ops.Add(new SetRGBColorStroke(border));
                ops.Add(new SetRGBColor(border));
                AddCircleBezier(ops, _b.Height / 2, _b.Height / 2, _r);
                ops.Add(new ClosePathStroke());

                if (bd.Style == BorderStyle.Inset)
                {
                    ops.Add(new SetRGBColorStroke(System.Drawing.Color.Gray));
                    ops.Add(new SetRGBColor(System.Drawing.Color.Gray));
                    AddCircleBezier(ops, _b.Height / 2, _b.Height / 2, _r - _w);
                    ops.Add(new ClosePathStroke());
                }

            }
            return ops;

        }

        internal override List<Operator> BuildAppearanceOperators(
            Annotation.AppearanceContext _static_ctx, Annotation _annot)
        {

            var curf = System.Drawing.Color.Black;
            if (this.DefaultAppearance != null)
                curf = this.DefaultAppearance.TextColor;

            var b = _annot.Rect;
            // The radius sits half a unit inside the box. For height 20, r = 9.5.
            double r = b.Height / 2 - .5;
            var ops = new List<Operator>();
            ops.Add(new GSave());
            WidgetAppearance type = this.GetOptionState();
            // With no stored option state, the shape follows Style: Circle maps to Circle and
            // every other box style to Square.
            if (WidgetAppearance.Default == type)
            {
                type = Style == BoxStyle.Circle ? WidgetAppearance.Circle : WidgetAppearance.Square;
            }
            if (type == WidgetAppearance.Circle)
                ops.AddRange(ReadOnlyStyle(_annot, b, r));
            else if (type == WidgetAppearance.Square)
                ops.AddRange(this.BuildBorderOperators(_static_ctx, _annot));
            // A non-null style character other than one particular value draws a mark of its own.
            // That value, or no character at all, falls to the filled dot below.
            if (this.GetStyleChar() != null && this.GetStyleChar() != StringTable5.Lookup(-844715329))
            {
                if (_static_ctx.IsChecked)
                {
                    ops.Add(new GSave());
                    if (this.GetStyleChar() == StringTable5.Lookup(-844673343))
                    {
                        // The cross is inset 2 units, or 4 inside a round frame, from each corner.
                        // It spans the rotated rectangle so it follows the widget's rotation.
                        double t = 2;
                        if (type == WidgetAppearance.Circle)
                            t = 4;
                        ops.Add(new SetRGBColorStroke(curf));
                        ops.Add(new MoveTo(t, t));
                        ops.Add(new LineTo(_annot.RotatedRect.Width - t, _annot.RotatedRect.Height - t));
                        ops.Add(new Stroke());
                        ops.Add(new MoveTo(_annot.RotatedRect.Width - t, t));
                        ops.Add(new LineTo(t, _annot.RotatedRect.Height - t));
                        ops.Add(new Stroke());
                    }
                    else
                    {
                        ops.Add(new BT());

                        // Font size is the box height minus 4, placed at (4, 4); a height of 20
                        // gives size 16.
                        var fnt_size = b.Height - 4;
                        ops.Add(new MoveTextPosition(4, 4));
                        ops.Add(new SetRGBColor(curf));
                        ops.Add(new SetRGBColorStroke(curf));
                        ops.Add(new SelectFont(_font_name, fnt_size));
                        string ch = this.GetStyleChar();
                        // An empty character falls back to a fixed string, and only the first
                        // character is drawn.
                        if (ch == null || ch == string.Empty) ch = StringTable5.Lookup(-844752808);
                        ch = ch.Substring(0, 1);
                        ops.Add(new ShowText(ch));
                        ops.Add(new ET());
                    }
                    ops.Add(new GRestore());
                }
            }
            else
            {
                if (_static_ctx.IsChecked)
                {
                    ops.Add(new SetRGBColor(curf));
                    ops.Add(new SetRGBColorStroke(curf));
                    // Dot radius is r − 4, one less again for an inset border, and never below 2.
                    // Height 20 gives 5.5 (4.5 inset); height 10 gives 0.5, which is raised to 2.
                    double diam = (r - 4);
                    if (this.Border != null &&
                        this.Border.Style == BorderStyle.Inset) diam -= 1;
                    if (diam < 2) diam = 2;
                    AddCircleBezier(ops, b.Height / 2, b.Height / 2, diam);
                    ops.Add(new Fill());
                }
            }
            // Matches the GSave at the start, so the colour and line settings do not leak into
            // later content.
            ops.Add(new GRestore());

            return ops;

        }
        /// <summary>
        /// Registers an unchecked form under the unchecked-state key and a checked form under the
        /// option name, repeated for three first-level keys. Each call to CreateStateForm builds a
        /// separate XForm.
        /// </summary>
        internal override void CreateAppearanceStates(Annotation _annot)
        {

            var def = this.ResolveOptionName();

            States.AddState(new string[] { StringTable5.Lookup(-844728932), StringTable5.Lookup(-844176903) }, CreateStateForm(false, _annot));
            States.AddState(new string[] { StringTable5.Lookup(-844728932), def }, CreateStateForm(true, _annot));
            States.AddState(new string[] { StringTable5.Lookup(-844883899), StringTable5.Lookup(-844176903) }, CreateStateForm(false, _annot));
            States.AddState(new string[] { StringTable5.Lookup(-844883899), def }, CreateStateForm(true, _annot));
            States.AddState(new string[] { StringTable5.Lookup(-844714477), StringTable5.Lookup(-844176903) }, CreateStateForm(false, _annot));
            States.AddState(new string[] { StringTable5.Lookup(-844714477), def }, CreateStateForm(true, _annot));

        }

        /// <summary>
        /// Registers each stream found two levels down in the appearance sub-dictionary with the
        /// document's style, then the field object itself. It does nothing when the field has no
        /// dictionary.
        /// </summary>
        internal void RegisterAppearance()
        {
            if (this.GetEngineDictionary() == null)
                return;
            var r = this.GetEngineDictionary();

            if (r.Contains(StringTable5.Lookup(-844715414)))
            {
                PdfDictionary appearances = r[StringTable5.Lookup(-844715414)] as PdfDictionary;
                foreach (string _stat in appearances.Keys())
                {
                    PdfDictionary _statObj = appearances[_stat] as PdfDictionary;
                    foreach (string _option in _statObj.Keys())
                    {
                        if (_statObj[_option].IsStream())
                        {
                            PdfRuntime.coreDocument.GetEngineDocument().GetStyle().Register(_statObj[_option] as IFlowNode);
                        }
                    }
                }
            }
            PdfRuntime.coreDocument.GetEngineDocument().GetStyle().Register(this.GetEngineObject());
        }

        /// <summary>
        /// Generate a XForm object from the field.
        /// </summary>
        /// <param name="on">Display characteristic, checked if True.</param>
        /// <param name="widget">The widget annotation to draw.</param>
        /// <returns>The XForm object.</returns>
        internal XForm CreateStateForm(bool on, Annotation widget)
        {
            // The BBox starts at the origin with the field's size and an identity matrix, so the
            // operators draw in widget-local coordinates. The font reference is added before
            // drawing so SelectFont can resolve it. The finally block exits the operator scope
            // even when building throws.
            XForm result = XForm.FromEngineObject((INodeContainer)this.GetEngineObject());
            result.BBox = new Rectangle(0, 0, this.Rect.Width, this.Rect.Height, true);
            result.Matrix = new Matrix();
            result.GetResources().Fonts.AddFontReference(_font_name, StringTable5.Lookup(-844715714));
            Document.EnterOperatorScope();
            try
            {
                result.Contents.Add(BuildAppearanceOperators(new Annotation.AppearanceContext(on), widget));
            }
            finally
            {
                Document.ExitOperatorScope();
            }
            return result;

        }

        /// <summary>
        /// Gets or sets the name of the field's option.
        /// </summary>
        public string OptionName { get { return this.ResolveOptionName(); } set { this.SetOptionName(value); } }

        /// <summary>
        /// Gets or sets the caption. A caption appears on the form to the right of the radio button.
        /// </summary>
        public TextFragment Caption { get { return this._caption; } set { this._caption = value; } }

        /// <summary>
        /// Sets the name of the radio button option.
        /// </summary>
        /// <param name="name">Name of the option.</param>
        internal void SetOptionName(string name)
        {
            this.name = name;
        }
        DraneZo.Text.TextFragment _caption;


        /// <summary>
        /// Gets the name of the current radio button option.
        /// </summary>
        /// <returns>Option name.</returns>
        internal string ResolveOptionName()
        {
            // Scans the keys of one appearance sub-dictionary and skips the unchecked-state key;
            // the first other key wins and is cached. Keys {unchecked key, "A"} yield "A". Without
            // such a key it returns whatever name was last set.
            string ap_state = null;
            if (this.GetEngineDictionary() != null && this.GetEngineDictionary()[StringTable5.Lookup(-844715414)] != null && this.GetEngineDictionary()[StringTable5.Lookup(-844715414)].AsDictionary()[StringTable5.Lookup(-844883899)] != null)
            {
                foreach (string key in this.GetEngineDictionary()[StringTable5.Lookup(-844715414)].AsDictionary()[StringTable5.Lookup(-844883899)].AsDictionary().Keys())
                {
                    ap_state = key;
                    if (ap_state == StringTable5.Lookup(-844176903))
                        continue;
                    this.name = ap_state;
                    break;
                }
            }
            return this.name;
        }

        /// <summary>
        /// Gets the type of the radio button widget.
        /// </summary>
        /// <returns>Type of the radio button widget.</returns>
        internal string GetStyleChar()
        {
            // The style character is kept among the widget's appearance characteristics.
            string ap_state = GetAppearanceCharacteristic(StringTable5.Lookup(-845047517));
            return ap_state;
        }
        /// <summary>
        /// Sets the type of the radio button widget.
        /// </summary>
        /// <param name="value">Type of the radio button widget.</param>
        internal void SetStyleChar(string value)
        {
            this.SetAppearanceCharacteristic(StringTable5.Lookup(-845047517), value);
        }

        /// <summary>
        /// The style of the radio button field
        /// </summary>
        public BoxStyle Style
        {
            get {
                // No stored style character reads as Circle; otherwise the character is parsed
                // with the checkbox rules, and the setter writes it back with the same rules.
                if (GetStyleChar() == null)
                    return BoxStyle.Circle;
                else
                    return CheckboxField.ParseStyle(this.GetStyleChar());
            }
            set
            {
                SetStyleChar(CheckboxField.GetStyleName(value));
            }
        }

    }
}
