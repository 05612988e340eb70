/*
 * Rule targets 0 to 2, shape first, plus Undefined at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum VisRuleTargetsValue {
        visRuleTargetShape,
        visRuleTargetPage,
        visRuleTargetDocument,
        Undefined = int.MinValue,
    }
}
