/*
 * Checks a workbook's data model, settings and calculation options for anything beyond the values
 * tested here. It also maps a layout direction to a name.
 */
using Aspose.Cells;
using Aspose.Cells.DataModels;
using System;

internal sealed class WorkbookHelpers
{
	/// <summary>
	/// Only Up maps, to "horizontal"; every other direction yields null.
	/// </summary>
	internal static string MapKind(LayoutDirection c)
	{
		if (c == LayoutDirection.Up)
		{
			return "horizontal";
		}
		return null;
	}

	/// <summary>
	/// Version 5 with no tables, relationships or source data counts as empty.
	/// </summary>
	internal static bool NeedsDataModel(Workbook c)
	{
		DataModel model = c.InternalDataModel;
		if (model == null)
		{
			return false;
		}
		if (model.ModelVersion != 5)
		{
			return true;
		}
		if (model.Tables.Count <= 0 && model.Relationships.Count <= 0)
		{
			return model.SourceData != null;
		}
		return true;
	}

	/// <summary>
	/// The settings are default only when the value is 220, the flag is false and the option is 0.
	/// </summary>
	internal static bool HasNonDefaultSettings(Workbook c)
	{
		WorkbookSettings settings = c.Settings;
		if (settings.StoredValue == 220 && !settings.StoredFlag)
		{
			return settings.StoredOption != 0;
		}
		return true;
	}

	internal static bool UsesCustomCalc(Workbook c)
	{
		return c.CalcSettings.IsCustom;
	}
}
