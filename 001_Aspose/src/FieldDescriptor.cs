/*
 * Turns template text with {variable} placeholders into a compiled formula. Apply replaces each
 * placeholder with a generated name shared through the designer's tables, parses the result, and
 * records each variable's dotted parts. BuildPartIndexes later compares those parts with a
 * CellEntry's svd array. Apply must run first, because it fills Names, NameParts and CommonDepth.
 */
using System;
using System.Collections;
using Aspose.Cells;

internal sealed class FieldDescriptor : DesignerVariable
{
	/// <summary>
	/// These arrays are indexed alike: variable key, its dotted parts with any trailing [..] suffix
	/// removed, the workbook Name looked up by its generated name, and the first mismatch depth
	/// from BuildPartIndexes.
	/// </summary>
	internal string[] Names;
	internal string[][] NameParts;
	internal int[] PartIndexes;
	internal Aspose.Cells.Name[] NamedRanges;
	/// <summary>
	/// Part count of the longest variable minus one, or 0 when there are none; it caps the
	/// comparison depth.
	/// </summary>
	internal int CommonDepth;
	internal string FormulaText;
	internal byte[] CompiledFormula;
	internal string LongestName;
	internal FieldDescriptor[] SubFormulas;

	internal FieldDescriptor(string arg0, string arg1, string arg2) : base(arg0, arg1, arg2)
	{
		amsr = arg1;
	}

	internal override jba GetKind
	{
		get { return jba.Formula; }
	}

