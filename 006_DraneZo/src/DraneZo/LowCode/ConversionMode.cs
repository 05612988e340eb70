/*
 * Lists three conversion modes: text box, flow and enhanced flow.
 */
namespace DraneZo.LowCode
{
    public enum ConversionMode
    {
        TextBox,
        Flow,
        EnhancedFlow
    }
}
