/*
 * Path parameter whose value comes from the owning geometry's EvaluateReference, which is called
 * with the stored name on every Evaluate call.
 */
namespace Aspose.Cells.Ods.DataInfo
{
    internal class ODSPathReferenceParameter : ODSEnhancedPathParameter
    {
        private string _Reference;

        internal ODSPathReferenceParameter(ODSEnhancedPathGeometry parent, string reference)
            : base(parent)
        {
            _Reference = reference;
        }

        internal override float Evaluate()
        {
            return this.Parent.EvaluateReference(_Reference);
        }
    }
}
