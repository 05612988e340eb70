/*
 * Helpers for smart markers: they turn an arbitrary data object into an ICellsDataTable, split
 * marker text into parts, convert picture sizes and row counts, and rewrite formulas whose brace
 * placeholders stand for rows, columns or ranges. ToDataSource dispatches on the runtime type and
 * hands collections to ConvertListToSmartSource, which picks a table wrapper from the type of the
 * first element. Single objects are wrapped in an ArrayList and dispatched again. The two formula
 * routines are separate string rewriters that take the current cell or the range bounds as
 * arguments. SmartSubtotalInfo only holds subtotal label settings.
 */
using System.Collections.Generic;
using System.Text;


namespace Aspose.Cells
{
	/// <summary>
	/// Represents the smart marker.
	/// </summary>
	internal class SmartMarkerUtil
	{
		/// <summary>
		/// The typed array checks must come before the ICollection branch, because every array
		/// implements ICollection and would otherwise be sent to ConvertListToSmartSource.
		/// </summary>
		public static ICellsDataTable ToDataSource(Workbook workbook, string variable, object data)
		{
			if (data is Aspose.Cells.Json.JsonValue)
			{
				return new JsonDataTable((Aspose.Cells.Json.JsonValue)data, variable);
			}
			if (data is int[])
			{
				return workbook.CellsDataTableFactory.GetInstance((int[])data, new string[] { variable });
			}
			if (data is double[])
			{
				return workbook.CellsDataTableFactory.GetInstance((double[])data, new string[] { variable });
			}	
			if (data is string[])
			{
				// A string[] is passed as object[] through array covariance, so each string
				// becomes one row of a single column named after variable.
				return workbook.CellsDataTableFactory.GetInstance(((object[])data), new string[] { variable });
			}
			if (data is byte[])
			{
				// A byte array is wrapped as one value, giving one row that holds the whole array
				// rather than one row per byte.
				return workbook.CellsDataTableFactory.GetInstance(new object[] { data }, new string[] { variable });
			}
			if (data is System.Collections.ICollection)
			{
				System.Collections.ICollection list = (System.Collections.ICollection)data;
				List<string> ups = new List<string>();
				// The ups list collects property names when a one-item list is unwrapped down to a
				// nested collection; this caller discards them.
				ICellsDataTable ds = ConvertListToSmartSource(list, ups, true, new string[] { variable }, false);
				// If no wrapper fits, for example an empty object[] whose type has no generic
				// arguments, an object array falls back to the factory's plain object table.
				if (ds == null && data is object[])
				{
					object[] objs = (object[])data;
					return workbook.CellsDataTableFactory.GetInstance(objs, new string[] { variable });
				}
				return ds;
			}

			if (data is object[])
			{
				System.Collections.ArrayList arr = new System.Collections.ArrayList();
				arr.AddRange((System.Collections.ICollection)data);
				return ToDataSource(workbook, variable, arr);
			}
		
			// Any other single value becomes a one-element list and is dispatched again, so it
			// always ends in the ICollection branch and the recursion stops there.
			System.Collections.ArrayList arrl = new System.Collections.ArrayList();
			arrl.Add(data);
			
			return ToDataSource(workbook, variable, arrl);
		}

		/// <summary>
		/// Null, DBNull and the empty string count as null; a string of spaces does not.
		/// </summary>
		internal static bool IsNull(object data)
		{
			if (data == null) return true;
			if (data is System.DBNull) return true;
			if (data is string) return ((string)data)== "";
			return false;
		}
		
