/*
 * Declares an empty composite web control that has designer attributes for toolbox markup, default
 * event and default property, and demands minimal ASP.NET hosting permission on use and
 * inheritance.
 */
using System.ComponentModel;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

[DefaultEvent("OnSavingQuestionnaire")]
[ToolboxData("<{0}:TemplateEditor runat=\"server\" />")]
[DefaultProperty("TemplatePath")]
[AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
[AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
internal sealed class TemplateEditor2 : CompositeControl
{
    public TemplateEditor2()
    {
    }
}
