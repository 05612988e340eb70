/*
 * Declares two private nested types for frmEditDestination: a serializable pair of double
 * coordinates and an enum of editing states.
 */
using System;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public partial class frmEditDestination : Form
    {
        [Serializable]
        struct Cordinates
        {
            public double x;
            public double y;
        }

        #region NotifEditState

        private enum eNotifEditState
        {
            /// <summary>
            /// Undefined is -1, so the remaining members number 0 to 5.
            /// </summary>
            Undefined = -1,
            EmailOk, EmailPartial, EmailError,
            FolderOk, FolderPartial, FolderError
        }

        #endregion

    }
}
