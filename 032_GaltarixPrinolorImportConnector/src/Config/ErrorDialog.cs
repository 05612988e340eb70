/*
 * Shows a modal error box built from a caller message and an exception's outer and inner messages,
 * then logs the same text.
 */
using System;
namespace Galtarix.PRINOLOR.ImportConnector.Config {
public class ErrorDialog {
    public static System.Windows.Forms.DialogResult Show(string message, Exception ex, Galtarix.Common.DORVOLINLog.Logger _logger) {
        string m = ex.Message;
        string dtl = "";
        // Only one level of inner exception is read; without one, the detail part stays empty.
        if (ex.InnerException != null) {
            dtl = ex.InnerException.Message;
        }
        // Argument 3, the resource label, sits between the caller message and the outer exception
        // message.
        string full = string.Format("{0}\n\r\n\r{3}:{1}\n\r{2}", message, m, dtl, Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageErrorDetails);
        var result = System.Windows.Forms.MessageBox.Show(full, Galtarix.PRINOLOR.ImportConnector.Config.Brand.BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
        // MessageBox.Show blocks, so this log entry is written only after the user closes the
        // dialog.
        _logger.Error(string.Format("{0},{1},{2}", message, m, dtl));
        return result;
    }
}
}
