/*
 * Models a radio-button group whose choices live either as child widgets, when the dictionary has
 * Kids, or as named appearance states of a single widget. Selected, Value and the state helpers
 * branch on Kids. With kids, selection is a 1-based option index, and it is applied by switching
 * every kid to Off and then turning one kid on. Without kids, the index maps into the sorted list
 * of non-Off state names from AP/N. Add and AddOption attach an option widget to the page's
 * annotation array, link it to this field and refresh it, and NotifyChanged passes changes on to
 * every kid.
 */
using System;
using System.Collections;
using DraneZo.InteractiveFeatures.Annotations;
using PdfConversion;
using DorroNix;
using PdfModel;

namespace DraneZo.InteractiveFeatures.Forms
{
	public sealed class RadioButtonField : ChoiceField
	{
		/// <summary>
		/// Finds the option whose value equals the argument and reports whether its index is the
		/// selected one. A value that names no option falls through to the base comparison, and any
		/// exception yields false.
		/// </summary>
		protected internal override bool IsEqualTo(string value)
		{
			try
			{
				int selected = Selected;
				foreach (Option option in Options)
				{
					if (option.Value == value)
					{
						if (option.Index == selected)
						{
							return true;
						}
						return false;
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
		/// Returns the selected option's value; when the lookup throws, the incoming value is
		/// returned unchanged.
		/// </summary>
		protected internal override string GetConformXFAValue(string value)
		{
			try
			{
				return Options[Selected].Value;
			}
			catch
			{
				return value;
			}
		}

		public BoxStyle Style
		{
			// Reads the style from the first non-Off appearance state of the first widget (widgets
			// are indexed from 1). It defaults to Circle when there are no widgets or the first
			// widget has only Off states.
			get
			{
				if (Count != 0)
				{
					WidgetAnnotation widgetAnnotation = this[1];
					foreach (string text in widgetAnnotation.States.Keys)
					{
						if (!text.EndsWith(string.Format(".{0}", "Off")))
						{
							return CheckboxField.ReadBoxStyle(widgetAnnotation.States[text], BoxStyle.Circle);
						}
					}
					return BoxStyle.Circle;
				}
				return BoxStyle.Circle;
			}
			// Writes the style into every non-Off state of every widget so all options look alike;
			// Off appearances are left untouched, and with no widgets nothing happens.
			set
			{
				if (Count != 0)
				{
					foreach (WidgetAnnotation widgetAnnotation in this)
					{
						foreach (string key in widgetAnnotation.States.Keys)
						{
							if (!key.EndsWith(string.Format(".{0}", "Off")))
							{
								CheckboxField.WriteBoxStyle(widgetAnnotation.States[key], value);
							}
						}
					}
				}
			}
		}

		public override int Selected
		{
			// With kids, returns the 1-based index of the first option flagged selected, or -1 if
			// there is none; without kids, the index comes from the active appearance state.
			get
			{
				if (GetEngineDictionary().ContainsKey("Kids"))
				{
					int i;
					for (i = 1; i <= Options.Count; i++)
					{
						if (Options[i].Selected)
						{
							return i;
						}
					}
					return -1;
				}
				return GetSelectedFromState();
			}
			set
			{
				if (GetEngineDictionary().ContainsKey("Kids"))
				{
					// -1 clears the group: the field value becomes Off and every kid is switched
					// to Off.
					if (value == -1)
					{
						setValue("Off");
						{
							foreach (WidgetAnnotation widgetAnnotation in this)
							{
								widgetAnnotation.ActiveState = "Off";
							}
							return;
						}
					}
					// A valid index first switches every kid Off, so at most one stays on, and
					// then turns on the chosen kid with its first non-Off state.
					if (value > 0 && value <= Count)
					{
						foreach (WidgetAnnotation widgetAnnotation2 in this)
						{
							widgetAnnotation2.ActiveState = "Off";
						}
						foreach (string text in this[value].States.Keys)
						{
							if (!text.EndsWith(string.Format(".{0}", "Off")))
							{
								// State keys carry an appearance prefix, so the text after the
								// first dot is the state name: "N.Choice2" gives "Choice2", which
								// becomes both the kid's active state and the field value.
								string text2 = text.Substring(text.IndexOf('.') + 1);
								this[value].ActiveState = text2;
								setValue(text2);
								break;
							}
						}
						return;
					}
					// Any other index, including 0, is rejected here, whereas the kid-less path
					// below falls back to Off instead.
					throw new IndexOutOfRangeException("Invalid index: index should be in the range [1..n] where n equals to the radio button values");
				}
				SetSelectedByState(value);
			}
		}

		/// <summary>
		/// Builds the list of non-Off state names in AP/N once and caches it, sorted so that
		/// positions give a stable 1-based index; the list is not rebuilt on later calls.
		/// </summary>
		private ArrayList GetStateNames()
		{
			if (stateNames == null)
			{
				stateNames = new ArrayList();
				if (GetEngineDictionary().ContainsKey("AP"))
				{
					IPdfDictionary appearances = GetEngineDictionary()["AP"].ToDictionary();
					if (appearances != null && appearances.ContainsKey("N"))
					{
						IPdfDictionary normalAppearances = appearances["N"].ToDictionary();
						if (normalAppearances != null)
						{
							foreach (string text in normalAppearances.GetKeys())
							{
								if (text != "Off")
								{
									stateNames.Add(text);
								}
							}
							stateNames.Sort();
						}
					}
				}
			}
			return stateNames;
		}

		private int GetSelectedFromState()
		{
			int result = -1;
			string activeState = ActiveState;
			if (activeState != "Off")
			{
				// IndexOf gives -1 for an unknown state, so this yields 0 rather than -1. For
				// names ["A", "B"], an active state "B" gives 2.
				result = GetStateNames().IndexOf(activeState) + 1;
			}
			return result;
		}

		/// <summary>
		/// Maps a 1-based index to a sorted state name and stores it through Value; -1 and any
		/// out-of-range index both select Off instead of throwing.
		/// </summary>
		private void SetSelectedByState(int index)
		{
			if (index == -1)
			{
				Value = "Off";
				return;
			}
			ArrayList arrayList = GetStateNames();
			if (index >= 1 && index <= arrayList.Count)
			{
				Value = (arrayList[index - 1] as string);
				return;
			}
			Value = "Off";
		}

		/// <summary>
		/// Creates a fresh collection wrapper over the field dictionary on every read, so loops
		/// such as the one in Selected build a new one on each access.
		/// </summary>
		public override OptionCollection Options
		{
			get
			{
				return new OptionCollection(new ArrayOptionCollection(GetEngineDictionary(), this));
			}
		}

		internal RadioButtonField(IAnnotationDictionary annotationDictionary, Document document)
			: base(annotationDictionary, document)
		{
		}

		internal RadioButtonField(Page page, Rectangle rect)
			: base(page, rect)
		{
		}

		public RadioButtonField(Page page)
			: base(page, new Rectangle(0.0, 0.0, 0.0, 0.0))
		{
		}

		/// <summary>
		/// Marks the new field as a button field with fixed flag bits and an empty Opt array. It
		/// also gives the field a zero-width border and a one-component background, and
		/// NotifyChanged runs only after all these entries are in place.
		/// </summary>
		protected override void Initialize(Page page)
		{
			base.Initialize(page);
			GetEngineDictionary().Set("FT", new PdfName("Btn"));
			GetEngineDictionary().Set("Ff", new PdfNumber(49152.0));
			GetEngineDictionary().Set("Opt", new PdfArray((IPdfContext)page.enginePage));
			PdfDictionary borderStyle = new PdfDictionary((IPdfContext)page.enginePage);
			borderStyle.Add("S", new PdfName("S"));
			borderStyle.Add("W", new PdfNumber(0.0));
			GetEngineDictionary().Add("BS", borderStyle);
			PdfDictionary characteristics = new PdfDictionary((IPdfContext)page.enginePage);
			PdfArray background = new PdfArray((IPdfContext)page.enginePage);
			characteristics.Add("BG", background);
			characteristics.Add("TP", new PdfNumber(0.0));
			background.Add(new PdfNumber(1.0));
			GetEngineDictionary().Add("MK", characteristics);
			NotifyChanged();
		}

		/// <summary>
		/// Makes sure the group has its own Ff and FT, then asks each kid, cast to
		/// RadioButtonOptionField, to refresh itself.
		/// </summary>
		internal override void NotifyChanged()
		{
			CopyKidFlags();
			for (int i = 1; i <= Count; i++)
			{
				Option option = Options[i];
				RadioButtonOptionField radioButtonOptionField = this[i] as RadioButtonOptionField;
				string text = radioButtonOptionField.GetOptionName();
				radioButtonOptionField.NotifyChanged();
			}
		}

		public void Add(RadioButtonOptionField newItem)
		{
			// The option name is registered through the base AddOption. Being a non-virtual base
			// call, it does not create a second widget as the override below would.
			base.AddOption(newItem.GetOptionName());
			// A widget without a dictionary gets one on this page at its own rectangle before any
			// entries are written into it.
			if (newItem.GetEngineDictionary() == null)
			{
				newItem.Initialize(GetPage2(), newItem.Rect);
			}
			// Creates the page's annotation array if it is absent, so the widget can be appended
			// to it.
			if (GetPage2().enginePage.GetPageDictionary().GetAnnotations() == null)
			{
				GetPage2().enginePage.GetPageDictionary().SetAnnotations(new PdfArray((IPdfContext)GetPage2().enginePage));
			}
			IAnnotationDictionary annotationDictionary = newItem.GetEngineObject();
			// Links the kid to the group: an empty appearance dictionary, the parent's page
			// reference, the Parent entry and an initial Off state, so the kid starts unselected.
			annotationDictionary.ToDictionary().Add("AP", new PdfDictionary((IPdfContext)GetEngineObject()));
			annotationDictionary.ToDictionary().Add("P", GetEngineDictionary()["P"]);
			annotationDictionary.ToDictionary().Add("Parent", GetEngineObject());
			annotationDictionary.ToDictionary().Add("F", new PdfNumber(4.0));
			annotationDictionary.ToDictionary().Add("AS", new PdfName("Off"));
			GetPage2().enginePage.GetPageDictionary().GetAnnotations().Add(newItem.GetEngineObject());
			// Appearances are refreshed only after these entries exist, and the kid is registered
			// with AddKid afterwards.
			newItem.NotifyChanged();
			AddKid(newItem);
			newItem.parentField = this;
		}

		/// <summary>
		/// Creates a widget at the given rectangle and wires it up as Add does, but here the widget
		/// is appended to the page's annotations before its entries are written.
		/// </summary>
		public void AddOption(string optionName, Rectangle rect)
		{
			base.AddOption(optionName);
			RadioButtonOptionField radioButtonOptionField = new RadioButtonOptionField(GetPage2(), rect);
			radioButtonOptionField.SetOptionName(optionName);
			radioButtonOptionField.Rect = rect;
			if (GetPage2().enginePage.GetPageDictionary().GetAnnotations() == null)
			{
				GetPage2().enginePage.GetPageDictionary().SetAnnotations(new PdfArray((IPdfContext)GetPage2().enginePage));
			}
			if (radioButtonOptionField.GetEngineDictionary() == null)
			{
				radioButtonOptionField.Initialize(GetPage2(), radioButtonOptionField.Rect);
			}
			GetPage2().enginePage.GetPageDictionary().GetAnnotations().Add(radioButtonOptionField.GetEngineObject());
			IAnnotationDictionary annotationDictionary = radioButtonOptionField.GetEngineObject();
			annotationDictionary.ToDictionary().Add("AP", new PdfDictionary((IPdfContext)GetEngineObject()));
			annotationDictionary.ToDictionary().Add("P", GetEngineDictionary()["P"]);
			annotationDictionary.ToDictionary().Add("Parent", GetEngineObject());
			annotationDictionary.ToDictionary().Add("F", new PdfNumber(4.0));
			annotationDictionary.ToDictionary().Add("AS", new PdfName("Off"));
			radioButtonOptionField.GetOptionName();
			radioButtonOptionField.NotifyChanged();
			AddKid(radioButtonOptionField);
		}

		/// <summary>
		/// Stacks a 16-point-tall option under the lowest widget, spanning the field's width. ury
		/// ends as the smallest of the field's top edge and every widget's bottom edge. With the
		/// field top at 700 and widgets ending at 684 and 668, the new option gets 652..668; with
		/// no widgets it gets 684..700.
		/// </summary>
		public override void AddOption(string optionName)
		{
			double optionHeight = 16.0;
			double ury = base.Rect.URY;
			foreach (WidgetAnnotation widgetAnnotation in this)
			{
				if (widgetAnnotation.Rect.LLY <= ury)
				{
					ury = widgetAnnotation.Rect.LLY;
				}
			}
			AddOption(optionName, new Rectangle(base.Rect.LLX, ury - optionHeight, base.Rect.URX, ury));
		}

		/// <summary>
		/// Moves the group so its lower-left origin lands on the point while every widget keeps its
		/// offset and size. With origin (100, 200) and point (50, 50), a widget at (110, 216) moves
		/// to (60, 66).
		/// </summary>
		public override void SetPosition(DraneZo.Point point)
		{
			DraneZo.Point origin = GetOrigin();
			foreach (WidgetAnnotation widgetAnnotation in this)
			{
				double llx = point.X + widgetAnnotation.Rect.LLX - origin.X;
				double lly = point.Y + widgetAnnotation.Rect.LLY - origin.Y;
				widgetAnnotation.Rect = new Rectangle(llx, lly, llx + widgetAnnotation.Rect.Width, lly + widgetAnnotation.Rect.Height);
			}
		}

		/// <summary>
		/// Takes the smallest left edge and the smallest bottom edge independently, so the origin
		/// may not be any single widget's corner; with no widgets it is (0, 0).
		/// </summary>
		private DraneZo.Point GetOrigin()
		{
			double llx = 0.0;
			double lly = 0.0;
			int index = 0;
			foreach (WidgetAnnotation widgetAnnotation in this)
			{
				if (index == 0)
				{
					llx = widgetAnnotation.Rect.LLX;
					lly = widgetAnnotation.Rect.LLY;
				}
				else
				{
					if (llx > widgetAnnotation.Rect.LLX)
					{
						llx = widgetAnnotation.Rect.LLX;
					}
					if (lly > widgetAnnotation.Rect.LLY)
					{
						lly = widgetAnnotation.Rect.LLY;
					}
				}
				index++;
			}
			return new DraneZo.Point(llx, lly);
		}

		/// <summary>
		/// The group reports the page of its first widget, or 0 when it has no widgets.
		/// </summary>
		public override int PageIndex
		{
			get
			{
				if (Count > 0)
				{
					return ((Field)this[1]).PageIndex;
				}
				return 0;
			}
		}

		/// <summary>
		/// Fills in Ff and FT on the group from its first kid only where the group lacks them;
		/// existing entries are kept.
		/// </summary>
		private void CopyKidFlags()
		{
			if (Count > 0)
			{
				if (!GetEngineDictionary().ContainsKey("Ff"))
				{
					GetEngineDictionary().Add("Ff", this[1].GetEngineDictionary()["Ff"]);
				}
				if (!GetEngineDictionary().ContainsKey("FT"))
				{
					GetEngineDictionary().Add("FT", this[1].GetEngineDictionary()["FT"]);
				}
			}
		}

		public override string Value
		{
			get
			{
				return base.Value;
			}
			// With kids, the base setter handles the value. Without kids, the value is kept only
			// if some state key ends in "." plus the value ("N.Yes" for "Yes"); otherwise it
			// becomes Off, and the result is used as both the active state and the stored value.
			set
			{
				if (GetEngineDictionary().ContainsKey("Kids"))
				{
					base.Value = value;
					return;
				}
				bool flag = false;
				foreach (string text in States.Keys)
				{
					if (text.EndsWith("." + value))
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					value = "Off";
				}
				ActiveState = value;
				setValue(value);
			}
		}

		/// <summary>
		/// Cache filled by GetStateNames on first use.
		/// </summary>
		private ArrayList stateNames;
	}
}
