using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Galnoras.Web.Assembly.Widgets;
using Galnoras.Web.Assembly.Widgets.QuestionnaireBuilder;

namespace Galnoras.Web.Assembly.CompositeControls
{
    /// <summary>
    /// Renders only what the base composite control renders. It adds no markup, properties or
    /// events of its own.
    /// </summary>
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [ToolboxData("<{0}:QuestionnaireBuilder runat=\"server\"></{0}:QuestionnaireBuilder>")]
    public class QuestionnaireExecutorControl : CompositeControl
    {
        /// <summary>
        /// Renders the contents of the control to the specified writer. This method is used primarily by control developers.
        /// </summary>
        /// <param name="writer">
        /// A <see cref="T:System.Web.UI.HtmlTextWriter"/> that represents the output stream to render HTML content on the client.
        /// </param>
        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }
    }
}
