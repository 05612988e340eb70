/*
 * Supplies a single fixed label text, looked up in the string table.
 */
using System.Runtime;
using System.Windows.Forms;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Dynamic;


internal sealed class LabelProvider : LabelProviderBase
{
    internal LabelProvider()
    {
    }
    
    public override string GetLabel()
    {
        return StringTable.GetString(-292117233);
    }
}
