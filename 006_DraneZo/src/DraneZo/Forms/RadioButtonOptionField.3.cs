/*
 * Builds and stores a radio-button option's widget annotation and its drawn appearances. When the
 * field is placed, ApplyToPage adds its engine object to the page's annotation array.
 * InitializeAnnotation fills in its dictionary entries. UpdatePartialAppearance asks
 * CreateAppearanceForm for an off form and an on form under three keys. Each form's operators come
 * from CreateAppearanceOperators, which picks a circle or square base and then draws a check
 * symbol, a cross or a filled dot. The option state, option name and check symbol are read back
 * from the engine dictionary, and the cached fields are used only when the dictionary yields
 * nothing matching.
 */
using System.Collections.Generic;
using DraneZo.Text;
using DraneZo.Annotations;
using DraneZo.Operators;
using System.Drawing;

namespace DraneZo.Forms
{
	/// <summary>
	/// Represents RadioButton field in the acroform
	/// </summary>
	public sealed class RadioButtonOptionField : Field
	{
		private static readonly string DefaultFont;
		private string optionName;
		private TextFragment caption;
		private OptionState optionState;

		#region Static Initializer

		static RadioButtonOptionField()
		{
			// The same string-table id is registered as a font resource in CreateAppearanceForm,
			// so SelectFont with this name resolves inside each appearance form.
			DefaultFont = StringTable.GetString(-320594051);
		}
		#endregion Static Initializer

		internal override void ApplyToPage(Page page)
		{
			// The annotation array is created on first use, so adding this widget works on a page
			// that has no annotations yet.
			if (page.EnginePage.GetAnnotationList().GetArray() == null)
			{
				AnnotationList annotations = page.EnginePage.GetAnnotationList();
				annotations.SetArray(new AnnotationAction((FormContext)page.EnginePage));
			}
			page.EnginePage.GetAnnotationList().GetArray().Add(GetEngineObject());
			page.UpdateAnnotations();
		}

		internal override void InitializeAnnotation(FormContext context)
		{
			base.InitializeAnnotation(context);
			// The nested dictionary is added only when absent, so entries already there are kept;
			// LoadOptionName later reads option names from inside it.
			if (!GetEngineDictionary().ContainsKey(StringTable.GetString(-320258026)))
			{
				GetEngineObject().ToDictionary().Add(StringTable.GetString(-320258026), new DictionaryValue(context));
			}
			GetEngineObject().ToDictionary().Add(StringTable.GetString(-319926097), new PdfNumberValue(4));
			GetEngineObject().ToDictionary().Add(StringTable.GetString(-320257700), new NameObject(StringTable.GetString(-320257688)));
		}

		/// <summary>
		/// Draws a full circle as two cubic Béziers, the upper half and then the lower. The value
		/// passed as diam acts as the radius: the path spans x - diam to x + diam. Control points
		/// offset by 4/3 of the radius give the standard half-circle approximation.
		/// </summary>
		void InitCircle(System.Collections.Generic.List<Operator> operators, double x, double y, double diam)
		{
			const double MagicNumber = 4.0 / 3.0;
			operators.Add(new MoveTo(x - diam, y));
			operators.Add(new CurveTo(x - diam, y + MagicNumber * diam, x + diam, y + MagicNumber * diam, x + diam, y));
			operators.Add(new CurveTo(x + diam, y - MagicNumber * diam, x - diam, y - MagicNumber * diam, x - diam, y));
		}

		internal override bool SupportsReadOnlySetOnXml()
		{
			return KeepSymbolOnXmlExport();
		}

        internal OptionState GetOptionState()
        {
            // The stored name maps back to Square or Circle; any other value, or no entry, leaves
            // the cached optionState as it was.
            string k = StringTable.GetString(-320477167);
            
            if (GetEngineDictionary() != null)
            {
                if (GetEngineDictionary().ContainsKey(k) && null != GetEngineDictionary()[k].GetValue())
                {
                    string s = GetEngineDictionary()[k].GetValue().ToString();
                    if (s == StringTable.GetString(-319925846))
                    {
                        optionState = OptionState.Square;
                    }
                    else if (s == StringTable.GetString(-319922369))
                    {
                        optionState = OptionState.Circle;
                    }
                }
            }
            return optionState;
        }

