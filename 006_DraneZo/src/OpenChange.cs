/// <summary>
/// Change record that starts open with the given text and action. Accept and Reject do nothing.
/// </summary>
internal sealed class OpenChange : ResourceBase {
    public OpenChange(string text, ActionBase3 action) {
        Text = text;
        Action = action;
        IsOpen = true;
    }

    public override void Accept(ActionBase3 action) {
    }

    public override void Reject() {
    }
}
