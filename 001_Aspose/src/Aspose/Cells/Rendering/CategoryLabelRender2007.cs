/*
 * Category label renderer that recognises the #N/A and #VALUE! error labels and can clone itself.
 * Each check is true only when the cell value type is an error and the label's string form matches
 * exactly.
 */
using Aspose.Cells.Charts;

namespace Aspose.Cells.Rendering
{
	internal class CategoryLabelRender2007 : CategoryLabelRender
	{
		private const string ErrorNA = "#N/A";

		private const string ErrorValue = "#VALUE!";

		internal bool IsErrorNA
		{
			get
			{
				if (this.CellValueType == CellValueTypeChart.IsError && base.LabelValue != null && base.LabelValue.ToString() == ErrorNA)
				{
					return true;
				}
				return false;
			}
		}

		internal bool IsErrorValue
		{
			get
			{
				if (this.CellValueType == CellValueTypeChart.IsError && base.LabelValue != null && base.LabelValue.ToString() == ErrorValue)
				{
					return true;
				}
				return false;
			}
		}

		internal CategoryLabelRender2007(CategoryLabelRender parent, object labelValue)
			: base(parent, labelValue)
		{
			// Every label starts with an empty child list, so a clone begins without children. The
			// clone shares the parent and label value, and CopyCloneParams supplies the other
			// settings.
			children = new System.Collections.Generic.List<CategoryLabelRender>();
		}

		internal CategoryLabelRender2007 Clone()
		{
			CategoryLabelRender2007 categoryLabelRender = new CategoryLabelRender2007(parent, LabelValue);
			CopyCloneParams(categoryLabelRender);
			return categoryLabelRender;
		}
	}
}
