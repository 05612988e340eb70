using System.Windows.Forms;
using System.Timers;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.ImportConnector.Config.ServiceControl;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
   /// <summary>
   /// Represent the PRINOLOR Import configuration form.
   /// </summary>
    public partial class frmConfigMainEx : Form
    {
        #region private fields
        /** \brief Destination for SearchID check.
            *
        * */
        static private int destinationSearchId = -1;
        #endregion

        #region internal types
        /// <summary>
        /// Represent the delegation for updating the status bar user interface.
        /// </summary>
        /// <param name="status">The current service status.</param>
        internal delegate void UpdateStatusBarUIHandler(ServiceControl.ServiceStatus status);
        #endregion

        #region private types
        /// <summary>
        /// Direction for moving an entry up or down in a list.
        /// </summary>
        private enum eDirection
        {
            /// <summary>
            /// Explicit values pin Up to 0 and Down to 1, so reordering the members never changes
            /// the numeric values.
            /// </summary>
            Up = 0,
            Down = 1
        }
        #endregion
    }
}
