/// <summary>
/// Editor node base: resolves primary and secondary styles from its style source, unwraps a
/// SmartArtShape context to its inner shape to find the validated node, and captures state last.
/// </summary>
internal abstract class StyledNodeBase : DocumentEditorBase {
    private readonly ValidatedNodeBase validatedNode;

    protected StyledNodeBase(ShapeContext context, NodeBase node) : base(context, node) {
        this.SetPrimaryStyle(StyleKeys.Primary.Resolve(GetStyleSource()));
        SetSecondaryStyle(StyleKeys.Secondary.Resolve(GetStyleSource()));
        if ((object)context is SmartArtShape) {
            validatedNode = (object)context.GetInnerShape() as ValidatedNodeBase;
        } else {
            validatedNode = (object)context as ValidatedNodeBase;
        }

        state = DocumentEditorBase.CaptureState(this);
    }
}
