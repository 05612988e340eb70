/*
 * Manages a named, directed display-state element that always reports itself dirty and maps two
 * input flags to an activation state according to the handler's orientation. Two private helpers
 * reset either the primary or the secondary value group between BeginUpdate and EndUpdate calls.
 */
using System;

internal sealed class DisplayStateController : ElementNodeBase, IStateNode, IInfoNode, IElementNode, System.IDisposable
{
    public DisplayStateController(string name, EventHandlerInfo handler, LayoutModel.LayoutDirection direction) : base(handler)
    {
        SetName(name);
        SetDirection(direction);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsDirty()
    {
        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override LayoutInfo GetLayoutInfo()
    {
        return LayoutInfo.DisplayState;
    }

    public override void ApplyInputState(bool first, bool second)
    {
        if (first || second)
        {
            // When either flag is set, the handler is replaced with its Clone() result before any
            // activation change.
            this.SetHandler(this.GetHandler().Clone());
        }
        // Default orientation inverts the mapping, so first selects Secondary and second selects
        // Primary.
        bool isDefault = this.GetHandler().GetOrientation() == HandlerOrientation.Default;
        if (first)
        {
            this.SetActivationState(isDefault ? ActivationState.Secondary : ActivationState.Primary);
        }
        // Checked after first, so when both flags are true this choice wins; with Default
        // orientation the final state is Primary.
        if (second)
        {
            this.SetActivationState(isDefault ? ActivationState.Primary : ActivationState.Secondary);
        }
    }

    private void ResetPrimaryValues()
    {
        // Keep EndUpdate last so the bracket closes after every reset.
        this.GetHandler().BeginUpdate();
        this.GetHandler().SetPrimaryStart(PropertyValue.Unset);
        this.GetHandler().SetPrimaryMiddle(PropertyValue.Unset);
        this.GetHandler().SetPrimaryEnd(PropertyValue.Unset);
        this.SetEnd(PropertyValue.None);
        this.SetBorder(PropertyValue.None);
        this.SetGlow(PropertyValue.None);
        this.GetHandler().EndUpdate();
    }

    private void ResetSecondaryValues()
    {
        this.GetHandler().BeginUpdate();
        this.GetHandler().SetSecondaryStart(PropertyValue.Unset);
        this.GetHandler().SetSecondaryMiddle(PropertyValue.Unset);
        this.GetHandler().SetSecondaryEnd(PropertyValue.Unset);
        this.SetCenter(PropertyValue.None);
        this.SetIcon(PropertyValue.None);
        this.SetBackground(PropertyValue.None);
        this.GetHandler().EndUpdate();
    }
}