		/// <summary>
		/// Splits the marker at top-level commas and parentheses, while quoted text (with "" kept
		/// as an escaped quote) and bracketed names stay whole. Trace of "group:normal(x,[a,b])":
		/// the '(' ends "group:normal", the ',' ends "x", the bracket run is copied whole and the
		/// ')' ends "[a,b]", giving three parts.
		/// </summary>
		internal static string[] SplitMarker(string marker)
		{
			System.Collections.ArrayList strs = new System.Collections.ArrayList();

			char[] chars = marker.ToCharArray();
			StringBuilder sb = new StringBuilder(chars.Length);
			int innerBracket = 0;
			int innerParenthese = 0;

			for (int i = 0; i < chars.Length; i++)
			{
				switch (chars[i])
				{
					// The quoted run is copied with both quotes; a doubled quote is copied and the
					// scan goes on, so a comma or parenthesis inside quotes never splits.
					case '"':
						sb.Append(chars[i]);
						for (i++; i < chars.Length; i++)
						{
							if (chars[i] == '"')
							{
								sb.Append(chars[i]);
								if (i + 1 < chars.Length && chars[i + 1] == '"')
								{
									sb.Append(chars[i++]);
								}
								else
								{
									break;
								}
							}
							else
							{
								sb.Append(chars[i]);
							}
						}
						break;
					// Bracket depth is counted so nested brackets stay together, and commas inside
					// brackets do not split.
					case '[':
						sb.Append(chars[i]);
						innerBracket = 1;
						for (i++; i < chars.Length; i++)
						{
							sb.Append(chars[i]);
							if (chars[i] == ']')
							{
								innerBracket--;
								if (innerBracket == 0)
								{
									break;
								}
							}
							else if (chars[i] == '[')
							{
								innerBracket++;
							}

						}
						break;
					// Only the first-level '(' ends the current piece. Deeper parentheses are
					// copied as they are until the depth drops back to 1.
					case '(':
						innerParenthese++;
						if (innerParenthese == 1)
						{
							strs.Add(sb.ToString());
							sb = new StringBuilder(chars.Length);
						}
						else
						{
							sb.Append(chars[i]);
							for (i++; i < chars.Length; i++)
							{
								sb.Append(chars[i]);
								if (chars[i] == ')')
								{
									innerParenthese--;
									if (innerParenthese == 1)
									{
										break;
									}
								}
								else if (chars[i] == '(')
								{
									innerParenthese++;
								}

							}
						}
						break;
					// Both ')' and ',' end the current piece even if it is empty, so ",," yields
					// empty strings.
					case ')':
						strs.Add(sb.ToString());
						sb = new StringBuilder(chars.Length);
						break;
					case ',':
						strs.Add(sb.ToString());
						sb = new StringBuilder(chars.Length);
						break;
					default:
						sb.Append(chars[i]);
						break;
				}
			}
			// Trailing text is added only when it is non-empty, so a marker that ends in ')' gives
			// no empty last part.
			if (sb.Length != 0) strs.Add(sb.ToString());

			string[] retstr = new string[strs.Count];
			for (int i = 0; i < retstr.Length; i++)
			{
				retstr[i] = (string)strs[i];
			}
			return retstr;
		}

