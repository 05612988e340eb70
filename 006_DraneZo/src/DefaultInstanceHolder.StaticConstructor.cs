/*
 * Assigns etrc a new mdz once, when the type is first initialized.
 */
using System.Media;
using System.Linq.Expressions;
using System.Web;
using System.Windows.Forms;
sealed partial class DefaultInstanceHolder : NamedValueBinding
{
static DefaultInstanceHolder()
{
etrc = new mdz();
}
}
