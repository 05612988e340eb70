/*
 * Opens a given URL or path through the operating system using one shared WebHelp object. It shows
 * a wait cursor on the active form while starting the process and a message box if starting fails.
 */
#region using
using System;
using System.Windows.Forms;
using System.Diagnostics;

using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
#endregion using

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// This object handles showing web sites on the computer.
    /// </summary>
    public sealed class WebHelp
    {
        #region Private Variables
        /// <summary>
        /// Created once when the type initialises. The private constructor leaves Instance as the
        /// only way to reach it.
        /// </summary>
        static readonly WebHelp instance = new WebHelp();
        #endregion

        #region Constructor
        WebHelp()
        {
        }
        #endregion Constructor

        /// <summary>
        /// Returns a static reference to this object.
        /// </summary>
        public static WebHelp Instance
        {
            get
            {
                return (instance);
            }
        }

        /// <summary>
        /// Used to show a web page in the default browser.
        /// </summary>
        /// <param name="url"></param>
        public void ShowHelp(string url)
        {
            Form oOwner;

            oOwner = Form.ActiveForm;

            if (oOwner != null)
            {
                oOwner.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            }

            ProcessStartInfo oStartInfo = new ProcessStartInfo();
            oStartInfo.WindowStyle = ProcessWindowStyle.Maximized;
            // The URL is the only thing set as FileName, with no arguments, so the shell's file
            // association decides which program opens it.
            oStartInfo.FileName = url;

            try
            {
                Process.Start(oStartInfo);
            }
            catch (Exception exception)
            {
                MessageBox.Show(string.Format(exception.Message, "Error"), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs in finally, so the cursor goes back to Default whether or not Process.Start
                // threw.
                if (oOwner != null)
                {
                    oOwner.Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
        }

    }
}
