// Stand-in for the vendor's older licence controller (Aspose.Win32, not served). No licence can
// be installed through it, so it always reports evaluation mode and refuses every edition check.
using System;

namespace Aspose.Win32
{
    public enum EditionType
    {
        Professional = 0,
        Enterprise = 1
    }

    public static class LicenseController
    {
        /// <summary>Always true: no licence is installed.</summary>
        public static bool IsEval()
        {
            return true;
        }

        /// <summary>Always refuses: no licence is installed, so no edition is licensed.</summary>
        public static void CheckEdition(EditionType wantEditionType, string message)
        {
            throw new Exception(string.Format("{0} This feature needs a licence for the {1} Edition, and no licence is set.", message, wantEditionType));
        }
    }
}