		/// <summary>
		/// The match ignores case and the first match wins when names repeat; -1 means the field is
		/// absent.
		/// </summary>
		internal static int HasField(string[] columns, string filedName)
		{
			for (int i = 0; i < columns.Length; i++)
			{
				if (string.Compare(columns[i], filedName, true) ==0)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Strips one pair of surrounding brackets, turning "[Name]" into "Name". Names shorter
		/// than three characters, including "[]", are returned unchanged.
		/// </summary>
		internal static string ConvertName(string tableName)
		{
			if (tableName != null && tableName.Length > 2 && tableName[0] == '[' && tableName[tableName.Length - 1] == ']')
			{
				tableName = tableName.Substring(1, tableName.Length - 2);
				if (tableName == null || tableName == "")
				{
					return null;
				}
				return tableName;
			}
			return tableName;
		}

		/// <summary>
		/// Scans from the end past letters to split the number from its unit suffix; with no suffix
		/// the unit is points. Pixels are kept as they are, inches are multiplied by dpi,
		/// centimetres by dpi/2.54, and anything else by dpi/72, rounded half up. For example "2in"
		/// at 96 dpi gives 192 and "36" gives 48. An empty or all-letter string returns 0.
		/// </summary>
		internal static int ConvertPictureSmartUnit(string width, int dpi)
		{
			int idx = -1;
			for (int i = width.Length - 1; i >= 0; i--)
			{
				if (char.IsLetter(width[i])) continue;
				idx = i + 1;
				break;
			}
			if (idx == -1) return 0;
			double iw = 0;
			string unit = "pt";
			if (idx == width.Length)
			{
				iw = double.Parse(width);
			}
			else
			{
				iw = double.Parse(width.Substring(0, idx));
				unit = width.Substring(idx);
			}

			switch (unit.Trim().ToLower())
			{
				case "px": return (int)iw;
				case "in": return (int)(iw * dpi + 0.5);
				case "cm": return (int)(iw * dpi / 2.54 + 0.5);
				default: return (int)(iw * dpi / 72 + 0.5);
			}
		}

		/// <summary>
		/// Arrays are copied element by element and a JsonArray is copied through ToSimpleData.
		/// Null comes back for null input, for any other type, or when ToSimpleData returns null.
		/// </summary>
		internal static System.Collections.ArrayList ObjectToList(object data)
		{
			if (data == null) return null;
			System.Collections.ArrayList al = null;
			if (data is System.Array)
			{
				al = new System.Collections.ArrayList();
				System.Array arr = (System.Array)data;
				for (int i = 0; i < arr.Length; i++)
				{
					al.Add(arr.GetValue(i));
				}
			}
			else if (data is Aspose.Cells.Json.JsonArray)
			{
				Aspose.Cells.Json.JsonArray objs = (Aspose.Cells.Json.JsonArray)data;
				object[] arr =  objs.ToSimpleData();
				if (arr != null)
				{
					al = new System.Collections.ArrayList();
					al.AddRange((System.Collections.ICollection)arr);
				}
			}
			return al;
		}

		/// <summary>
		/// JSON tables report their own Count. Otherwise the method walks every row from
		/// BeforeFirst, which moves the table cursor, and sums the collection sizes in the marker's
		/// field, or the nested-level counts from PalReflector. It returns at least 1, so an empty
		/// result still takes one row.
		/// </summary>
		internal static int GetCountOfMulLevelData(ICellsDataTable dt, SmartMarker smart, string[] mulLevels)
		{
			if (dt is JsonDataTable)
			{
				return dt.Count;
			}
			int count = 0;
			if (mulLevels.Length == 1)
			{
				dt.BeforeFirst();
				while (dt.Next())
				{
					object obj = dt[smart.FieldIndex];
					if (obj is System.Collections.ICollection)
					{
						count += ((System.Collections.ICollection)obj).Count;
					}
				}
			}
			else
			{
				dt.BeforeFirst();
				while (dt.Next())
				{
					object obj = dt[smart.FieldIndex];
					count += Aspose.Cells.Internal.Porting.PalReflector.GetMulLevelData(mulLevels, 0, obj).Count;
				}
			}
			return (count == 0 ? 1 : count);
		}

		/// <summary>
		/// The type of the first element decides the wrapper. A one-item list whose single
		/// descriptor property holds a collection is unwrapped instead: the property name is pushed
		/// to ups, and the column names are dropped for the recursive call.
		/// </summary>
		internal static ICellsDataTable  ConvertListToSmartSource(System.Collections.ICollection list, List<string> ups, bool isVertical, string[] columnNames, bool hasHeader)
		{
			System.Collections.IEnumerator ie = list.GetEnumerator();
			if (ie.MoveNext())
			{
				object first = ie.Current;
				if (first is System.ComponentModel.ICustomTypeDescriptor)
				{
					System.ComponentModel.PropertyDescriptorCollection pdc = System.ComponentModel.TypeDescriptor.GetProperties(first);
					if (ups != null && list.Count == 1 && pdc.Count == 1)
					{
						object obj = pdc[0].GetValue(first);
						if (obj is System.Collections.ICollection)
						{
							ups.Add(pdc[0].Name);
							return ConvertListToSmartSource((System.Collections.ICollection)obj, ups, isVertical, null, hasHeader);
						}
					}
					return new CellsCustomTypeDescriptors(list, pdc, first);
				}
				else if (first is System.Collections.Generic.IDictionary<string, object>)
				{
					// Generic string-keyed dictionaries and Hashtables share the same wrapper,
					// built from the list and its first element.
					return new CellsZalvetorObjects(list, first);
				}
				else if (first is System.Collections.Hashtable)
				{
					return new CellsZalvetorObjects(list, first);
				}
				else if (first is System.Collections.ICollection)
				{
					// Rows that are themselves collections become a two-dimensional table, and
					// hasHeader decides whether the first row names the columns.
					return new CellsList2DTable(list, (System.Collections.ICollection)first, hasHeader);
				}
				else if (first is object[])
				{
					return new CellsList2DTable(list, (object[])first, hasHeader);
				}
				else 
				{
					// Strings and DateTime values are kept as plain values even though they have
					// properties. Any other type with no public properties is treated as a scalar
					// as well.
					System.Type tp = first.GetType();
					System.Reflection.PropertyInfo[] pros = null;
					switch(System.Type.GetTypeCode(tp))
					{
						case System.TypeCode.String:
						case System.TypeCode.DateTime:
							break;
						default:
							pros = tp.GetProperties();
							break;
					}

					if(pros == null || pros.Length == 0)
					{
						// An object[] is used directly; otherwise the enumerator, already past the
						// first element, fills the rest of the array.
						object[] values = null;
						if(list is object[])
						{
							values = (object[])list;
						}
						else
						{
							int count = list.Count;
							values = new object[count];
							values[0] = first;
							int index = 1;
							while(ie.MoveNext())
							{
								values[index++] = ie.Current;
							}
						}
						
						// Default names: vertical gets the single column "Column 1", horizontal
						// gets one column per value, "Column 1" to "Column n".
						if (columnNames == null)
						{
							if (isVertical)
							{
								columnNames = new string[1];
								columnNames[0] = "Column 1";
							}
							else
							{
								columnNames = new string[values.Length];
								for (int i = 1; i <= columnNames.Length; i++)
								{
									columnNames[i - 1] = "Column " + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(i);
								}
							}
						}
						
						return new CellsObjectArray1DTable(values, columnNames);
					}
					return new CellsCustomObjects(list, tp.GetProperties());
				}
			}
			else
			{
				// For an empty list the columns come from the first generic argument's properties,
				// giving a table with columns but no rows; an empty non-generic collection gives
				// null.
				System.Type tp = list.GetType();
				System.Type[] ts = tp.GetGenericArguments();
				if (ts != null && ts.Length > 0)
				{
					return new CellsCustomObjects(list, ts[0].GetProperties());
				}
			}
		
			return null;
			
			
		}


		/// <summary>
		/// Replaces {r} with the 1-based row and {c} with the column name. An integer offset {n}
		/// becomes a row number, or a column name when the next character is '$', a digit or '{'.
		/// With rowIndex 4, "{r}" becomes "5", "{-1}" becomes "4" and "{+2}" becomes "7".
		/// </summary>
		internal static string ProcessDynamicFormula(string formula, int rowIndex, int columnIndex)
		{
			StringBuilder out_Renamed = new StringBuilder(formula);

			for (int i = 0; i < out_Renamed.Length; i++)
			{
				if (out_Renamed[i] == '{')
				{
					if ((out_Renamed[i + 1] == 'R' || out_Renamed[i + 1] == 'r') && (out_Renamed[i + 2] == '}'))
					{
						out_Renamed.Remove(i, 3);

						string rowString = Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(rowIndex + 1);

						out_Renamed.Insert(i, rowString);
					}
					else if ((out_Renamed[i + 1] == 'C' || out_Renamed[i + 1] == 'c') && (out_Renamed[i + 2] == '}'))
					{
						out_Renamed.Remove(i, 3);
						out_Renamed.Insert(i, CellsHelper.ColumnIndexToName(columnIndex));
					}
					else
					{
						// Only digits and signs may appear before the closing brace; any other
						// character leaves the brace text as it is.
						for (int j = i + 1; j < out_Renamed.Length; j++)
						{
							if ((out_Renamed[j] >= '0' && out_Renamed[j] <= '9') || out_Renamed[j] == '+' || out_Renamed[j] == '-')
							{
								continue;
							}
							else if (out_Renamed[j] == '}')
							{
								//{1}或者{-1}跳转到上一行或者下一行取得相应的数据
								int val;
                                try
                                {
                                    // If the offset cannot be parsed, as in "{}" or "{+}", the
                                    // text is left unchanged.
                                    val = Aspose.Cells.Internal.Porting.PalFormatter.ParseInt(out_Renamed.ToString(i + 1, j - i - 1));
                                }
                                catch { break; }

								bool refColumnIndicator = false;
								
								// The character right after '}' decides the meaning: "{1}5" is a
								// column offset followed by a row, while "{1}" alone is a row
								// offset.
								if (j + 1 < out_Renamed.Length)
								{
									switch (out_Renamed[j + 1])
									{
										case '$': case '0': case '1': case '2': case '3':
										case '4': case '5': case '6': case '7': case '8':
										case '9': case '{': 
											refColumnIndicator = true;
											break;
									}	//switch
								}	//if
								if (refColumnIndicator)
								{
									string refColumnName = CellsHelper.ColumnIndexToName(columnIndex + val);
									out_Renamed.Remove(i, j - i + 1);
                                    out_Renamed.Insert(i, refColumnName);
                                   
                                }
								else
								{
									string refRowString = Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(rowIndex + 1 + val);
									out_Renamed.Remove(i, j - i + 1);
                                    out_Renamed.Insert(i, refRowString);
                                }

                                break;
							}	//if
							else 
							{
									break;
							}
						}	//for
					}	//if
				}	//if
			}	//for

			return out_Renamed.ToString();
		}

		/// <summary>
		/// Expands {n}, {n:m}, {AA} and {AA:AC} into ranges from startRow to endRow. Numeric fields
		/// are column offsets from startColumn. Returns null when a '{' is never closed. With
		/// isVertical false, brace fields are dropped from the output.
		/// </summary>
		internal static string ProcessSubtotalFormula(string formula, bool isVertical,
			int startRow, int startColumn, int endRow, int endColumn)
		{
			char[] cs = formula.ToCharArray();
            if (isVertical)
            {
                // The rows are made 1-based only for vertical output, the only mode that writes
                // ranges; with startRow 1, endRow 4 and startColumn 0, "{2}" becomes the column-2
                // name plus "2:" and the same name plus "5".
                startRow++;
                endRow++;
            }
			StringBuilder sb = new StringBuilder(cs.Length);
			for (int i = 0; i < cs.Length; i++)
			{
				char c = cs[i];
				if (c == '{')
				{
                    int fieldStart = i;
					int sep = -1;
					bool isNum = false;
					i++;
					for (; i < cs.Length; i++)
					{
						c = cs[i];
						if (c == '}') break;
						if (c == ':')
						{
							sep = i;
						}
						else if(char.IsDigit(c)) 
						{
							isNum = true;
						}
					}
					if (i == cs.Length) return null; 

					if (isVertical)
					{
						if (isNum)
						{
							if (sep != -1)
							{
								//{3:5}
								int col = Aspose.Cells.Internal.Porting.PalFormatter.ParseInt(formula.Substring(fieldStart + 1, sep - fieldStart - 1));
								int colIndex = startColumn + col;
								CellsHelper.ColumnIndexToName(sb, colIndex);
								sb.Append((startRow).ToString());
								sb.Append(':');

								col = Aspose.Cells.Internal.Porting.PalFormatter.ParseInt(formula.Substring(sep + 1, i - sep - 1));
								colIndex = startColumn + col;
								CellsHelper.ColumnIndexToName(sb, colIndex);
								sb.Append((endRow).ToString());
							}
							else
							{
								//{3}
								int col = Aspose.Cells.Internal.Porting.PalFormatter.ParseInt(formula.Substring(fieldStart + 1, i - fieldStart - 1));
								int colIndex = startColumn + col;
								CellsHelper.ColumnIndexToName(sb, colIndex);
								sb.Append((startRow).ToString());
								sb.Append(':');
								CellsHelper.ColumnIndexToName(sb, colIndex);
								sb.Append((endRow).ToString());
							}
						}
						else
						{
							if (sep != -1)
							{
								//{AA:AC}
								sb.Append(cs, fieldStart + 1, sep - fieldStart - 1);
								sb.Append((startRow).ToString());
								sb.Append(':');
								sb.Append(cs, sep + 1, i - sep - 1);
								sb.Append((endRow).ToString());
							}
							else
							{
								//{AA}
								sb.Append(cs, fieldStart + 1, i - fieldStart - 1);
								sb.Append((startRow).ToString());
								sb.Append(':');
								sb.Append(cs, fieldStart + 1, i - fieldStart - 1);
								sb.Append((endRow).ToString());
							}
						}
					}
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

	}

	/// <summary>
	/// Represents the smart subtotal information
	/// </summary>
	internal class SmartSubtotalInfo
	{
		internal string Label;
		internal int LabelPosition = -1;
		internal int LabelStyle = -255;
		internal bool RangeBorder;
		internal int MergeColumnCount = 0;
	}
		
}
