/// <summary>
/// Holds the settings of one pivot data field: consolidation function, show-values-as mode, base
/// field and item, number format and naming. With auto naming, the constructor picks Sum or Count,
/// then scans the pivot's data fields for names that start with the generated default name and
/// appends one more than the highest numeric suffix it finds. GetEffectiveName rebuilds the default
/// name on each call while auto naming is on, and SetFieldName switches auto naming off.
/// </summary>
internal sealed class DataFieldSettings
	{
		// Fields
		internal Aspose.Cells.ConsolidationFunction Function;
		internal Aspose.Cells.Pivot.PivotShowValuesAsType ShowValuesAs;
		internal int BaseFieldIndex;
		internal int BaseItemIndex;
		internal short NumberFormatIndex;
		internal int ExtendedIndex = -1;
		internal string DisplayName;
		internal string FieldName;
		[FieldFlag]
		internal Aspose.Cells.Pivot.PivotField SourceField;
		internal bool UseAutoName;
		internal string CalculationText;

		// Constructors
		internal DataFieldSettings(Aspose.Cells.Pivot.PivotField field, bool useAutoName)
		{
			this.ShowValuesAs = Aspose.Cells.Pivot.PivotShowValuesAsType.Normal;
			this.SourceField = field;
			if (useAutoName)
			{
				this.UseAutoName = true;
				// Calculated fields, and fields for which cgky() is true, default to Sum; every
				// other field defaults to Count.
				if (this.SourceField.IsCalculatedField)
				{
					this.Function = Aspose.Cells.ConsolidationFunction.Sum;
				}
				else if (this.SourceField.cgky())
				{
					this.Function = Aspose.Cells.ConsolidationFunction.Sum;
				}
				else
				{
					this.Function = Aspose.Cells.ConsolidationFunction.Count;
				}
				this.FieldName = this.SourceField.Name;
				// Lower-cased so the prefix match below ignores case.
				string baseName = this.SourceField.cgku().cgqr().GetNameOfDataField(this.Function, this.FieldName).ToLower();
				int length = baseName.Length;
				int maxSuffix = 0;
				foreach (Aspose.Cells.Pivot.PivotField dataField in this.SourceField.cgku().DataFields)
				{
					if (dataField.cgkn.GetEffectiveName() != null)
					{
						string otherName = dataField.cgkn.GetEffectiveName().ToLower();
						// Example with a base name of length 8: a name equal to it sets maxSuffix
						// to 1, a name with 3 after the prefix raises it to 3, and a name with a
						// letter after the prefix is skipped, so FieldName gets 4 appended.
						if (otherName.Length >= length && otherName.StartsWith(baseName))
						{
							if (otherName.Length == length)
							{
								maxSuffix = 1;
							}
							else
							{
								bool allDigits = true;
								char[] chars = otherName.ToCharArray();
								// Only names whose remaining characters are all ASCII digits count
								// as numbered copies.
								for (int index = length; index < chars.Length; index++)
								{
									if (chars[index] < '0' | chars[index] > '9')
									{
										allDigits = false;
										break;
									}
								}
								if (allDigits)
								{
									int suffix = int.Parse(otherName.Substring(length));
									if (suffix > maxSuffix)
									{
										maxSuffix = suffix;
									}
								}
							}
						}
					}
				}
				// With no clash, FieldName stays the source field's own name.
				if (maxSuffix != 0)
				{
					this.FieldName += NumberFormatter.FormatInt(maxSuffix + 1);
				}
			}
		}

		// Methods
		internal bool NeedsSpecialHandling()
		{
			return this.NeedsCustomCalc() || this.IsDistinctCount();
		}

		internal bool IsDistinctCount()
		{
			return this.Function == Aspose.Cells.ConsolidationFunction.DistinctCount;
		}

		internal bool NeedsCustomCalc()
		{
			// An extended index other than -1, a show-values-as mode from 9 to 14, or any
			// calculation text each make custom calculation necessary.
			if (this.ExtendedIndex != -1)
			{
				return true;
			}
			bool flag = false;
			Aspose.Cells.Pivot.PivotShowValuesAsType showValuesAs = this.ShowValuesAs;
			// The unsigned subtraction folds the 9 to 14 range check into one compare: a mode
			// below 9 wraps to a huge value and fails it, and mode 14 gives 5, which passes.
			if ((uint)((int)showValuesAs - 9) <= 5u)
			{
				flag = true;
			}
			if (flag)
			{
				return true;
			}
			return this.CalculationText != null;
		}

		/// <summary>
		/// Copies every setting except SourceField, which stays this instance's own field.
		/// </summary>
		internal void CopyFrom(DataFieldSettings other)
		{
			this.Function = other.Function;
			this.ShowValuesAs = other.ShowValuesAs;
			this.BaseFieldIndex = other.BaseFieldIndex;
			this.BaseItemIndex = other.BaseItemIndex;
			this.NumberFormatIndex = other.NumberFormatIndex;
			this.DisplayName = other.GetDisplayName();
			this.FieldName = other.FieldName;
			this.UseAutoName = other.UseAutoName;
			this.CalculationText = other.CalculationText;
			this.ExtendedIndex = other.ExtendedIndex;
		}

		internal string GetDisplayName()
		{
			return this.DisplayName;
		}

		internal void SetDisplayName(string name)
		{
			this.DisplayName = name;
		}

		/// <summary>
		/// While auto naming is on, the name is rebuilt from the current Function each time, so a
		/// change to Function changes the effective name.
		/// </summary>
		internal string GetEffectiveName()
		{
			if (this.UseAutoName)
			{
				return this.SourceField.cgku().cgqr().GetNameOfDataField(this.Function, this.FieldName);
			}
			return this.FieldName;
		}

		internal void SetFieldName(string name)
		{
			this.FieldName = name;
			this.UseAutoName = false;
		}
	}
