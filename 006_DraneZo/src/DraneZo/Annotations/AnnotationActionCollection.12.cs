namespace DraneZo.Annotations
{
	/// <summary>Annotation actions collection</summary>
	public sealed class AnnotationActionCollection : BaseActionCollection
	{
		/// <summary>Gets or sets the action executed when the mouse enters the annotation's active area.</summary>
		public PdfAction OnEnter
		{
			get
			{
				// Each property reads and writes one named entry through GetByName/SetByName. The
				// key string is the stored name, so changing it makes the property read a
				// different entry.
				return GetByName("E");
			}
			set
			{
				SetByName("E", value);
			}
		}

		/// <summary>Gets or sets the action executed when the mouse exits the annotation's active area.</summary>
		public PdfAction OnExit
		{
			get
			{
				// The keys are case-sensitive and distinct. "E" and "X" differ from the focus and
				// page keys, and from "F" used by OnFormat.
				return GetByName("X");
			}
			set
			{
				SetByName("X", value);
			}
		}

		/// <summary>Gets or sets the action executed when the mouse button is pressed inside the annotation's active area.</summary>
		public PdfAction OnPressMouseBtn
		{
			get
			{
				return GetByName("D");
			}
			set
			{
				SetByName("D", value);
			}
		}

		/// <summary> Gets or sets the action executed when the mouse button is released inside the annotation's active area.</summary>
		public PdfAction OnReleaseMouseBtn
		{
			get
			{
				return GetByName("U");
			}
			set
			{
				SetByName("U", value);
			}
		}

		/// <summary>Gets or sets the action executed when the annotation receives the input focus.</summary>
		public PdfAction OnReceiveFocus
		{
			get
			{
				// "Fo" (receive focus) and "Bl" (lost focus) are two-letter keys that are separate
				// from "F". Shortening either one would collide with OnFormat.
				return GetByName("Fo");
			}
			set
			{
				SetByName("Fo", value);
			}
		}

		/// <summary>Gets or sets the action executed when the page containing the annotation is opened.</summary>
		public PdfAction OnOpenPage
		{
			get
			{
				// The page-event keys share the "P" prefix: PO opens, PC closes, PV shows, PI
				// hides. Only the exact string selects the entry.
				return GetByName("PO");
			}
			set
			{
				SetByName("PO", value);
			}
		}

		/// <summary>Gets or sets the action executed when the page containing the annotation is closed.</summary>
		public PdfAction OnClosePage
		{
			get
			{
				return GetByName("PC");
			}
			set
			{
				SetByName("PC", value);
			}
		}

		/// <summary>Gets or sets the action  executed when the page containing the annotation becomes visible.</summary>
		public PdfAction OnShowPage
		{
			get
			{
				return GetByName("PV");
			}
			set
			{
				SetByName("PV", value);
			}
		}

		/// <summary>Gets or sets the action executed when the page containing the annotation is no longer visible in the viewer application's user interface.</summary>
		public PdfAction OnHidePage
		{
			get
			{
				return GetByName("PI");
			}
			set
			{
				SetByName("PI", value);
			}
		}

		/// <summary>Gets or sets the action executed when the annotation loses the input focus.</summary>
		public PdfAction OnLostFocus
		{
			get
			{
				return GetByName("Bl");
			}
			set
			{
				SetByName("Bl", value);
			}
		}

		/// <summary>Gets or sets the action executed when the user types a keystroke into a text field or combo box or modifies the selection in a scrollable list box. </summary>
		public PdfAction OnModifyCharacter
		{
			get
			{
				return GetByName("K");
			}
			set
			{
				SetByName("K", value);
			}
		}

		/// <summary>Gets or sets the action executed before the field is committed.</summary>
		public PdfAction OnValidate
		{
			get
			{
				return GetByName("V");
			}
			set
			{
				SetByName("V", value);
			}
		}

		/// <summary>Gets or sets the action executed before the field is formatted to display its current value.</summary>
		public PdfAction OnFormat
		{
			get
			{
				// "F" belongs to OnFormat only. Do not confuse it with "Fo" in OnReceiveFocus.
				return GetByName("F");
			}
			set
			{
				SetByName("F", value);
			}
		}

		/// <summary>Gets or sets the action executed when the field's value is changed.</summary>
		public PdfAction OnCalculate
		{
			get
			{
				return GetByName("C");
			}
			set
			{
				SetByName("C", value);
			}
		}
	}

}
