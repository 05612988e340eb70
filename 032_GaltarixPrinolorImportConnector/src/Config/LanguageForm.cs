/*
 * A dialog for picking the user-interface language from a fixed list of culture names. Opening it
 * selects the language stored in the configuration and applies it at once; OK applies the
 * selection again and closes with DialogResult.OK. Applying saves the choice to the configuration,
 * sets the current thread's UI culture, and has the parent form re-localize itself and rebuild its
 * shortcuts.
 */
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public class LanguageForm : Form
    {
        private ConfigInfo _configuration;
        private frmConfigMainEx parentForm;
        private IContainer components;
        private LanguageCombo languageCombo;
        private Label Language;
        private GroupBox languageGroupBox;
        private Button btnOK;
        private Button btnClose;
        private Button btnHelp;

        /// <summary>
        /// InitializeComponent must run first to create the combo box, and the list must be filled
        /// before ReadSetting looks up the stored value. Because ReadSetting applies the language,
        /// merely opening the dialog already saves the configuration.
        /// </summary>
        public LanguageForm(ConfigInfo configuration, frmConfigMainEx par)
        {
            this.InitializeComponent();
            _configuration = configuration;
            parentForm = par;
            this.InitValues();
            this.languageCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ReadSetting();
        }

        private void InitValues()
        {
            this.languageCombo.Items.Clear();
            this.languageCombo.Items.Add(new LanguageItem("zh-CHS", "Chinese"));           
            this.languageCombo.Items.Add(new LanguageItem("en", "English"));
            this.languageCombo.Items.Add(new LanguageItem("fr", "French"));
            this.languageCombo.Items.Add(new LanguageItem("de", "German"));
            this.languageCombo.Items.Add(new LanguageItem("it", "Italian"));
            this.languageCombo.Items.Add(new LanguageItem("ja", "Japanese"));
            this.languageCombo.Items.Add(new LanguageItem("pt-BR", "Portuguese"));
            this.languageCombo.Items.Add(new LanguageItem("ru", "Russian"));
            this.languageCombo.Items.Add(new LanguageItem("es", "Spanish"));
        }

        /// <summary>
        /// Matches the culture name case-sensitively; with no match the current selection stays,
        /// which is none when the dialog first opens.
        /// </summary>
        private void SelectItem(string value)
        {
            foreach (LanguageItem li in this.languageCombo.Items)
            {
                if (li.SettingValue == value)
                {
                    this.languageCombo.SelectedItem = li;
                }
            }
        }

        private void ReadSetting()
        {
            this.SelectItem(this._configuration.LanguageId);
            this.ChangeLanguage();
        }

        /// <summary>
        /// Returns an empty string when nothing is selected.
        /// </summary>
        public string GetSelectedSetting()
        {
            if (this.languageCombo.SelectedItem == null)
            {
                return String.Empty;
            }
            return ((LanguageItem)this.languageCombo.SelectedItem).SettingValue;
        }

        private void UpdateSetting()
        {
            string selectedSetting = this.GetSelectedSetting();
            this._configuration.LanguageId = selectedSetting;
            this._configuration.SaveConfig();
        }

        private void ChangeLanguage()
        {
            this.UpdateSetting();

            // An empty LanguageId here yields the invariant culture. Only the calling thread's UI
            // culture changes.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(this._configuration.LanguageId);
            this.parentForm.LocalizeForm();

            this.parentForm.InitShortCuts();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            this.ChangeLanguage();
            DialogResult = DialogResult.OK;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        private void ShowHelp()
        {
            WebHelp.Instance.ShowHelp(string.Format(@"{0}\{1}", BrandProviderRegistry.Instance().GetWebHelpPath(), "c_assistancetasks.html"));
        }

        /// <summary>
        /// Pairs a culture name with the text shown in the combo box, which displays items through
        /// ToString.
        /// </summary>
        private class LanguageItem
        {
            public string SettingValue;
            public string DisplayValue;

            public LanguageItem(string settingValue, string displayValue)
            {
                this.SettingValue = settingValue;
                this.DisplayValue = displayValue;
            }

            public override string ToString()
            {
                return this.DisplayValue.ToString();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguageForm));
            this.Language = new System.Windows.Forms.Label();
            this.languageCombo = new Galtarix.PRINOLOR.ImportConnector.Config.LanguageCombo();
            this.languageGroupBox = new System.Windows.Forms.GroupBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.languageGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // Language
            // 
            resources.ApplyResources(this.Language, "Language");
            this.Language.Name = "Language";
            // 
            // languageCombo
            // 
            this.languageCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageCombo.FormattingEnabled = true;
            resources.ApplyResources(this.languageCombo, "languageCombo");
            this.languageCombo.Name = "languageCombo";
            // 
            // languageGroupBox
            // 
            this.languageGroupBox.Controls.Add(this.Language);
            this.languageGroupBox.Controls.Add(this.languageCombo);
            resources.ApplyResources(this.languageGroupBox, "languageGroupBox");
            this.languageGroupBox.Name = "languageGroupBox";
            this.languageGroupBox.TabStop = false;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // LanguageForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.languageGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "LanguageForm";
            this.languageGroupBox.ResumeLayout(false);
            this.languageGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