	/// <summary>
	/// Example: parts [orders, items, price] with svd [orders, lines] give k = 2, and the parts
	/// differ at index 1, so PartIndexes is 1. If every compared part matches, it stays 2. The
	/// comparison is ordinal and case-sensitive.
	/// </summary>
	internal void BuildPartIndexes(CellEntry arg0)
	{
		int i;
		int j;
		if (Names != null)
		{
			int colIndex = arg0.svd != null ? arg0.svd.Length : 0;
			PartIndexes = new int[Names.Length];
			string[] parts;
			for (i = 0; i < Names.Length; i++)
			{
				parts = NameParts[i];
				if (parts != null)
				{
					PartIndexes[i] = parts.Length - 1;

					// When svd is null, colIndex is 0 and no part is compared. When svd has at
					// least as many entries as the parts, the comparison depth is CommonDepth,
					// capped at the part count.
					int k = colIndex < parts.Length ? colIndex : Math.Min(CommonDepth, parts.Length);
					for (j = 0; j < k; j++)
					{
						if (parts[j] != arg0.svd[j])
						{
							PartIndexes[i] = j;
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns false before any field is set when the text has no brace, when DoubleFormatter.stu
	/// flags a name, or when an undotted name cannot be resolved. Dotted names that miss every
	/// lookup are kept as written.
	/// </summary>
	internal override bool Apply(WorkbookDesigner wbd, string wsName, int rowIndex, int colIndex)
	{
		int i;
		char[] arrayOfChar = amsq.ToCharArray();
        System.Text.StringBuilder stringBuf = new System.Text.StringBuilder();
		Hashtable varNamesHashtable = new Hashtable();
        bool intParent = false;
		Hashtable rangeVariables = wbd.ciuj;
		Hashtable exRangeNames = wbd.ciuk;
		WorksheetCollection worksheetCollection = wbd.Workbook.Worksheets;
		// When amso is set, new names get this prefix; with amso "S", _ExRN3 becomes $S._ExRN3.
		string strPrefix = string.IsNullOrEmpty(amso) ? null : "$" + amso + ".";

		for (i = 0; i < arrayOfChar.Length; i++)
		{
			int j = 0;

			if (arrayOfChar[i] == '{')
			{
                intParent = true;
				for (j = i + 1; j < arrayOfChar.Length; j++)
				{
					if (arrayOfChar[j] == '}')
					{
                        string variableName = new string(arrayOfChar, i + 1, j - i - 1).Trim();

						if (DoubleFormatter.stu(variableName))
						{
							return false;
						}

						string strVarNamePart = variableName;

						// Only the text before the first dot is looked up, lowercased. The lookup
						// tries the amso-scoped key, then the bare key, then, for undotted names
						// only, a key scoped by the worksheet name.
						int l = variableName.IndexOf('.');
                        string newVariableName = variableName.ToLower();

						if (l != -1)
							newVariableName = newVariableName.Substring(0, l);

						string lcNewVariableName = newVariableName;

						if (amso != null)
							lcNewVariableName = amso.ToLower() + "." + newVariableName;

						DesignerVariable rangeVarObj = rangeVariables[lcNewVariableName] as DesignerVariable;

						if (rangeVarObj == null)
						{
							rangeVarObj = rangeVariables[newVariableName] as DesignerVariable;
						}

                        if (rangeVarObj == null && l == -1 && wsName != null)
						{
                            lcNewVariableName = wsName.ToLower() + "." + newVariableName;
                            rangeVarObj = rangeVariables[lcNewVariableName] as DesignerVariable;
						}

						if (rangeVarObj == null && l == -1)
						{
							return false;
						}

						if (rangeVarObj != null)
						{
							// The resolved variable's amsr replaces the first segment;
							// {orders.Price} on a variable whose amsr is "Orders" becomes
							// Orders.Price.
							if (l != -1)
							{
								strVarNamePart = rangeVarObj.amsr + variableName.Substring(l);
							}
							else
							{
								strVarNamePart = rangeVarObj.amsr;
							}
						}

						// exRangeNames belongs to the designer, so a key seen in any earlier Apply
						// reuses its name. A new key gets _ExRN plus the table's current count
						// (_ExRN3 when three entries exist), and the stored value includes any
						// prefix.
						string varName4Formula = exRangeNames[strVarNamePart] as string;

						if (varName4Formula == null)
						{
                            varName4Formula = "_ExRN" + exRangeNames.Count.ToString();

							if (strPrefix == null)
							{
								stringBuf.Append(varName4Formula);
							}
							else
							{
								varName4Formula = strPrefix + varName4Formula;
								stringBuf.Append(varName4Formula);
							}

							exRangeNames[strVarNamePart] = varName4Formula;
						}
						else
						{
							stringBuf.Append(varName4Formula);
						}

						varNamesHashtable[strVarNamePart] = varName4Formula;
						i = j;
						break;
					}
				}

				continue;
			}

			// Quoted text is copied unchanged, so braces inside strings stay literal. A doubled
			// quote is an escaped quote and does not end the string.
			if (arrayOfChar[i] == '"')
			{
				stringBuf.Append(arrayOfChar[i]);
				i++;
				for (; i < arrayOfChar.Length; i++)
				{
					stringBuf.Append(arrayOfChar[i]);
					if (arrayOfChar[i] == '"')
					{
						if (i + 1 < arrayOfChar.Length)
						{
							if (arrayOfChar[i + 1] == '"')
							{
								stringBuf.Append(arrayOfChar[i + 1]);
								i++;
							}
							else
							{
								break;
							}
						}
						else
						{
							break;
						}
					}
				}

				continue;
			}

			stringBuf.Append(arrayOfChar[i]);
		}

		if (!intParent)
		{
			return false;
		}

		// FormulaText is kept without the leading '=', which is added back only for parsing.
		if (stringBuf.Length > 0 && stringBuf[0] == '=')
		{
			FormulaText = stringBuf.ToString(1, stringBuf.Length - 1);
		}
		else
		{
			FormulaText = stringBuf.ToString();
		}

		FormulaParser3 formulaParser = new FormulaParser3(wbd.Workbook, 0, false);

		formulaParser.adrp = worksheetCollection[wsName];
		formulaParser.adrq = rowIndex;
		formulaParser.adrr = (short)colIndex;

		CompiledFormula = formulaParser.ParseFormulaToBytes("=" + FormulaText);

		if (varNamesHashtable.Count > 0)
		{
			NamedRanges = (new Aspose.Cells.Name[varNamesHashtable.Count]);
			Names = (new string[varNamesHashtable.Count]);
			NameParts = (new string[varNamesHashtable.Count][]);

			int max = 0;

			int index = 0;

			// Hashtable key order is unspecified, so the order of the arrays depends on it. Among
			// equally long names, LongestName keeps the first one reached.
			foreach (string valueName in varNamesHashtable.Keys)
			{
				string varName4Formula = varNamesHashtable[valueName] as string;
				NamedRanges[index] = worksheetCollection.Names[varName4Formula];

				Names[index] = valueName;

                NameParts[index] = valueName.Split(new char[] { '.' });

				string[] variableNameParts = NameParts[index];

				// Example: Orders.Items[0].Price splits into Orders, Items and Price; three parts
				// make CommonDepth 2.
				for (int partIndex = 0; partIndex < variableNameParts.Length; partIndex++)
				{
					if (variableNameParts[partIndex].Length > 0 && variableNameParts[partIndex][variableNameParts[partIndex].Length - 1] == ']')
					{
						int x = variableNameParts[partIndex].LastIndexOf('[');

						variableNameParts[partIndex] = variableNameParts[partIndex].Substring(0, x);
					}
				}

				if (NameParts[index].Length > max)
				{
					max = NameParts[index].Length;
					LongestName = valueName;
				}

				index++;
			}

			CommonDepth = (max < 1) ? 0 : (max - 1);
		}
		return true;
	}
}
