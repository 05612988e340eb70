namespace DraneZo.Annotations
{
	/// Specifies the actions available for Annotation actions.
	public sealed class AnnotationActionCollection : BaseActionCollection
	{
		/// Gets or sets the on enter.
		/// The on enter.
		public PdfAction OnEnter
		{
			// Each property maps to one action entry, keyed by a string from StringTable. The
			// getter and setter of a property must use the same table id; otherwise an action that
			// was set could not be read back through the same property.
			get => GetActionOrDefault(StringTable.GetString(391388389));
			// Storing is left to SetAction in the base collection, so the rules for replacing or
			// clearing an entry live there, not here.
			set => SetAction(StringTable.GetString(391388389), value);
		}

		/// Gets or sets the on exit.
		/// The on exit.
		public PdfAction OnExit
		{
			get => GetActionOrDefault(StringTable.GetString(391390053));
			set => SetAction(StringTable.GetString(391390053), value);
		}

		/// Gets or sets the on press mouse BTN.
		/// The on press mouse BTN.
		public PdfAction OnPressMouseBtn
		{
			// Press and release use separate table ids, so setting one leaves the other unchanged.
			get => GetActionOrDefault(StringTable.GetString(391541023));
			set => SetAction(StringTable.GetString(391541023), value);
		}

		/// Gets or sets the on release mouse BTN.
		/// The on release mouse BTN.
		public PdfAction OnReleaseMouseBtn
		{
			get => GetActionOrDefault(StringTable.GetString(391390045));
			set => SetAction(StringTable.GetString(391390045), value);
		}

		/// Gets or sets the on receive focus.
		/// The on receive focus.
		public PdfAction OnReceiveFocus
		{
			get => GetActionOrDefault(StringTable.GetString(392078187));
			set => SetAction(StringTable.GetString(392078187), value);
		}

		/// Gets or sets the on open page.
		/// The on open page.
		public PdfAction OnOpenPage
		{
			get => GetActionOrDefault(StringTable.GetString(392078176));
			set => SetAction(StringTable.GetString(392078176), value);
		}

		/// Gets or sets the on close page.
		/// The on close page.
		public PdfAction OnClosePage
		{
			get => GetActionOrDefault(StringTable.GetString(391330893));
			set => SetAction(StringTable.GetString(391330893), value);
		}

		/// Gets or sets the on show page.
		/// The on show page.
		public PdfAction OnShowPage
		{
			get => GetActionOrDefault(StringTable.GetString(392078201));
			set => SetAction(StringTable.GetString(392078201), value);
		}

		/// Gets or sets the on hide page.
		/// The on hide page.
		public PdfAction OnHidePage
		{
			get => GetActionOrDefault(StringTable.GetString(392078198));
			set => SetAction(StringTable.GetString(392078198), value);
		}

		/// Gets or sets the on lost focus.
		/// The on lost focus.
		public PdfAction OnLostFocus
		{
			get => GetActionOrDefault(StringTable.GetString(392078223));
			set => SetAction(StringTable.GetString(392078223), value);
		}

		/// Gets or sets the on modify character.
		/// The on modify character.
		public PdfAction OnModifyCharacter
		{
			// Every property in this class uses its own table id, so no two properties read or
			// write the same entry.
			get => GetActionOrDefault(StringTable.GetString(391389981));
			set => SetAction(StringTable.GetString(391389981), value);
		}

		/// Gets or sets the on validate.
		/// The on validate.
		public PdfAction OnValidate
		{
			get => GetActionOrDefault(StringTable.GetString(391390037));
			set => SetAction(StringTable.GetString(391390037), value);
		}

		/// Gets or sets the on format.
		/// The on format.
		public PdfAction OnFormat
		{
			get => GetActionOrDefault(StringTable.GetString(391388413));
			set => SetAction(StringTable.GetString(391388413), value);
		}

		/// Gets or sets the on calculate.
		/// The on calculate.
		public PdfAction OnCalculate
		{
			get => GetActionOrDefault(StringTable.GetString(391388397));
			set => SetAction(StringTable.GetString(391388397), value);
		}
	}
}
