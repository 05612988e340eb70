/*
 * Exposes a UiEvent's view and detail as read-only members, plus one initializing method that
 * takes a type string, a window view and a detail number.
 */
using System;

internal sealed class UiEventBinding : ElementBinding<UiEvent> {
    public UiEventBinding(BindingContext context) : base(context){
    }

    public override string TagName {
        get {
            return StringTable.zlf(-880895627);
        }
    }
    public override string NamespaceUri {
        get {
            return StringTable.zlf(-880884931);
        }
    }
    protected override void RegisterProperties(AttributeRegistry<UiEvent>.Builder builder) {
        builder.cxuh(StringTable.zlf(-881155090), MemberKind.Element, new System.Func<UiEvent, ScriptValue2>(GetView), null);
        builder.cxuh(StringTable.zlf(-880895675), MemberKind.Element, new System.Func<UiEvent, ScriptValue2>(uiEvent => cxub(uiEvent.Detail)), null);
        builder.cxug(StringTable.zlf(-880895664), new Action<UiEvent, ScriptValue2[]>(InitializeEvent));
    }

    private ScriptValue2 GetView(UiEvent uiEvent) {
        // A view that is not an ElementReference, or is null, reaches script as null.
        var view = uiEvent.View as ElementReference;
        return view == null ? null : ValueConverter.dygb(view, ckio()).dyfz();
    }

    private void InitializeEvent(UiEvent uiEvent, ScriptValue2[] args) {
        // Type and view are plain casts, so a wrong type throws InvalidCastException; only detail
        // goes through Convert.ChangeType, where 2.5 rounds to 2 and 3.5 to 4.
        var type = (string)args[0].zoz();
        var view = (WindowView)args[1].zoz();
        var detail = (long)global::System.Convert.ChangeType(args[2].zoz(), typeof(long));

        uiEvent.bclx(type, view, detail);
    }
}
