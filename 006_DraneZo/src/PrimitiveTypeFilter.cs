/*
 * Style rule collector titled ResourceStatus that accepts a declaration with no ResourceStatus
 * value, or one whose value is a primitive of type 3.
 */
using System.Drawing.Imaging;

internal sealed class PrimitiveTypeFilter : StyleRuleCollector
{
    public PrimitiveTypeFilter() : base("Adobe.PPKLite", "Adobe.Acrobat.ResourceStatus")
    {
        SetTitle("ResourceStatus");
    }

    protected override bool __nf8dfeaff9666a8b03d978542(ICssStyleDeclaration page)
    {
        CssValue3 pdfStatus = page.GetPropertyCssValue("ResourceStatus");
        if (pdfStatus == null)
            return true;

        return pdfStatus is CssPrimitiveValue && ((CssPrimitiveValue)pdfStatus).PrimitiveType == 3;
    }
}