        internal void SetOptionState(OptionState state)
        {
            optionState = state;

            if (GetEngineDictionary() != null)
            {
                string s = null;
                // Undefined writes nothing, so an earlier stored value stays in the dictionary
                // while only the cached field changes.
                if (optionState == OptionState.Circle)
                {
                    s = StringTable.GetString(-319922369);
                }
                else if (optionState == OptionState.Square)
                {
                    s = StringTable.GetString(-319925846);
                }
                if (s != null)
                {
                    GetEngineDictionary().Add(StringTable.GetString(-320477167), new NameObject(s));
                }
            }

            // Update her appearance
            FixAppearance();
        }

		List<Operator> InitAppearance(DraneZo.Annotations.Annotation annotation, DraneZo.Rectangle rect, double outerdiam)
		{
			System.Collections.Generic.List<Operator> operators = new System.Collections.Generic.List<Operator>();

			System.Drawing.Color border = System.Drawing.Color.Black;
			// A colour whose ARGB is 0 counts as unset, so an annotation colour of fully
			// transparent black is ignored and the defaults stay.
			System.Drawing.Color background = System.Drawing.Color.Empty;
			if (annotation.Characteristics != null)
			{
				if (annotation.Characteristics.Border.ToArgb() != 0)
					border = annotation.Characteristics.Border;
				if (annotation.Characteristics.Background.ToArgb() != 0)
					background = annotation.Characteristics.Background;
			}

			DraneZo.Annotations.Border b = annotation.Border;
			// The border falls back to the parent's; with neither present, nothing is drawn and an
			// empty list is returned.
			if (b == null && this.Parent != null)
				b = this.Parent.Border;

			if (b != null)
			{
				double w = b.Width;
				// A zero width becomes 1 so the outline stays visible.
				if (w == 0) w = 1;
				if (background.ToArgb() != 0)
				{
					operators.Add(new SetRGBColorStroke(background));
					operators.Add(new SetRGBColor(background));
					// Circles are centred at (Height/2, Height/2), so the drawing sits in a square
					// of side Height at the form's lower left. The background fill uses the full
					// half-height radius, behind the border.
					InitCircle(operators, rect.Height / 2, rect.Height / 2, rect.Height / 2);
					operators.Add(new Fill());
				}
				operators.Add(new SetLineWidth(w));
				operators.Add(new SetRGBColorStroke(border));
				operators.Add(new SetRGBColor(border));
				InitCircle(operators, rect.Height / 2, rect.Height / 2, outerdiam);
				operators.Add(new ClosePathStroke());
				if (b.Style == DraneZo.Annotations.BorderStyle.Inset)
				{
					operators.Add(new SetRGBColorStroke(System.Drawing.Color.Gray));
					operators.Add(new SetRGBColor(System.Drawing.Color.Gray));
					// The gray ring sits one line width inside the outer ring. With outerdiam 9.5
					// and w 1 it has radius 8.5.
					InitCircle(operators, rect.Height / 2, rect.Height / 2, outerdiam - w);
					operators.Add(new ClosePathStroke());
				}
			}
			return operators;
		}

