/*
 * Represents one widget of a radio group and draws its checked and unchecked appearances.
 * OnChanged builds Off and on forms for the down, normal and rollover appearances under the option
 * name. Each form comes from BuildAppearanceForm, which fills an XForm with the operator list from
 * createAppearanceProgram. That program either draws the MK CA check character in the ZaDb font
 * over the base appearance, or draws a circle with optional background, border and inset ring,
 * plus a filled dot when checked. The option name comes from the widget's own AP/N keys once they
 * exist, and otherwise from SetOptionName.
 */
using System.Collections;
using DraneZo.InteractiveFeatures.Annotations;
using DorroNix;
using PdfModel;
using Operator = DraneZo.Operator;

namespace DraneZo.InteractiveFeatures.Forms
{
	public sealed class RadioButtonOptionField : Field
	{
		internal RadioButtonOptionField(IAnnotationDictionary annotationDictionary, DraneZo.Document document)
			: base(annotationDictionary, document)
		{
		}

		/// <summary>
		/// Gives a freshly initialized widget an empty appearance dictionary and an Off state, so
		/// it starts unchecked.
		/// </summary>
		protected override void Initialize(Page page)
		{
			base.Initialize(page);
			GetEngineObject().ToDictionary().Add("AP", new PdfDictionary((IPdfContext)page.enginePage));
			GetEngineObject().ToDictionary().Add("F", new PdfNumber(4.0));
			GetEngineObject().ToDictionary().Add("AS", new PdfName("Off"));
		}

		public RadioButtonOptionField()
		{
		}

		/// <summary>
		/// Approximates a circle with two cubic Béziers, the upper half and then the lower half,
		/// starting and ending at the leftmost point. Control points sit 4/3 of the radius above or
		/// below the ends. This puts each curve's midpoint at 0.75 × 4/3 × r = r from the center,
		/// exactly on the circle.
		/// </summary>
		private void AddCircle(IList operators, double centerX, double centerY, double radius)
		{
			double factor = 1.3333333333333333;
			operators.Add(new Operator.MoveTo(centerX - radius, centerY));
			operators.Add(new Operator.CurveTo(centerX - radius, centerY + factor * radius, centerX + radius, centerY + factor * radius, centerX + radius, centerY));
			operators.Add(new Operator.CurveTo(centerX + radius, centerY - factor * radius, centerX - radius, centerY - factor * radius, centerX - radius, centerY));
		}

		protected internal override IList createAppearanceProgram(Annotation.AppearanceParameters parameters, Annotation annotation)
		{
			System.Drawing.Color color = System.Drawing.Color.Black;
			if (DefaultAppearance != null)
			{
				color = DefaultAppearance.TextColor;
			}
			Rectangle rect = annotation.Rect;
			IList result;
			// Any check character other than "l", including an empty one, takes the text path;
			// null or "l" takes the drawn-circle path.
			if (GetCheckCharacter() != null && GetCheckCharacter() != "l")
			{
				// The base program is always built for the normal state, and the glyph is added on
				// top only when the option is checked.
				result = base.createAppearanceProgram(new Annotation.AppearanceParameters("N"), annotation);
				if (parameters.isChecked)
				{
					result.Add(new Operator.GSave());
					result.Add(new Operator.BT());
					// The glyph is sized to the rectangle height minus 4 and placed 4 units in
					// from the lower-left corner. Only the first character is shown, and an empty
					// character falls back to "n".
					double size = rect.Height - 4.0;
					result.Add(new Operator.MoveTextPosition(4.0, 4.0));
					result.Add(new Operator.SetRGBColor(color));
					result.Add(new Operator.SetRGBColorStroke(color));
					result.Add(new Operator.SelectFont(checkFontName, size));
					string text = GetCheckCharacter();
					if (text == null || text == "")
					{
						text = "n";
					}
					text = text.Substring(0, 1);
					result.Add(new Operator.ShowText(text));
					result.Add(new Operator.ET());
					result.Add(new Operator.GRestore());
				}
			}
			else
			{
				// All circles are centered at half the height on both axes, so in a rectangle
				// wider than it is tall they sit at its left end. The border circle is pulled in
				// half a unit: height 16 gives radius 7.5.
				double radius = rect.Height / 2.0 - 0.5;
				result = new ArrayList();
				result.Add(new Operator.GSave());
				System.Drawing.Color borderColor = System.Drawing.Color.Black;
				System.Drawing.Color backgroundColor = System.Drawing.Color.Transparent;
				if (annotation.Characteristics != null)
				{
					if (annotation.Characteristics.Border != null && annotation.Characteristics.Border is System.Drawing.Color)
					{
						borderColor = (System.Drawing.Color)annotation.Characteristics.Border;
					}
					if (annotation.Characteristics.Background != null && annotation.Characteristics.Background is System.Drawing.Color)
					{
						backgroundColor = (System.Drawing.Color)annotation.Characteristics.Background;
					}
				}
				// Background and border are drawn only when the annotation's border is wider than
				// 0. The background uses the full half-height radius, so it reaches under the
				// stroked ring.
				if (annotation.Border != null && annotation.Border.Width > 0)
				{
					double borderWidth = annotation.Border.Width;
					if (backgroundColor != System.Drawing.Color.Transparent)
					{
						result.Add(new Operator.SetRGBColorStroke(backgroundColor));
						result.Add(new Operator.SetRGBColor(backgroundColor));
						AddCircle(result, rect.Height / 2.0, rect.Height / 2.0, rect.Height / 2.0);
						result.Add(new Operator.Fill());
					}
					result.Add(new Operator.SetLineWidth(borderWidth));
					result.Add(new Operator.SetRGBColorStroke(borderColor));
					result.Add(new Operator.SetRGBColor(borderColor));
					AddCircle(result, rect.Height / 2.0, rect.Height / 2.0, radius);
					result.Add(new Operator.ClosePathStroke());
					// An inset style adds a gray ring one border width inside the outer ring.
					if (Border.Style == BorderStyle.Inset)
					{
						result.Add(new Operator.SetRGBColorStroke(System.Drawing.Color.Gray));
						result.Add(new Operator.SetRGBColor(System.Drawing.Color.Gray));
						AddCircle(result, rect.Height / 2.0, rect.Height / 2.0, radius - borderWidth);
						result.Add(new Operator.ClosePathStroke());
					}
				}
				if (parameters.isChecked)
				{
					result.Add(new Operator.SetRGBColor(color));
					result.Add(new Operator.SetRGBColorStroke(color));
					// The dot is drawn even without a border. Height 16 gives 7.5 - 4 = 3.5, or
					// 2.5 when inset, and the radius never goes below 2, so height 10 (radius 4.5)
					// still gets a dot of radius 2.
					double dotRadius = radius - 4.0;
					if (Border != null && Border.Style == BorderStyle.Inset)
					{
						dotRadius -= 1.0;
					}
					if (dotRadius < 2.0)
					{
						dotRadius = 2.0;
					}
					AddCircle(result, rect.Height / 2.0, rect.Height / 2.0, dotRadius);
					result.Add(new Operator.Fill());
				}
				result.Add(new Operator.GRestore());
			}
			return result;
		}

