// Stand-in for the Office ribbon contracts (namespace Microsoft.Office.Core, COM, not served):
// the add-in gives the ribbon XML; the host hands a control to each callback.
namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonControl
    {
        string Id { get; }

        object Context { get; }

        string Tag { get; }
    }
}
