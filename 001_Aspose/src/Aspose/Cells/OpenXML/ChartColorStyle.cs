using System.Collections;
using Aspose.Cells.Drawing;
namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// Scheme colors, variations and color method of a chart color style. The method defaults to
	/// Cycle.
	/// </summary>
	internal class ChartColorStyle
	{
		internal System.Collections.ArrayList SchemeClr
		{
			get
			{
				return this._mSchemeClr;
			}
		}

		internal System.Collections.ArrayList VariationList
		{
			get
			{
				return this._mVariation;
			}
		}

		internal ColorStyleMethod ColorStyleMethod
		{
			get
			{
				return this._colorStyleMethod;
			}
			set
			{
				this._colorStyleMethod = value;
			}
		}

        private System.Collections.ArrayList _mSchemeClr = new System.Collections.ArrayList();
        private System.Collections.ArrayList _mVariation = new System.Collections.ArrayList();
        private ColorStyleMethod _colorStyleMethod = ColorStyleMethod.Cycle;
		internal string KeptXml = null;
		/// <summary>
		/// The scheme color list and the variation list are shared with the source, not duplicated.
		/// KeptXml is left as it was.
		/// </summary>
		internal void Copy(ChartColorStyle source, CopyOptions options)
		{
			this._colorStyleMethod = source._colorStyleMethod;
			this._mSchemeClr = source._mSchemeClr;
			this._mVariation = source._mVariation;
		}

	}
}
