/*
 * Groups a set of radio button kid widgets under one form field and keeps the parent's selection
 * state and the kids' active states in step. Selection works in one of two modes. When the engine
 * dictionary holds "/FF", it goes through the per-option Selected flags and each kid's checked
 * state name. Otherwise it goes through a sorted, cached list of the parent's normal appearance
 * state names. Options are added either by wrapping a caller-built RadioButtonOptionField or by
 * creating one. The add methods link it to the parent with /Parent, shared /DR and default flags,
 * then redraw it and register it with the field. Kids are reached with one-based indexing, so
 * this[1] is the first option.
 */
using System;
using System.Collections.Generic;
using DraneZo.Annotations;

namespace DraneZo.Forms
{
	/// <summary>
	/// Represents list of radiobuttons. This field presents a group of radiobutton fields. Only one button in the list can be set.
	/// </summary>
	/// <example>
	/// <code source="RadioButtonFieldExample.cs" />
	/// <code source="RadioButtonFieldExample.cs" lang="VB" />
	/// <code source="RadioButtonFieldExample.cs" lang="JS" />
	/// </example>
	public sealed class RadioButtonField : ChoiceField
	{
		/// <summary>
		/// Sorted names of the parent's /AP /N states other than /Off, built once by
		/// GetCachedStates and reused after that.
		/// </summary>
		private System.Collections.Generic.List<string> cachedStates;
		/// <summary>
		/// Re-entrancy counter for the Selected setter: while a set is in progress, nested sets
		/// return at once.
		/// </summary>
		private int _changingIndex;
		/// <summary>
		/// When true, Selected turns every kid to /Off before checking the chosen one. It is
		/// exposed through Get/SetClearOthersOnSelect.
		/// </summary>
		private bool _updateAppearance = true;

		/// <summary>
		/// Wraps an existing annotation node from a loaded document.
		/// </summary>
		internal RadioButtonField(IFlowNode annot, Document doc)
			: base(annot, doc)
		{
		}

		/// <summary>
		/// Creates a new field with the given rectangle on the page.
		/// </summary>
		internal RadioButtonField(Page page, Rectangle rect)
			: base(page, rect)
		{
		}

		/// <summary>
		/// Creates a new field with the given rectangle in the document, not bound to a page.
		/// </summary>
		internal RadioButtonField(Document doc, Rectangle rect)
			: base(doc, rect)
		{
		}

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="page">A page to posting created radiobutton into.</param>
		public RadioButtonField(Page page)
			: base(page, new Rectangle(0, 0, 0, 0, true))
		{
		}

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="doc">Target document.</param>
		public RadioButtonField(Document doc)
			: base(doc, new Rectangle(0, 0, 0, 0, true))
		{
			// Add passes _document to Initialize for kids that have no engine dictionary yet.
			_document = doc;
		}

