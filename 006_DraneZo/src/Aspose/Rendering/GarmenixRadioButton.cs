using System;
using System.Drawing;

namespace Aspose.Rendering
{
	/// <summary>
	/// Represents an empty radio button
	/// </summary>
	[Serializable]
	internal sealed class GarmenixRadioButton : GarmenixCheckBox
	{
		/// <summary>
		/// Initializes a new instance of GarmenixRadioButton class
		/// </summary>
		/// <param name="origin">origin</param>
		/// <param name="fontName">font name</param>
		/// <param name="fontSize">font size</param>
		public GarmenixRadioButton(PointF origin, string fontName, float fontSize)
			: base(origin, fontName, fontSize)
		{
		}

		/// <summary>
		/// The radio button reuses the GarmenixCheckBox constructors and changes only the renderer
		/// callback.
		/// </summary>
		public GarmenixRadioButton()
			: base()
		{
		}

		#region AbstractDcnItem implementation
		/// <summary>
		/// Visits self
		/// </summary>
		/// <param name="renderer">the renderer</param>
		public override void Accept(GarmenixRendererBase renderer)
		{
			// Only BeginRadioButton is called, so the renderer sees it as a radio button and not
			// as a check box.
			renderer.BeginRadioButton(this);
		}
		#endregion
	}
}
