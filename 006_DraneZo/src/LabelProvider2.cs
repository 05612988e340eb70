/*
 * Supplies one fixed label, fetched from StringTable5 on each call, for LabelProviderBase.
 */
using System.Web;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Windows;
using System.Collections.Concurrent;
using System.Linq;

internal sealed class LabelProvider2 : LabelProviderBase {
	protected override string GetLabel() {
		return StringTable5.Lookup(-844704411);
	}
}
