/*
 * Turns a combo box into a fixed-list language picker bound to a ConfigInfo. Init fills nine
 * language entries, selects the one matching the stored LanguageId, and only then starts listening
 * for selection changes. From then on, each user change writes the chosen code back to the
 * configuration, saves it and raises OnSelectedLanguageChanged with the new code. That event is
 * also raised once during Init, for subscribers already attached.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace Galtarix.PRINOLOR.ImportConnector.Config
{
	public class LanguageCombo : ComboBox
	{	
		/// <summary>
		/// Pairs the code stored in the configuration with the name shown in the list; ToString
		/// supplies that name to the combo box.
		/// </summary>
		private class LanguageItem
		{
			public string SettingValue;
			public string DisplayValue;
		
			public LanguageItem(string settingValue, string displayValue)
			{
				SettingValue = settingValue;
				DisplayValue = displayValue;
			}
		
			public override string ToString()
			{	
				return DisplayValue.ToString();
			}
		}

		public delegate void LanguageChangedHandler(string newSetting);

		public event LanguageChangedHandler OnSelectedLanguageChanged;

		private ConfigInfo _configuration;

		#region Methods
		/// <summary>
		/// Must run before the control is used; until a stored code has been matched,
		/// GetSelectedSetting returns an empty string.
		/// </summary>
		public void Init(ConfigInfo configuration)
		{
			_configuration = configuration;
			InitValues();
			ReadSetting();
			// Subscribed after ReadSetting so that selecting the stored language does not call
			// UpdateSetting and save the configuration again.
			SelectedIndexChanged += new System.EventHandler(this.LanguageCombo_SelectedIndexChanged);
		}

		public LanguageCombo()
		{	
			InitializeComponent();
			DropDownStyle = ComboBoxStyle.DropDownList;
		}
	
		private void InitValues()
		{	
			Items.Clear();
		
			Items.Add(new LanguageItem("zh-CHS", "Chinese"));
			Items.Add(new LanguageItem("en", "English"));
			Items.Add(new LanguageItem("fr", "French"));
			Items.Add(new LanguageItem("de", "German"));
			Items.Add(new LanguageItem("it", "Italian"));
			Items.Add(new LanguageItem("ja", "Japanese"));
			Items.Add(new LanguageItem("pt-BR", "Portuguese"));
			Items.Add(new LanguageItem("ru", "Russian"));
			Items.Add(new LanguageItem("es", "Spanish"));
		}
	
		/// <summary>
		/// Compares codes exactly and case-sensitively. When no item matches, the previous
		/// selection stays, and right after Items.Clear that means no selection.
		/// </summary>
		private void SelectItem(string value)
		{	
			foreach (LanguageItem item in Items)
			{
				if (item.SettingValue == value)
				{				
					SelectedItem = item;
				}
			}
		}
	
		private void ReadSetting()
		{
			SelectItem(_configuration.LanguageId);
			if (OnSelectedLanguageChanged != null)
				OnSelectedLanguageChanged(GetSelectedSetting());
		}
	
		private void UpdateSetting()
		{	
			string newValue = GetSelectedSetting();
			_configuration.LanguageId = newValue;
			_configuration.SaveConfig();
		}
	
		public string GetSelectedSetting()
		{	
			if (SelectedItem != null)
			{				
				return ((LanguageItem) SelectedItem).SettingValue;
			}
		
			return String.Empty;
		}
		#endregion

		#region Event handlers
		private void LanguageCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateSetting();
			if (OnSelectedLanguageChanged != null)
				OnSelectedLanguageChanged(GetSelectedSetting());
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	
		#region Component Designer designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// LanguageCombo
			// 
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
