/*
 * Tracks whether a form's input controls have been edited since the last save point.
 * SetIsDirtyHandlers walks a control tree and hooks each edit event to one handler that sets the
 * dirty flag; SetClean resets it, and SetIgnore/ResetIgnore bracket changes that should not count.
 * PromptSaveIfDirty then asks the user whether to save.
 */
using System;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public class ChangeDetector
    {
        #region Variables

        bool IsDirty { get; set; } = false;
        bool Ignore { get; set; } = false;

        #endregion

        /// <summary>
        /// Recurses through nested containers; types are matched exactly, so a control derived from
        /// TextBox or another listed type gets no handler. Calling it twice on the same tree
        /// attaches each handler twice, which only sets the flag again.
        /// </summary>
        public void SetIsDirtyHandlers(Control container)
        {
            foreach (Control c in container.Controls)
            {
                if (c.GetType() == typeof(TextBox))
                {
                    ((TextBox)c).TextChanged += new EventHandler(dirty_Changed);
                }
                else if (c.GetType() == typeof(CheckBox))
                {
                    ((CheckBox)c).CheckedChanged += new EventHandler(dirty_Changed);
                }
                else if (c.GetType() == typeof(NumericUpDown))
                {
                    ((NumericUpDown)c).ValueChanged += new EventHandler(dirty_Changed);
                }
                else if (c.GetType() == typeof(DateTimePicker))
                {
                    ((DateTimePicker)c).ValueChanged += new EventHandler(dirty_Changed);
                }
                else if (c.GetType() == typeof(ComboBox))
                {
                    ((ComboBox)c).SelectedIndexChanged += new EventHandler(dirty_Changed);
                }

                if (c.Controls != null && c.Controls.Count > 0)
                {
                    SetIsDirtyHandlers(c);
                }
            }
        }


        private void dirty_Changed(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// While Ignore is set the call does nothing, so values loaded programmatically between
        /// SetIgnore and ResetIgnore do not mark the form dirty.
        /// </summary>
        public void SetDirty()
        {
            if (this.Ignore)
                return;
            IsDirty = true;
        }
        public void SetClean()
        {
            IsDirty = false;
        }

        public bool GetDirty()
        {
            return IsDirty;
        }

        public void SetIgnore()
        {
            this.Ignore = true;
        }

        public void ResetIgnore()
        {
            this.Ignore = false;
        }

        /// <summary>
        /// Returns true only when the form is dirty and the user answers Yes; the flag itself is
        /// left unchanged, so SetClean is needed after saving to clear it.
        /// </summary>
        public bool PromptSaveIfDirty()
        {
            if (IsDirty)
            {
                string serviceName = BrandProviderRegistry.Instance().GetServiceName();
                if (MessageBox.Show(String.Format(Properties.Resources.MessageConfirmSaveConfiguration, serviceName), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