		internal override System.Collections.Generic.List<Operator> CreateAppearanceOperators(DraneZo.Annotations.Annotation.ModeFlags mode, DraneZo.Annotations.Annotation annotation)
		{
			System.Collections.Generic.List<Operator> operators;
			double offset;

			System.Drawing.Color textColor = System.Drawing.Color.Black;

			if (DefaultAppearance != null)
			{
				textColor = DefaultAppearance.TextColor;
			}

			OptionState state;
			string symbol;
			DraneZo.Rectangle rect = annotation.Rect;
			double innerRadius;
			// For a rect 20 high this is 9.5, half a point inside the edge so the border stroke is
			// not clipped.
			double outerRadius = rect.Height / 2 - 0.5;

			operators = new System.Collections.Generic.List<Operator>();
			operators.Add(new GSave());

			state = GetOptionState();
			// With no stored state the Style decides: Circle gives a round base, any other style
			// gives the square base from CreateBaseAppearance.
			if (state == OptionState.Undefined)
			{
				if (Style == DraneZo.Annotations.BoxStyle.Circle)
				{
					state = OptionState.Circle;
				}
				else
				{
					state = OptionState.Square;
				}
			}

			if (state == OptionState.Circle)
			{
				operators.AddRange(InitAppearance(annotation, rect, outerRadius));
			}
			else if (state == OptionState.Square)
			{
				operators.AddRange(CreateBaseAppearance(mode, annotation));
			}

			// Any check symbol other than this string-table value draws a glyph or a cross.
			// Otherwise, or with no symbol, the default filled dot is drawn. Either way, marks
			// appear only in the on form.
			if (GetCheckSymbol() != null && GetCheckSymbol() != StringTable.GetString(-319924931))
			{
				if (mode.On)
				{
					operators.Add(new GSave());
					if (GetCheckSymbol() == StringTable.GetString(-319859330))
					{
						// The cross is inset 2 points, or 4 for a round base so it stays inside
						// the circle. For a 20 by 20 rotated rect with offset 2 the strokes run
						// (2,2)-(18,18) and (18,2)-(2,18).
						offset = 2;
						if (state == OptionState.Circle)
						{
							offset = 4;
						}
						operators.Add(new SetRGBColorStroke(textColor));
						operators.Add(new MoveTo(offset, offset));
						operators.Add(new LineTo(annotation.RotatedRect.Width - offset, annotation.RotatedRect.Height - offset));
						operators.Add(new Stroke());
						operators.Add(new MoveTo(annotation.RotatedRect.Width - offset, offset));
						operators.Add(new LineTo(offset, annotation.RotatedRect.Height - offset));
						operators.Add(new Stroke());
					}
					else
					{
						operators.Add(new BT());
						// The font size is the rect height less 4, and the text starts at (4,4); a
						// 20 high field gets size 16.
						double fontSize = rect.Height - 4;
						operators.Add(new MoveTextPosition(4, 4));
						operators.Add(new SetRGBColor(textColor));
						operators.Add(new SetRGBColorStroke(textColor));
						operators.Add(new SelectFont(DefaultFont, fontSize));
						symbol = GetCheckSymbol();
						if (symbol == null || symbol == string.Empty)
						{
							symbol = StringTable.GetString(-319885297);
						}
						// Only the first character of the symbol is shown; an empty or null symbol
						// is first replaced by a fixed string-table value.
						symbol = symbol.Substring(0, 1);
						operators.Add(new ShowText(symbol));
						operators.Add(new ET());
					}
					operators.Add(new GRestore());
				}
			}
			else if (mode.On)
			{
				operators.Add(new SetRGBColor(textColor));
				operators.Add(new SetRGBColorStroke(textColor));
				// The dot is 4 points smaller than the outer ring, one more for an inset border,
				// but never below 2. With outerRadius 9.5 that gives 5.5, or 4.5 for an inset
				// border.
				innerRadius = outerRadius - 4;
				if (Border != null && Border.Style == DraneZo.Annotations.BorderStyle.Inset)
				{
					innerRadius--;
				}
				if (innerRadius < 2)
				{
					innerRadius = 2;
				}
				InitCircle(operators, rect.Height / 2, rect.Height / 2, innerRadius);
				operators.Add(new Fill());
			}
			// Closes the GSave added at the start, so state changes in the form do not leak out.
			operators.Add(new GRestore());
			return operators;
		}