		/// <summary>
		/// Overrides base method and checks is the values of the fields equals.
		/// </summary>
		protected internal override bool IsEqualTo(string value)
		{
			// Any exception, such as from reading Selected or Options, makes the comparison false.
			try
			{
				int index = this.Selected;
				foreach (DraneZo.Forms.Option enumOption in this.Options)
				{
					DraneZo.Forms.Option option = enumOption;
					// Only the first option whose Value matches decides the result: true if its
					// index is the selected one, else false. If no option matches, the base
					// comparison is used.
					if (option.Value == value)
					{
						if (option.Index == index)
						{
							return true;
						}
						else
						{
							return false;
						}
					}
				}
				return base.IsEqualTo(value);
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// Return value which should be set after forms XFA flatten
		/// </summary>
		protected internal override string GetConformXFAValue(string value)
		{
			string value1;
			try
			{
				// Uses the selected option's value. If that lookup throws, for example when
				// nothing is selected, the incoming value is returned unchanged.
				value1 = this.Options[this.Selected].Value;
			}
			catch
			{
				value1 = value;
			}
			return value1;
		}
		
		internal WidgetAppearance GetFirstOptionField()
		{
			if (this.Count > 0)
			{
				// Kids are one-based, so this[1] is the first option. With no kids, the default
				// WidgetAppearance is returned.
				WidgetAppearance appearanceStyle = (this[1] as RadioButtonOptionField).GetAppearanceStyle();
				return appearanceStyle;
			}
			else
			{
				return default(WidgetAppearance);
			}
		}

		internal void ApplyToOptionFields(WidgetAppearance value)
		{
			// Every kid is cast to RadioButtonOptionField before its style is set.
			foreach (DraneZo.Annotations.WidgetAnnotation field in this)
			{
				(field as RadioButtonOptionField).SetAppearanceStyle(value);
			}
		}

		/// <summary>
		/// Sets button style.
		/// </summary>
		public DraneZo.Forms.BoxStyle Style
		{
			get
			{
				if (this.Count != 0)
				{
					// Only the first kid decides the style. If it is not a RadioButtonOptionField,
					// the style is detected from its first state whose key doesn't end with the
					// formatted off suffix.
					DraneZo.Annotations.WidgetAnnotation field = this[1];
					if (field is RadioButtonOptionField)
					{
						return (field as RadioButtonOptionField).Style;
					}
					foreach (string key in field.States.Keys)
					{
						if (!key.EndsWith(string.Format(StringTable5.Lookup(-844748131), "/Off")))
						{
							return DraneZo.Forms.CheckboxField.DetectBoxStyle(field.States[key], DraneZo.Forms.BoxStyle.Circle);
						}
					}
				}
				// Circle is the fallback when there are no kids or no usable state.
				return BoxStyle.Circle;
			}
			set
			{
				if (this.Count != 0)
				{
					foreach (DraneZo.Annotations.WidgetAnnotation field in this)
					{
						(field as RadioButtonOptionField).Style = value;
						// Each kid is redrawn right away so its appearance shows the new style.
						field.RefreshAppearance();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets index of selected option. -1 means that no one button is checked.
		/// </summary>
		public override int Selected
		{
			get
			{
				// With "/FF" the index is the first option whose Selected flag is set, from 1 to
				// Count. Otherwise it comes from the cached appearance state list.
				if (GetEngineDictionary().Contains("/FF"))
				{
					for (int i = 1; i <= this.Options.Count; i++)
					{
						if (this.Options[i].Selected)
						{
							return i;
						}
					}

					return -1;
				}
				else
				{
					return GetStateIndex();
				}
			}
			set
			{
				// Setting ActiveState or the state value can feed back into Selected. The counter
				// makes such nested sets do nothing.
				if (this._changingIndex > 0)
				{
					return;
				}

				this._changingIndex += 1;

				try
				{
					if (this.GetEngineDictionary().Contains("/FF"))
					{
						// -1 clears the parent value and every kid. Any other value outside
						// 1..Count throws. Note that 0 is rejected here.
						if (value == -1)
						{
							this.SetStateValue("/Off");
							
							//All the child radiobutton are unchecked
							foreach(DraneZo.Annotations.WidgetAnnotation field  in this)
								field.ActiveState = "/Off";

							return;
						}
						else if (value <= 0 || value > this.Count)
						{
							throw new System.IndexOutOfRangeException("Invalid value of Selected. Value should be between -1 and Count.");
						}

						// For example, with value 2 and Count 3, all three kids go to /Off, then
						// kid 2 gets its checked state name and the parent value is set to that
						// same name.
						if (this._updateAppearance)
						{
							foreach (DraneZo.Annotations.WidgetAnnotation field in this)
							{
								field.ActiveState = "/Off";
							}
						}

						string stateName = this[value].GetCheckedStateName();
						this[value].ActiveState = stateName;
						this.SetStateValue(stateName);
					}
					else
					{
						// Without "/FF", out-of-range values do not throw. SetStateIndex turns
						// them into /Off.
						this.SetStateIndex(value);
					}
				}
				finally
				{
					// Runs even when the range check throws, so later sets are not blocked.
					this._changingIndex -= 1;
				}
			}
		}

		private System.Collections.Generic.List<string> GetCachedStates()
		{
			if (cachedStates == null)
			{
				cachedStates = new System.Collections.Generic.List<string>();
				// Reads the keys of /AP /N, skips /Off and sorts the rest. For example, keys /Off,
				// /B, /A become [/A, /B]. States added to /AP after the first call are not seen.
				if (this.GetEngineDictionary().Contains("/AP"))
				{
					INamedNodeCollection appearance = this.GetEngineDictionary()["/AP"].AsDictionary();
					if (appearance != null)
					{
						if (appearance.Contains("/N"))
						{
							INamedNodeCollection appearanceState = appearance["/N"].AsDictionary();
							if (appearanceState != null)
							{
								foreach (string key in appearanceState.Keys())
								{
									if (key != "/Off")
									{
										this.cachedStates.Add(key);
									}
								}
								cachedStates.Sort();
							}
						}
					}
				}
			}
			return cachedStates;
		}

		private int GetStateIndex()
		{
			int index = -1;
			string activeState = this.ActiveState;
			if (activeState != "/Off")
			{
				// IndexOf returns -1 for an unknown state, so an unknown state gives 0. A known
				// state gives its one-based position, so /B in [/A, /B] gives 2.
				index = GetCachedStates().IndexOf(activeState) + 1;
			}
			return index;
		}

		private void SetStateIndex(int value)
		{
			if (value == -1)
			{
				this.Value = "/Off";
				return;
			}
			System.Collections.Generic.List<string> states = GetCachedStates();
			// One-based: value 1 picks states[0]. -1 and out-of-range values both set /Off.
			if (value >= 1 && value <= states.Count)
			{
				this.Value = states[value - 1];
			}
			else
			{
				this.Value = "/Off";
			}
		}

		/// <summary>
		/// Collection of radiobutton options.
		/// </summary>
		public override DraneZo.Forms.OptionCollection Options
		{
			// A new collection is built on each read, backed by the engine dictionary and this
			// field.
			get { return new OptionCollection(new ItemProvider(this.GetEngineDictionary(), this)); }
		}

		/// <summary>
		/// Gets or sets "Don't toggle to off" flag.
		/// </summary>
		/// <value>The no toggle to off.</value>
		public bool NoToggleToOff
		{
			// Reads bit 0x4000 of the field flags from the engine object when it exists, and from
			// the local fieldFlags otherwise.
			get { return (((this.GetEngineObject() != null ? WidgetAnnotation.GetFieldFlags(this.GetEngineObject()) : this.fieldFlags)) & 0x4000) == 0x4000; }
			set { this.SetFieldFlag(0x4000, value); }
		}

		/// <summary>
		/// Adds needed items to the NEW field.
		/// </summary>
		internal override void InitializeAnnotation(INodeContainer a)
		{
			base.InitializeAnnotation(a);			
			// A new field starts with no kids and no option array. Options are added as kid
			// widgets later.
			this.GetEngineDictionary().Remove("/Kids");
			this.GetEngineDictionary().Remove("/Opt");
			this.GetEngineDictionary().Add("/DA", new PdfName("0 g"));
			// The looked-up key, given a numeric value here, is the same one CopyDefaultEntries
			// fills from the first kid when it is missing.
			this.GetEngineDictionary().Add(StringTable5.Lookup(-844189567), new PdfNumber(49152));
			this.GetEngineDictionary().Add("/FT", new PdfName("/Btn"));
			PdfDictionary op = new PdfDictionary(a);
			op.Set("Off", new PdfName("Off"));
			op.Set("D", new PdfNumber(0));
			this.GetEngineDictionary().Set("/MK", op);
			PdfDictionary ap = new PdfDictionary(a);
			PdfArray2 n = new PdfArray2(a);
			ap.Set("/D", n);
			ap.Set(StringTable5.Lookup(-844303762), new PdfNumber(0));
			n.Add(new PdfNumber(1));
			// The built /D array holds the single number 1, and the dictionary is stored under a
			// looked-up key.
			this.GetEngineDictionary().Set(StringTable5.Lookup(-844186465), ap);

			this.RefreshAppearance();
		}

		internal override void RefreshAppearance()
		{
			// Parent defaults are filled in before the kids redraw.
			this.CopyDefaultEntries();
			for (int i = 1; i <= this.Count; i++)
			{
				DraneZo.Forms.Option op = this.Options[i];
				RadioButtonOptionField ParentField = this[i] as RadioButtonOptionField;
				// The returned name is discarded. Only the call itself happens here, before each
				// kid redraws.
				ParentField.GetOptionName();
				ParentField.RefreshAppearance();
			}
		}

		private void AddCircle(System.Collections.Generic.List<Operator> ops, double x, double y, double r)
		{
			// With control points offset by 4/3 r from the y line, each cubic reaches y ± r at its
			// midpoint (0.75 × 4/3 = 1). The two curves, over the top and back under, trace a
			// circle-like path of radius r.
			double kappa = 4.0 / 3;
			ops.Add(new DraneZo.Operators.MoveTo(x - r, y));
			ops.Add(new DraneZo.Operators.CurveTo(x - r, y + kappa * r, x + r, y + kappa * r, x + r, y));
			ops.Add(new DraneZo.Operators.CurveTo(x + r, y - kappa * r, x - r, y - kappa * r, x - r, y));
		}

		/// <summary>
		/// Addes new item.
		/// </summary>
		public void Add(RadioButtonOptionField newItem)
		{
			// Calls the base AddOption, not this class's override, so no new kid widget is created
			// for the name.
			base.AddOption(newItem.GetOptionName());

			if (newItem.GetEngineDictionary() == null)
				newItem.Initialize(_document, newItem.Rect);

			var annot = newItem.GetEngineObject();
			// A missing or non-dictionary /AP is replaced with an empty dictionary. An existing
			// /AP dictionary is kept.
			if (!annot.AsDictionary().Contains("/AP") || annot.AsDictionary()["/AP"].AsDictionary() == null)
			{
				annot.AsDictionary().Set("/AP", new PdfDictionary((INodeContainer)GetEngineObject()));
			}
			if (this.GetEngineDictionary().Contains("/DR"))
			{
				annot.AsDictionary().Set("/DR", GetEngineDictionary()["/DR"]);
			}
			annot.AsDictionary().Set("/Parent", GetEngineObject());
			annot.AsDictionary().Set("/F", new PdfNumber(4));
			annot.AsDictionary().Set("/CA", new PdfName("/Off"));

			newItem.RefreshAppearance();
			UpdateFieldOnAnnotsAdded(newItem);

			// The back-link is set last, after the kid is redrawn and registered.
			newItem.ParentRadioButton = this;
		}

		/// <summary>
		/// Adds the option.
		/// </summary>
		/// <param name="optionName">Name of the option.</param>
		/// <param name="rect">The rect.</param>
		public void AddOption(string optionName, Rectangle rect)
		{
			base.AddOption(optionName);
			RadioButtonOptionField opt = new RadioButtonOptionField(GetDocument(), rect);
			opt.SetOptionName(optionName);
			opt.Rect = rect;
			// Creates the AcroForm fields array when the document has none, so the new kid can be
			// appended to it.
			if (GetDocument().EngineDocument.GetAcroForm().GetFields() == null)
			{
				GetDocument().EngineDocument.GetAcroForm().SetFields(new PdfArray2((INodeContainer)GetDocument().EngineDocument));
			}
			if (opt.GetEngineDictionary() == null)
				opt.Initialize(GetDocument(), opt.Rect);
			GetDocument().EngineDocument.GetAcroForm().GetFields().Add(opt.GetEngineObject());
			var annot = opt.GetEngineObject();
			// Unlike Add, this always replaces /AP with an empty dictionary before the kid is
			// redrawn.
			annot.AsDictionary().Set("/AP", new PdfDictionary((INodeContainer)GetEngineObject()));
			if (this.GetEngineDictionary().Contains("/DR"))
			{
				annot.AsDictionary().Set("/DR", GetEngineDictionary()["/DR"]);
			}
			annot.AsDictionary().Set("/Parent", GetEngineObject());
			annot.AsDictionary().Set("/F", new PdfNumber(4));
			annot.AsDictionary().Set("/CA", new PdfName("/Off"));
			opt.GetOptionName();
			opt.RefreshAppearance();
			UpdateFieldOnAnnotsAdded(opt);
			
		}

		/// <summary>
		/// Adds the option.
		/// </summary>
		public override void AddOption(string optionName)
		{
			double RADIO_WIDTH = 16; //Default radiobutton size
			// Stacks the new option 16 units under the lowest kid, across the field's full width.
			// For example, with top 700 and lowest kid bottom 668, the new rectangle spans y 652
			// to 668. With no kids, it spans 684 to 700.
			double maxYcoord = Rect.UpperRightY;
			foreach (DraneZo.Annotations.WidgetAnnotation field in this)
			{
				if (field.Rect.LowerLeftY <= maxYcoord)
					maxYcoord = field.Rect.LowerLeftY;
			}
			AddOption(optionName, new Rectangle(Rect.LowerLeftX,
				maxYcoord - RADIO_WIDTH, // padding
			   Rect.UpperRightX, maxYcoord, true));
		}	

		/// <summary>
		/// Moves the options of the field to the specified point.
		/// </summary>
		public override void SetPosition(Point point)
		{
			// Shifts every kid by the same amount, so the field's lowest-left corner moves to
			// point and relative layout is kept. For example, with start (100,200), a kid at
			// (120,250) and point (10,20), the kid moves to (30,70).
			Point startOptPoint = this.GetStartPoint();
			foreach (DraneZo.Annotations.WidgetAnnotation field in this)
			{
				double urx = point.X + field.Rect.LowerLeftX - startOptPoint.X;
				double ury = point.Y + field.Rect.LowerLeftY - startOptPoint.Y;
				field.Rect = new Rectangle(urx, ury, urx + field.Rect.Width, ury + field.Rect.Height, true);
			}
		}

		/// <summary>
		/// Takes the minimum lower-left X and Y over all kids, each on its own, so the point need
		/// not be a kid's corner. With no kids it is (0,0).
		/// </summary>
		private Point GetStartPoint()
		{
			double x = 0;
			double y = 0;
			int i = 0;
			foreach (DraneZo.Annotations.WidgetAnnotation field in this)
			{
				if (i == 0)
				{
					x = field.Rect.LowerLeftX;
					y = field.Rect.LowerLeftY;
				}
				else
				{
					if (x > field.Rect.LowerLeftX)
					{
						x = field.Rect.LowerLeftX;
					}
					if (y > field.Rect.LowerLeftY)
					{
						y = field.Rect.LowerLeftY;
					}
				}
				i = i + 1;
			}
			return new Point(x, y);
		}

		/// <summary>
		/// Gets the one based index of page which contains the field.
		/// </summary>
		public override int PageIndex
		{
			get
			{
				if (this.Count > 0)
				{
					// The page index comes from the first kid, because the parent itself may not
					// sit on a page.
					return (this[1] as Field).PageIndex;
				}
				else
				{
					return base.PageIndex;
				}
			}
		}			
		
		/// <summary>
		/// Copies missing default entries from the first option field.
		/// </summary>
		private void CopyDefaultEntries()
		{
			if (this.Count > 0)
			{
				// Only missing entries are copied, taken from the first kid. Entries the parent
				// already has are left alone.
				if (!this.GetEngineDictionary().Contains(StringTable5.Lookup(-844189567)))
					this.GetEngineDictionary().Set(StringTable5.Lookup(-844189567), this[1].GetEngineDictionary()[StringTable5.Lookup(-844189567)]);
				if (!this.GetEngineDictionary().Contains("/DA"))
					this.GetEngineDictionary().Set("/DA", this[1].GetEngineDictionary()["/DA"]);
			}
		}

		/// <summary>
		/// Gets or sets field value.
		/// </summary>
		/// <value>The value.</value>
		public override string Value
		{
			get
			{
				return base.Value;
			}
			set
			{
				// With "/FF" the base setter handles the value. Otherwise the value must match the
				// end of some state key, as "/" + value, or it is forced to /Off.
				if (this.GetEngineDictionary().Contains("/FF"))
				{
					base.Value = value;
					return;
				}

				bool isValue = false;
				foreach (string str in this.States.Keys)
				{
					if (str.EndsWith("/" + value))
					{
						isValue = true;
						break;
					}
				}
				if (!isValue) value = "/Off";

				// The active state and the stored state value get the same string.
				ActiveState = value;
				SetStateValue(value);
			}
		}

		internal bool GetClearOthersOnSelect()
		{
			RadioButtonField radioButtonField = this;
			// Reports whether selecting an option first turns all other kids off.
			return radioButtonField._updateAppearance;
		}

		internal void SetClearOthersOnSelect(bool value)
		{
			_updateAppearance = value;
		}

	}
}
