using System;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;


namespace Galtarix.PRINOLOR.ImportConnector.Config
{   
	/// <summary>
	/// Summary description for NumericTextBox.
	/// </summary>
	public class NumericTextBox : TextBox
	{   
		#region Members

		// Characters that are allowed in the control
		private bool allowSpace;
		private bool allowDecimalSeparator;
		private bool allowGroupSeparator;
		private bool allowNegativeSign;
		private bool allowPositiveSign;

		#endregion
		#region Properties
		public bool AllowSpace
		{
			get
			{
				return this.allowSpace;
			}
			set
			{
				this.allowSpace = value;
			}
		}
		#endregion

		#region Constructors

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion Designer generated code

		private System.ComponentModel.IContainer components = null; // required by designer

		/// <summary>
		/// All allow flags stay false here, so only digits and backspace pass, and only AllowSpace
		/// can be changed afterwards.
		/// </summary>
		public NumericTextBox()
		{
			// Required for designer support.
			this.InitializeComponent();
		}

		/// <summary>
		/// This constructor does not call InitializeComponent, so components stays null.
		/// </summary>
		public NumericTextBox(
			bool allowSpace,
			bool allowDecimalSeparator,
			bool allowGroupSeparator,
			bool allowNegativeSign,
			bool allowPositiveSign)
		{
			this.allowSpace = allowSpace;
			this.allowDecimalSeparator = allowDecimalSeparator;
			this.allowGroupSeparator = allowGroupSeparator;
			this.allowPositiveSign = allowPositiveSign;
			this.allowNegativeSign = allowNegativeSign;
		}
		#endregion Constuctors

		/// <summary>
		/// Parses with the current culture and allows no group separators. For example, "1,000"
		/// under an English culture throws FormatException here, while DecimalValue returns 1000.
		/// Empty text also throws.
		/// </summary>
		public int IntValue 
		{
			get { return int.Parse(this.Text); }
		}

		public decimal DecimalValue
		{
			get { return decimal.Parse(this.Text); }
		}

		#region Methods

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// If keys other than digits and allowed special characters are pressed then e.Handled is set
			// to true, this will prevent the key from being processes further
			base.OnKeyPress(e);
			// Symbols are read from the current culture on every key. Under German, for instance,
			// ',' is the decimal separator and '.' the group separator.
			NumberFormatInfo NumberFormat = CultureInfo.CurrentCulture.NumberFormat;
			string NumberDecimalSeparator = NumberFormat.NumberDecimalSeparator;
			string NumberGroupSeparator = NumberFormat.NumberGroupSeparator;
			string NegativeSign = NumberFormat.NegativeSign;
			// A key yields a single character, so a culture symbol longer than one character never
			// matches.
			string PositiveSign = NumberFormat.PositiveSign;
			string keyInput = e.KeyChar.ToString();

			// char.IsDigit accepts any Unicode decimal digit, not only 0-9.
			if (char.IsDigit(e.KeyChar))
			{
				// Digits are OK

			}
			else if (allowGroupSeparator && keyInput.Equals(NumberGroupSeparator))
			{
				// Group separator is OK

			}
			else if (allowDecimalSeparator && keyInput.Equals(NumberDecimalSeparator))
			{
				// Decimal separator is OK

			}
			else if (allowNegativeSign && keyInput.Equals(NegativeSign))
			{
				// Negative sign is OK

			}
			else if (allowPositiveSign && keyInput.Equals(PositiveSign))
			{
				// Positive sign is OK

			}
		else if (e.KeyChar == (char)Keys.Back)
		{
			// backspace char
		}
		else if (allowSpace && e.KeyChar == (char)Keys.Space)
		{
			// space char
		}
		else
			{
				// Set e.Handled which means don't do anything with this character
				e.Handled = true;
			}
		} // End OnKeyPress

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion Methods
    }
}
