using DraneZo.Forms;

/// <summary>
/// Subclasses supply the start and end. No ordering between them is enforced here.
/// </summary>
internal abstract class BoundedRange {
    public abstract rut GetStart();

    public abstract rut GetEnd();
}