		internal override void UpdatePartialAppearance(DraneZo.Annotations.Annotation a)
		{
			string onname = LoadOptionName();

			// Each call builds its own XForm. For three string-table keys, the off form is stored
			// under a fixed state name and the on form under the current option name.
			States.SafeAdd(new string[] { StringTable.GetString(-319913073), StringTable.GetString(-320257688) }, CreateAppearanceForm(false, a));
			States.SafeAdd(new string[] { StringTable.GetString(-319913073), onname }, CreateAppearanceForm(true, a));
			States.SafeAdd(new string[] { StringTable.GetString(-319926226), StringTable.GetString(-320257688) }, CreateAppearanceForm(false, a));
			States.SafeAdd(new string[] { StringTable.GetString(-319926226), onname }, CreateAppearanceForm(true, a));
			States.SafeAdd(new string[] { StringTable.GetString(-319927359), StringTable.GetString(-320257688) }, CreateAppearanceForm(false, a));
			States.SafeAdd(new string[] { StringTable.GetString(-319927359), onname }, CreateAppearanceForm(true, a));
		}


		internal XForm CreateAppearanceForm(bool on, DraneZo.Annotations.Annotation annotation)
		{
			XForm result = XForm.CreateXForm((FormContext)GetEngineObject());
			result.BBox = new DraneZo.Rectangle(0, 0, this.Rect.Width, this.Rect.Height);
			result.Matrix = new Matrix();
			result.Resources.Fonts.AddFont(StringTable.GetString(-320594051), StringTable.GetString(-319929479));

			// EndUpdate runs in finally, so the document leaves update mode even when operator
			// creation throws.
			this.Document.BeginUpdate();
			try {
				result.Contents.Add(this.CreateAppearanceOperators(new DraneZo.Annotations.Annotation.ModeFlags(on),annotation));
			} finally {
				this.Document.EndUpdate();
			}
			return result;
		}

		/// <summary>
		/// Gets or sets the option name for selected radio-button
		/// </summary>
		public string OptionName
		{
			get
			{
				// The getter may return a name from the engine dictionary instead of the last
				// value set. A set value is seen only when the dictionary yields no matching key.
				return LoadOptionName();
			}
			set
			{
				SetOptionName(value);
			}
		}

		/// <summary>
		/// Gets or sets the caption of radio button option
		/// </summary>
		public TextFragment Caption
		{
			get { return this.caption; }
			set { this.caption = value; }
		}

		#region Name-of-Option-of-Radio-Button-Options

		internal void SetOptionName(string value)
		{
			optionName = value;
		}

		internal string LoadOptionName()
		{
			string name = null;
			if (GetEngineDictionary() != null
				&& GetEngineDictionary()[StringTable.GetString(-320258026)] != null
				&& GetEngineDictionary()[StringTable.GetString(-320258026)].ToDictionary()[StringTable.GetString(-319926226)] != null)
			{
				// Takes the first key other than the fixed off-state name as the option name. If
				// every key is that name, the cached optionName is returned unchanged.
				foreach(string k in GetEngineDictionary()[StringTable.GetString(-320258026)].ToDictionary()[StringTable.GetString(-319926226)].ToDictionary().Keys)
				{
					name = k;
					if (name == StringTable.GetString(-320257688))
					{
						continue;
					}
					optionName = name;
					break;
				}
			}
			return optionName;
		}
		#endregion Name-of-Option-of-Radio-Button-Options

		#region  RadioButton-Style-As-Nam


		internal string GetCheckSymbol()
		{
			return GetValue(StringTable.GetString(-319943394));
		}

		internal void SetCheckSymbol(string value)
		{
			this.SetValue(StringTable.GetString(-319943394), value);
		}

		/// <summary>
		/// Option to be visible for check
		/// </summary>
		public DraneZo.Annotations.BoxStyle Style
		{
            // A null check symbol reads as Circle; otherwise CheckboxField maps the stored string
            // to a BoxStyle.
            get { return (GetCheckSymbol() != null) ? CheckboxField.StringToBoxStyle(GetCheckSymbol()) : DraneZo.Annotations.BoxStyle.Circle; }
            set
            {
                SetCheckSymbol(CheckboxField.BoxStyleToString(value));
            }
        }
		#endregion  RadioButton-Style-As-Nam
	}
}
