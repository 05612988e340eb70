/*
 * Loads variable rows from the worksheet that aDesigner.cium names into aDesigner.ciul, one list
 * per worksheet index, and later resolves and applies them for one sheet at a time.
 * RefreshVariables runs three passes, over the variables worksheet's list and then the refreshed
 * sheet's list. IndexVariables keys every variable into ciuj, EvaluateVariables rewrites
 * formula-kind variables against that table, and CalculateVariables calls Apply. All indexing
 * finishes before any resolution, so a formula can name a variable read later or kept on the other
 * sheet.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Aspose.Cells;

//A variable read from the designer's variables worksheet.
internal class DesignerVariable
{
	internal string SheetName; //Sheet that the expression refers to.
	internal string Name; //Named formula in the expression.
	internal string Formula; //The actual expression.
	internal string ResolvedFormula; //The expression with referenced variables replaced.
	internal bool IsReplaced/*The name is replaced in the actual expression*/;
	internal DesignerVariable(string aDisplaySheetname, string aName, string aFormula)
	{
		SheetName = aDisplaySheetname;
		Name = aName;
		Formula = aFormula;
		ResolvedFormula = aFormula;
	}

	#region Query Designer

	internal static void ReadVariables(WorkbookDesigner aDesigner)
	{
		Cell cell;
		DesignerVariable variable;
		string wsName;
		string name;
		string formula;
		string type;

		Workbook workbook = aDesigner.Workbook;
		// Allocated before the early returns, so the array exists with one null slot per worksheet
		// even when no variables sheet is found.
		aDesigner.ciul = new List<DesignerVariable>[workbook.Worksheets.Count];
		if(aDesigner.cium == null)
		{
			return;
		}

		Worksheet dnfWs = workbook.Worksheets[aDesigner.cium];
		if(dnfWs == null)
		{
			return;
		}
		
		foreach(object row in dnfWs.Cells.Rows)
		{
			Row r = row as Row;
			// Row index 0 is skipped; variables start at the second row.
			if(r.Index < 1)
			{
				continue;
			}
			wsName = null;
			name = null;
			formula = null;
			type = null;
			cell = r.GetCellOrNull(1);
			// Only a string cell gives a sheet name; otherwise the variable stays unqualified and
			// is filed under worksheet 0.
			if(cell != null && cell.Type == CellValueType.IsString)
			{
				wsName = cell.StringValue;
			}
			cell = r.GetCellOrNull(2);
			if(cell != null)
			{
				name = cell.StringValue;
			}
			if(string.IsNullOrEmpty(name))
			{
				continue;
			}
			cell = r.GetCellOrNull(3);
			if(cell != null)
			{
				formula = cell.StringValue;
			}
			cell = r.GetCellOrNull(4);
			if(cell != null)
			{
				// Lower-cased so the type matches case-insensitively, for example "Merge" selects
				// ListVariable; anything else, including a missing type, yields a plain
				// DesignerVariable.
				type = cell.StringValue.ToLower();
			}
			variable = null;
			if(type == "query")
			{
				variable = new FieldDescriptor(wsName, name, formula);
			}
			else if(type == "merge")
			{
				variable = new ListVariable(wsName, name, formula);
			}
			else
			{
				variable = new DesignerVariable(wsName, name, formula);
			}
			int wsIndex = 0;
			if(wsName != null)
			{
				wsIndex = aDesigner.Workbook.Worksheets.cjeu(wsName);
			}
			// A negative lookup result leaves the variable out of every list.
			if(wsIndex >= 0)
			{
				List<DesignerVariable> items = aDesigner.ciul[wsIndex];
				if(items == null)
				{
					items = new List<DesignerVariable>();
					aDesigner.ciul[wsIndex] = items;
				}
				items.Add(variable);
				// Name is not null here; a row with an empty name column was skipped above.
				string lowerName = variable.Name.ToLower();
				if(variable.SheetName != null)
				{
					lowerName = variable.SheetName.ToLower() + "!" + lowerName;
				}
			}
		}
	}

	/// <summary>
	/// EvaluateVariables only resolves variables of this kind, and ResolveFormula only recurses
	/// into them.
	/// </summary>
	internal virtual jba GetKind()
	{
		return jba.Formula;
	}

	/// <summary>
	/// Acts only when ciuk exists: its values are copied out, the table is dropped, those names are
	/// removed from the workbook and ciuj is emptied.
	/// </summary>
	internal static void ClearVariableNames(WorkbookDesigner aDesigner, int size)
	{
		if(aDesigner.ciuk != null)
		{
			string[] names = new string[aDesigner.ciuk.Values.Count];
			int i = 0;
			foreach(string item in aDesigner.ciuk.Values)
			{
				names[i++] = item;
			}
			aDesigner.ciuk = null;
			aDesigner.Workbook.Worksheets.Names.Remove(names);
			aDesigner.ciuj = new Hashtable();
		}
	}    
    
	internal static void RefreshVariables(WorkbookDesigner aDesigner, int aSheetIdx)
	{
		// Fresh tables on each refresh keep keys from a previously refreshed sheet out of this
		// sheet's lookups.
		aDesigner.ciuj = new Hashtable();
		aDesigner.ciuk = new Hashtable();
		if(aDesigner.VariablesWorksheetName != null)
		{
			// The variables worksheet's list is indexed first, so a same-key variable on the
			// refreshed sheet overwrites it in ciuj.
			IndexVariables(aDesigner.ciul[aDesigner.Workbook.Worksheets[aDesigner.VariablesWorksheetName].Index], aDesigner, aDesigner.Workbook.Worksheets[aSheetIdx].Name);
		}
		IndexVariables(aDesigner.ciul[aSheetIdx], aDesigner, aDesigner.Workbook.Worksheets[aSheetIdx].Name);

		if(aDesigner.VariablesWorksheetName != null)
		{
			//Step 2, process all formula.
			EvaluateVariables(aDesigner.ciul[aDesigner.Workbook.Worksheets[aDesigner.VariablesWorksheetName].Index], aDesigner, aDesigner.Workbook.Worksheets[aSheetIdx].Name);
		}
		EvaluateVariables(aDesigner.ciul[aSheetIdx], aDesigner, aDesigner.Workbook.Worksheets[aSheetIdx].Name);

		if(aDesigner.VariablesWorksheetName != null)
		{
			//Step 3, recalculate all formula.
			CalculateVariables(aDesigner.ciul[aDesigner.Workbook.Worksheets[aDesigner.VariablesWorksheetName].Index], aDesigner, aDesigner.Workbook.Worksheets[aSheetIdx].Name);
		}
		CalculateVariables(aDesigner.ciul[aSheetIdx], aDesigner, aDesigner.Workbook.Worksheets[aSheetIdx].Name);
	}
	//Step 1, index each variable by its key.
	internal static void IndexVariables(List<DesignerVariable> aDnfItems, WorkbookDesigner aDesigner, string aRefreshSheet)
	{
		if(aDnfItems == null)
		{
			return;
		}
		foreach(DesignerVariable variable in aDnfItems)
		{
			string sKeyName = variable.Name.ToLower();
			if(variable.SheetName != null)
			{ //Build the key.
				sKeyName = variable.SheetName.ToLower() + "!" + sKeyName;
			}
			// Indexer assignment means a later variable with the same key replaces an earlier one;
			// SheetName "Data" and Name "Total" give the key "data!total".
			aDesigner.ciuj[sKeyName] = variable;
		}
	}
	//Step 2, replace variables with new names in formula.
	internal static void EvaluateVariables(List<DesignerVariable> aDnfItems, WorkbookDesigner aDesigner, string aRefreshSheet)
	{
		if(aDnfItems == null)
		{
			return;
		}
		foreach(DesignerVariable d in aDnfItems)
		{
			if(d.GetKind() == jba.Formula)
			{//Only replaces formula, or others.
				d.ResolveFormula(aDesigner.ciuj);
			}
		}
	}
	//Step 3, recalculate formula.
	internal static void CalculateVariables(List<DesignerVariable> aDnfItems, WorkbookDesigner aDesigner, string aRefreshSheet)
	{
		if(aDnfItems == null)
		{
			return;
		}
		foreach(DesignerVariable d in aDnfItems)
		{
			// Row and column are passed as 0; the base Apply does nothing and returns true.
			d.Apply(aDesigner, aRefreshSheet, 0, 0);
		}
	}

	internal static void ResetCaches(List<DesignerVariable>[] aDnfItems, int aSheetIdx, WorkbookDesigner aDesigner)
	{
		aDesigner.ciuj = new Hashtable();
		aDesigner.ciuk = new Hashtable();
	}

	internal virtual bool Apply(WorkbookDesigner aDesigner, string aRefreshSheet, int aRow, int aColumn)
	{
		return true;
	}

	//Replace the referenced variable in the formula with its resolved expression.
	private void ResolveFormula(Hashtable VarTable)
	{
		// Marked before recursing, so a reference cycle such as A naming B and B naming A stops
		// instead of recursing forever.
		this.IsReplaced = true;
		string refSheet = this.SheetName == null ? null : this.SheetName.ToLower();
		string refName = this.Name.ToLower();
		string refFormula = this.Formula.ToLower();
		// The referenced name is the text before the first "(": formula "Total(2)" gives "total",
		// and the key "data!total" when SheetName is "Data".
		int index = refFormula.IndexOf("(");
		string funcName = refFormula;
		if(index != -1)
		{
			funcName = refFormula.Substring(0, index);
		}
		string key = funcName;
		if(refSheet != null)
		{
			key = refSheet + "!" + funcName;
		}
		DesignerVariable var = VarTable[key] as DesignerVariable;
		// The referenced variable is resolved first, so its ResolvedFormula is final before it is
		// copied.
		if(var != null && var.IsReplaced == false && var.GetKind() == jba.Formula)
		{
			var.ResolveFormula(VarTable);
		}
		if(var == null)
		{
			//Try ignore the sheet name.
			key = funcName;
			var = VarTable[key] as DesignerVariable;
			if(var != null && var.IsReplaced == false && var.GetKind() == jba.Formula)
			{
				var.ResolveFormula(VarTable);
			}
		}
		// Without a match, ResolvedFormula keeps the original Formula set by the constructor; with
		// one, "Total(2)" becomes the target's ResolvedFormula plus "(2)" in its original casing.
		if(var != null)
		{                
			//Replace the formula part only
            if(index != -1)
            {
                this.ResolvedFormula = var.ResolvedFormula + Formula.Substring(index);
            }
            else
            {
                this.ResolvedFormula = var.ResolvedFormula;
            }
		}
		this.IsReplaced = true; //Make sure that's it's replaced.
	}

	#endregion
}
