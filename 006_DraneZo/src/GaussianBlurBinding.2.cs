/*
 * Exposes a GaussianBlurElement to script: three read-only members, each returned as null when the
 * property is null and otherwise converted through ValueConverter, plus one method registered with
 * cxug that sets both deviations in one call.
 */
using System;

internal sealed class GaussianBlurBinding : ElementBinding<GaussianBlurElement> {
    public GaussianBlurBinding(BindingContext context) : base(context){
    }

    public override string TagName {
        get {
            return StringTable.zlf(-880870921);
        }
    }
    public override string NamespaceUri {
        get {
            return StringTable.zlf(-880875790);
        }
    }
    protected override void RegisterMembers(AttributeRegistry<GaussianBlurElement>.Builder builder) {
        builder.cxuh(StringTable.zlf(-880870361), MemberKind.Element, new System.Func<GaussianBlurElement, ScriptValue2>(GetIn1), null);
        builder.cxuh(StringTable.zlf(-880871295), MemberKind.Element, new System.Func<GaussianBlurElement, ScriptValue2>(GetStdDeviationX), null);
        builder.cxuh(StringTable.zlf(-880871275), MemberKind.Element, new System.Func<GaussianBlurElement, ScriptValue2>(GetStdDeviationY), null);
        builder.cxug(StringTable.zlf(-880871047), new Action<GaussianBlurElement, ScriptValue2[]>(SetStdDeviation));
    }

    private ScriptValue2 GetIn1(GaussianBlurElement element) {
        var value = element.In1;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetStdDeviationX(GaussianBlurElement element) {
        var value = element.StdDeviationX;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetStdDeviationY(GaussianBlurElement element) {
        var value = element.StdDeviationY;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private void SetStdDeviation(GaussianBlurElement element, ScriptValue2[] args) {
        // Only the first two arguments are read: extras are ignored and fewer than two throw
        // IndexOutOfRangeException. Each value goes through Convert.ChangeType, so the number 2
        // becomes 2f and text is parsed in the current culture.
        var deviationX = (float)global::System.Convert.ChangeType(args[0].zoz(), typeof(float));
        var deviationY = (float)global::System.Convert.ChangeType(args[1].zoz(), typeof(float));
        // Both values reach dsco together, X first and then Y.
        element.dsco(deviationX, deviationY);
    }
}
