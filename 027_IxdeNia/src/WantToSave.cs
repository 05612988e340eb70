using Microsoft.VisualBasic.Devices;
using System;
using System.Windows.Forms;

namespace IxdeNia
{
    public partial class WantToSave
    {
        public WantToSave()
        {
            InitializeComponent();
        }

        /// <summary>Return from Form showing the result of the user's decision whether to save the document (or workbook or presentation) when they attempt to close, and Evlavel is suggesting that they do so (because the contents of the document have changed since it was last saved). </summary>
        public WantToSaveResult Result = WantToSaveResult.Cancel;

        /// <summary>
        /// Save is value 0; Result holds Cancel until a button sets it.
        /// </summary>
        public enum WantToSaveResult
        {
            Save,
            DoNotSave,
            Cancel
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            Result = WantToSaveResult.Save;
            Close();
        }

        private void Button2_Click(object sender, EventArgs e)
        {
            Result = WantToSaveResult.DoNotSave;
            Close();
        }

        /// <summary>
        /// Pressing Escape also ends up here, because Button3 is the form's CancelButton.
        /// </summary>
        private void Button3_Click(object sender, EventArgs e)
        {
            Result = WantToSaveResult.Cancel;
            Close();
        }
    }
}