		internal RadioButtonOptionField(Page page, Rectangle rect)
			: base(page, rect)
		{
		}

		/// <summary>
		/// Keys take the form appearance type, dot, state name, which is the prefix
		/// RadioButtonField strips. All six forms are rebuilt on every change.
		/// </summary>
		internal override void OnChanged(Annotation annotation)
		{
			string text = GetOptionName();
			States["D.Off"] = BuildAppearanceForm(false, annotation);
			States["D." + text] = BuildAppearanceForm(true, annotation);
			States["N.Off"] = BuildAppearanceForm(false, annotation);
			States["N." + text] = BuildAppearanceForm(true, annotation);
			States["R.Off"] = BuildAppearanceForm(false, annotation);
			States["R." + text] = BuildAppearanceForm(true, annotation);
		}

		/// <summary>
		/// The form's box matches the widget's size at the origin, and ZaDb is registered so the
		/// check-character path can select it. BeginOperation and EndOperation bracket the content
		/// change, and the finally closes the operation even if building the program throws.
		/// </summary>
		internal XForm BuildAppearanceForm(bool isChecked, Annotation annotation)
		{
			XForm xForm = XForm.CreateNewForm(GetEngineObject());
			xForm.BBox = new Rectangle(0.0, 0.0, base.Rect.Width, base.Rect.Height);
			xForm.Matrix = new DraneZo.DOM.Matrix();
			xForm.Resources.Fonts.AddStandardFont("ZaDb", "ZapfDingbats");
			Document.BeginOperation();
			try
			{
				xForm.Contents.Add((ICollection)createAppearanceProgram(new Annotation.AppearanceParameters(isChecked), annotation));
			}
			finally
			{
				Document.EndOperation();
			}
			return xForm;
		}

		public string OptionName
		{
			get
			{
				return GetOptionName();
			}
			set
			{
				SetOptionName(value);
			}
		}

		public Text.TextFragment Caption
		{
			get
			{
				return caption;
			}
			set
			{
				caption = value;
			}
		}

		internal void SetOptionName(string name)
		{
			optionName = name;
		}

		/// <summary>
		/// The first non-Off key in AP/N wins and is cached, overriding any name given by
		/// SetOptionName. Without those appearances the stored name is returned, which may be null.
		/// </summary>
		internal string GetOptionName()
		{
			if (GetEngineDictionary() != null && GetEngineDictionary()["AP"] != null && GetEngineDictionary()["AP"].ToDictionary()["N"] != null)
			{
				IPdfDictionary normalAppearances = GetEngineDictionary()["AP"].ToDictionary()["N"].ToDictionary();
				foreach (string text in normalAppearances.GetKeys())
				{
					if (text != "Off")
					{
						optionName = text;
						break;
					}
				}
			}
			return optionName;
		}

		/// <summary>
		/// Returns the MK CA text, or null when either entry is absent.
		/// </summary>
		internal string GetCheckCharacter()
		{
			if (GetEngineDictionary().ContainsKey("MK"))
			{
				IPdfDictionary characteristics = GetEngineDictionary()["MK"].ToDictionary();
				if (characteristics.ContainsKey("CA"))
				{
					return characteristics["CA"].ToPdfString().GetText();
				}
			}
			return null;
		}

		/// <summary>
		/// Must match the resource name registered in BuildAppearanceForm.
		/// </summary>
		private static string checkFontName = "ZaDb";

		private string optionName;

		/// <summary>
		/// Set by RadioButtonField.Add when the widget joins a group.
		/// </summary>
		internal RadioButtonField parentField;

		private Text.TextFragment caption;
	}
}
