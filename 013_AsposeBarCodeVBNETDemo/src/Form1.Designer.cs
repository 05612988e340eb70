#pragma warning disable CS0109
#pragma warning disable CA1303
#pragma warning disable CA1707
#pragma warning disable CA1307
#pragma warning disable CS0169
#pragma warning disable CS0108
#pragma warning disable CS8618

using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;


using System.Drawing.Printing;
using System.IO;
using System.Drawing.Imaging;
using Aspose.BarCode;
using Aspose.BarCode.Windows.Forms;

namespace Aspose.BarCode.VBNETDemo
{
	public class Form1 : System.Windows.Forms.Form
	{
		#region "Windows Form Designer generated code "
		public Form1()
		{
			Load += new System.EventHandler(Form1_Load);
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Form overrides dispose to clean up the component list.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (!(components == null))
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		internal System.Windows.Forms.GroupBox groupBox2;
		internal System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button _button1;

		internal System.Windows.Forms.Button button1
		{
			get { return _button1; }
			set
			{
				if (_button1 != null)
				{
					_button1.Click -= button1_Click;
				}
				_button1 = value;
				if (_button1 != null)
				{
					_button1.Click += button1_Click;
				}
			}
		}

		private System.Windows.Forms.ComboBox _cmbRotation;

		internal System.Windows.Forms.ComboBox cmbRotation
		{
			get { return _cmbRotation; }
			set
			{
				if (_cmbRotation != null)
				{
					_cmbRotation.SelectedIndexChanged -= cmbRotation_SelectedIndexChanged;
				}
				_cmbRotation = value;
				if (_cmbRotation != null)
				{
					_cmbRotation.SelectedIndexChanged += cmbRotation_SelectedIndexChanged;
				}
			}
		}

		internal System.Windows.Forms.Label label4;
		internal System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox _txtCode;

		internal System.Windows.Forms.TextBox txtCode
		{
			get { return _txtCode; }
			set
			{
				if (_txtCode != null)
				{
					_txtCode.TextChanged -= txtCode_TextChanged;
				}
				_txtCode = value;
				if (_txtCode != null)
				{
					_txtCode.TextChanged += txtCode_TextChanged;
				}
			}
		}

		internal System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox _cmbStyle;

		internal System.Windows.Forms.ComboBox cmbStyle
		{
			get { return _cmbStyle; }
			set
			{
				if (_cmbStyle != null)
				{
					_cmbStyle.SelectedIndexChanged -= cmbStyle_SelectedIndexChanged;
				}
				_cmbStyle = value;
				if (_cmbStyle != null)
				{
					_cmbStyle.SelectedIndexChanged += cmbStyle_SelectedIndexChanged;
				}
			}
		}

		private System.Windows.Forms.Button _btnSave;

		internal System.Windows.Forms.Button btnSave
		{
			get { return _btnSave; }
			set
			{
				if (_btnSave != null)
				{
					_btnSave.Click -= btnSave_Click;
				}
				_btnSave = value;
				if (_btnSave != null)
				{
					_btnSave.Click += btnSave_Click;
				}
			}
		}

		private System.Windows.Forms.SaveFileDialog _SaveFileDialog1;

		internal System.Windows.Forms.SaveFileDialog SaveFileDialog1
		{
			get { return _SaveFileDialog1; }
			set
			{
				_SaveFileDialog1 = value;
			}
		}

		private System.Windows.Forms.LinkLabel _LinkLabel1 = default;

		internal System.Windows.Forms.LinkLabel LinkLabel1
		{
			get { return _LinkLabel1; }
			set
			{
				if (_LinkLabel1 != null)
				{
					_LinkLabel1.LinkClicked -= LinkLabel1_LinkClicked;
				}
				_LinkLabel1 = value;
				if (_LinkLabel1 != null)
				{
					_LinkLabel1.LinkClicked += LinkLabel1_LinkClicked;
				}
			}
		}

		private System.Windows.Forms.Button _btnPrint;

		internal System.Windows.Forms.Button btnPrint
		{
			get { return _btnPrint; }
			set
			{
				if (_btnPrint != null)
				{
					_btnPrint.Click -= btnPrint_Click;
				}
				_btnPrint = value;
				if (_btnPrint != null)
				{
					_btnPrint.Click += btnPrint_Click;
				}
			}
		}

		private Aspose.BarCode.Windows.Forms.BarCodeControl _BarCodeControl1;

		internal Aspose.BarCode.Windows.Forms.BarCodeControl BarCodeControl1
		{
			get { return _BarCodeControl1; }
			set
			{
				_BarCodeControl1 = value;
			}
		}

		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.LinkLabel1 = new System.Windows.Forms.LinkLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.cmbRotation = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.txtCode = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbStyle = new System.Windows.Forms.ComboBox();
			this.btnPrint = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.SaveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.BarCodeControl1 = new Aspose.BarCode.Windows.Forms.BarCodeControl();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();

			this.groupBox2.Controls.Add(this.BarCodeControl1);
			this.groupBox2.Controls.Add(this.LinkLabel1);
			this.groupBox2.Location = new System.Drawing.Point(4, 4);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(256, 264);
			this.groupBox2.TabIndex = 10;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Bar Code";
			//
			//LinkLabel1
			//
			this.LinkLabel1.AutoSize = true;
			this.LinkLabel1.Location = new System.Drawing.Point(152, 232);
			this.LinkLabel1.Name = "LinkLabel1";
			this.LinkLabel1.Size = new System.Drawing.Size(94, 16);
			this.LinkLabel1.TabIndex = 9;
			this.LinkLabel1.TabStop = true;
			this.LinkLabel1.Text = "www.barcodevendor.example";
			//
			//groupBox1
			//
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Controls.Add(this.cmbRotation);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.txtCode);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cmbStyle);
			this.groupBox1.Controls.Add(this.btnPrint);
			this.groupBox1.Controls.Add(this.btnSave);
			this.groupBox1.Location = new System.Drawing.Point(268, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(248, 264);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Quick Setting";
			//
			//button1
			//
			this.button1.Location = new System.Drawing.Point(16, 128);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(216, 23);
			this.button1.TabIndex = 27;
			this.button1.Text = "&Reset";
			//
			//cmbRotation
			//
			this.cmbRotation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRotation.Items.AddRange(new object[] {
				"Zero_Degree",
				"90_Degree",
				"180_Degree",
				"270_Degree"});
			this.cmbRotation.Location = new System.Drawing.Point(72, 64);
			this.cmbRotation.Name = "cmbRotation";
			this.cmbRotation.Size = new System.Drawing.Size(160, 21);
			this.cmbRotation.TabIndex = 26;
			//
			//label4
			//
			this.label4.Location = new System.Drawing.Point(8, 96);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 23);
			this.label4.TabIndex = 8;
			this.label4.Text = "Code Text";
			//
			//label3
			//
			this.label3.Location = new System.Drawing.Point(8, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 23);
			this.label3.TabIndex = 7;
			this.label3.Text = "Rotation";
			//
			//txtCode
			//
			this.txtCode.Location = new System.Drawing.Point(72, 96);
			this.txtCode.MaxLength = 20;
			this.txtCode.Name = "txtCode";
			this.txtCode.Size = new System.Drawing.Size(160, 20);
			this.txtCode.TabIndex = 6;
			this.txtCode.Text = "";
			//
			//label1
			//
			this.label1.Location = new System.Drawing.Point(16, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Style";
			//
			//cmbStyle
			//
			this.cmbStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbStyle.Items.AddRange(new object[] {
				"Compact",
				"Show CaptionAbove",
				"Show CaptionBelow",
				"Show All"});
			this.cmbStyle.Location = new System.Drawing.Point(72, 32);
			this.cmbStyle.Name = "cmbStyle";
			this.cmbStyle.Size = new System.Drawing.Size(160, 21);
			this.cmbStyle.TabIndex = 0;
			//
			//btnPrint
			//
			this.btnPrint.Location = new System.Drawing.Point(16, 200);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(216, 23);
			this.btnPrint.TabIndex = 5;
			this.btnPrint.Text = "&Print";
			//
			//btnSave
			//
			this.btnSave.Location = new System.Drawing.Point(16, 232);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(216, 23);
			this.btnSave.TabIndex = 4;
			this.btnSave.Text = "&Save";
			//
			//SaveFileDialog1
			//
			this.SaveFileDialog1.Filter = "Bitmap(*.bmp)| *.bmp|Jpeg(*.jpg)|*.jpg";
			//
			//BarCodeControl1
			//
			this.BarCodeControl1.AutoSize = true;
			this.BarCodeControl1.BarHeight = 10.0F;
			this.BarCodeControl1.BorderColor = System.Drawing.Color.Black;
			this.BarCodeControl1.BorderDashStyle = Aspose.BarCode.BorderDashStyle.Solid;
			this.BarCodeControl1.BorderMargins = new MarginsF(2.0F, 2.0F, 1.0F, 1.0F);
			this.BarCodeControl1.BorderWidth = 0.1F;
			this.BarCodeControl1.CaptionAbove = new Caption("", false, System.Drawing.StringAlignment.Center, 0.0F, System.Drawing.Color.Black, new System.Drawing.Font("Microsoft Sans Serif", 8.25F));
			this.BarCodeControl1.CaptionBelow = new Caption("", false, System.Drawing.StringAlignment.Center, 0.0F, System.Drawing.Color.Black, new System.Drawing.Font("Microsoft Sans Serif", 8.25F));
			this.BarCodeControl1.CheckSumVisible = false;
			this.BarCodeControl1.Code128CodeSet = Aspose.BarCode.Code128CodeSet.CodeSetA;
			this.BarCodeControl1.CodeAlignment = System.Drawing.StringAlignment.Center;
			this.BarCodeControl1.CodeColor = System.Drawing.Color.Black;
			this.BarCodeControl1.CodeLocation = Aspose.BarCode.CodeLocation.Below;
			this.BarCodeControl1.CodeText = "12345678";
			this.BarCodeControl1.CodeTextSpace = 0.0F;
			this.BarCodeControl1.EnableCheckSum = false;
			this.BarCodeControl1.ImageMargins = new MarginsF(1.0F, 1.0F, 1.0F, 1.0F);
			this.BarCodeControl1.ImageUnit = System.Drawing.GraphicsUnit.Millimeter;
			this.BarCodeControl1.Location = new System.Drawing.Point(24, 24);
			this.BarCodeControl1.Name = "BarCodeControl1";
			this.BarCodeControl1.Resolution = new Resolution(600F, 600F, Aspose.BarCode.ResolutionMode.Printer);
			this.BarCodeControl1.ResolutionPrinter = "";
			this.BarCodeControl1.RotationAngle = Aspose.BarCode.RotationAngle.Zero_Degree;
			this.BarCodeControl1.ShowBorder = true;
			this.BarCodeControl1.Size = new System.Drawing.Size(205, 66);
			this.BarCodeControl1.StartSymbolOfCodabar = Aspose.BarCode.CodabarSymbol.A;
			this.BarCodeControl1.StopSymbolOfCodabar = Aspose.BarCode.CodabarSymbol.A;
			this.BarCodeControl1.SupplementData = "";
			this.BarCodeControl1.SupplementSpace = 1.0F;
			this.BarCodeControl1.SymbologyType = Aspose.BarCode.Symbology.Code3of9;
			this.BarCodeControl1.TabIndex = 10;
			this.BarCodeControl1.Width2NarrowRatio = 3.0F;
			this.BarCodeControl1.xDimension = 0.3F;
			//
			//Form1
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(520, 273);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "Form1";
			this.Text = "Bar Code Demo";
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		[STAThread]
		public static void Main()
		{
			Application.Run(new Form1());
		}

		private void Form1_Load(System.Object sender, EventArgs e)
		{

			SetDefaultBarCode();
		}

		private Font captionFont;

		private void SetCaptionAbove(Caption caption)
		{

			Font aFont = captionFont ?? (captionFont = new Font(FontFamily.GenericSerif, 8));

			caption.Visible = true;

			caption.Font = aFont;

			caption.Text = "Aspose.BarCode";

			caption.TextAlign = StringAlignment.Center;
		}

		private void SetCaptionBelow(Caption caption)
		{
			Font aFont = captionFont ?? (captionFont = new Font(FontFamily.GenericSerif, 8));

			caption.Visible = true;

			caption.Font = aFont;

			caption.Text = "Demo";

			caption.TextAlign = StringAlignment.Center;
		}

		private void SetDefaultBarCode()
		{
			this.BarCodeControl1.CaptionAbove.Visible = false;
			this.BarCodeControl1.CaptionBelow.Visible = false;

			Font aFont = new Font(FontFamily.GenericSerif, 8);
			this.BarCodeControl1.Font = aFont;

			this.BarCodeControl1.CodeText = "12345678";

			this.BarCodeControl1.RotationAngle = RotationAngle.Zero_Degree;

		}

		private void cmbStyle_SelectedIndexChanged(System.Object sender, EventArgs e)
		{
			var cbox = (ComboBox)sender;
			int i = cbox.SelectedIndex;

			switch (i)
			{
				case 0: //Compact
					SetCaptionAbove(BarCodeControl1.CaptionAbove);
					SetCaptionBelow(BarCodeControl1.CaptionBelow);

					BarCodeControl1.CaptionBelow.Visible = false;
					BarCodeControl1.CaptionAbove.Visible = false;
					break;
				case 1: //Show CaptionAbove
					SetCaptionAbove(BarCodeControl1.CaptionAbove);
					SetCaptionBelow(BarCodeControl1.CaptionBelow);

					BarCodeControl1.CaptionBelow.Visible = true;
					BarCodeControl1.CaptionBelow.Visible = false;
					break;
				case 2: //Show CaptionBelow
					SetCaptionAbove(BarCodeControl1.CaptionAbove);
					SetCaptionBelow(BarCodeControl1.CaptionBelow);

					BarCodeControl1.CaptionAbove.Visible = false;
					BarCodeControl1.CaptionBelow.Visible = true;
					break;
				case 3: //Show All
					SetCaptionAbove(BarCodeControl1.CaptionAbove);
					SetCaptionBelow(BarCodeControl1.CaptionBelow);

					BarCodeControl1.CaptionBelow.Visible = true;
					BarCodeControl1.CaptionBelow.Visible = true;
					break;
			}
			this.Refresh();
		}

		private void cmbRotation_SelectedIndexChanged(Object sender, EventArgs e)
		{
			var cbox = (ComboBox)sender;
			switch (cbox.SelectedIndex)
			{
				case 0:
					BarCodeControl1.RotationAngle = RotationAngle.Zero_Degree;
					break;
				case 1:
					BarCodeControl1.RotationAngle = RotationAngle.Rotate90;
					break;
				case 2:
					BarCodeControl1.RotationAngle = RotationAngle.Rotate180;
					break;
				case 3:
					BarCodeControl1.RotationAngle = RotationAngle.Rotate270;
					break;
				default:
					BarCodeControl1.RotationAngle = RotationAngle.Zero_Degree;
					break;
			}
		}

		private void txtCode_TextChanged(Object sender, EventArgs e)
		{
			try
			{
				TextBox textBox = (TextBox)sender;
				this.BarCodeControl1.CodeText = textBox.Text.Trim();

			}
			catch (Exception ex)
			{

				MessageBox.Show(ex.Message);
			}

		}

		//open dialog box to save the current barcode as a BMP or JPG file
		private void btnSave_Click(Object sender, EventArgs e)
		{
			var result = SaveFileDialog1.ShowDialog(this);
			if (result == DialogResult.OK)
			{
				System.IO.FileInfo fileInfo = null;
				try
				{
					fileInfo = new FileInfo(this.SaveFileDialog1.FileName);

					if (fileInfo.Exists)
					{
						fileInfo.Delete();
					}

					switch (SaveFileDialog1.FilterIndex)
					{
						case 1:
							this.BarCodeControl1.SaveImageAs(this.SaveFileDialog1.FileName, ImageFormat.Bmp);
							break;
						case 2:
							this.BarCodeControl1.SaveImageAs(this.SaveFileDialog1.FileName, ImageFormat.Jpeg);
							break;
						default:
							this.BarCodeControl1.SaveImageAs(this.SaveFileDialog1.FileName, ImageFormat.Bmp);
							break;
					}


				}
				catch (Exception ex)
				{
					MessageBox.Show("IO Error: " + ex.Message);
				}

			}
		}

		private void button1_Click(Object sender, EventArgs e)
		{
			this.cmbRotation.SelectedIndex = -1;
			this.cmbStyle.SelectedIndex = -1;
			this.txtCode.Text = "";
			SetDefaultBarCode();
		}

		private void LinkLabel1_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("http://www.barcodevendor.example");
		}

		//print current barcode image
		private void btnPrint_Click(Object sender, EventArgs e)
		{

			PrintDocument printDoc = new PrintDocument();
			printDoc.PrintPage += printDoc_PrintPage;
			printDoc.Print();
		}

		private void printDoc_PrintPage(Object sender, PrintPageEventArgs e)
		{
			e.Graphics.DrawImage(this.BarCodeControl1.BitmapImage, 0, 0);
		}
	}

}
