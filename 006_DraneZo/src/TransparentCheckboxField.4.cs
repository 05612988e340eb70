using DraneZo;
using DraneZo.Forms;
using Color = System.Drawing.Color;
using Rectangle = DraneZo.Rectangle;

/// <summary>
/// Represents a checkbox field with a transparent background.
/// </summary>
internal sealed class TransparentCheckboxField : CheckboxField
{
	#region Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="TransparentCheckboxField"/> class.
	/// </summary>
	/// <param name="page">A page to which the annotation is added.</param>
	/// <param name="rect">is a rectangle which defines the location and dimension.</param>
	public TransparentCheckboxField(Page page, Rectangle rect) : base(page, rect)
    {
    }
    #endregion

    #region Methods

    /// <summary>
    /// Replaces the base class background color; all other checkbox behavior is inherited
    /// unchanged.
    /// </summary>
    internal override Color GetBackgroundColor()
    {
        // Color.Transparent has an alpha of zero, so the background carries no visible fill.
        return Color.Transparent;
    }

    #endregion
}
