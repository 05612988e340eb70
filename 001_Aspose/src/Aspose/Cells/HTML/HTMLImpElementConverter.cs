/*
 * Turns XML nodes from an HTML import into workbook settings: built-in and custom document
 * properties, a picture's image stream and placement flags from a shape, and the areas and rules
 * of a conditional format. Every entry point walks the children of the given node and skips
 * non-element nodes at the top level. Apart from custom properties, each dispatches on the child's
 * local name and ignores names it doesn't know. An image file is read from disk only when it
 * exists inside the picture folder; otherwise the stream provider is asked. Conditional formats
 * take two steps: the Format Style text is split into a key/value table, then each key is applied
 * to the new FormatCondition.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using Aspose.Cells.Drawing;
using Aspose.Cells.Xml;
using Aspose.Cells.Properties;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.HTML;
using Aspose.Cells.SSML;

namespace Aspose.Cells.HTML
{
	internal class HTMLImpElementConverter
	{
		/// <summary>
		/// 处理文档属性
		/// </summary>
		/// <param name="xmlNode"></param>
		/// <param name="builtInProperties"></param>
		public static void InterpreteBuiltInProperties(
			XmlNode xmlNode, 
			BuiltInDocumentPropertyCollection builtInProperties)
		{
			// Only these eight names are read. LastAuthor fills Author and Description fills
			// Comments, and a repeated name keeps its last text.
			for (XmlNode cnode = xmlNode.FirstChild; cnode != null; cnode = cnode.NextSibling)
			{
				if (cnode.NodeType != XmlNodeType.Element)
					continue;
				XmlElement ele = (XmlElement) cnode;
				string strText = ele.InnerText;
				string local = ele.LocalName;
				switch (local)
				{
					case "Subject":
						builtInProperties.Subject = strText;
						break;
					case "LastAuthor":
						builtInProperties.Author = strText;
						break ;
					case "Keywords":
						builtInProperties.Keywords = strText;
						break ;
					case "Description":
						builtInProperties.Comments = strText;
						break ;
					case "Category":
						builtInProperties.Category = strText;
						break ;
					case "Manager":
						builtInProperties.Manager = strText;
						break ;
					case "Company":
						builtInProperties.Company = strText;
						break ;
					case "Version":
						builtInProperties.Version = strText;
						break ;
				}

			}
		}

		/// <summary>
		/// 启动解析
		/// </summary>
		static internal void ProcessShapeTagChildNodes(XmlElement ele, HTMLImpPicEntity pic, string picDir,
													   IStreamProvider streamProvider)
		{
			for (XmlNode cnode = ele.FirstChild; cnode != null; cnode = cnode.NextSibling)
			{
				if (cnode.NodeType != XmlNodeType.Element)
					continue;
				XmlElement chele = (XmlElement) cnode;

				if (cnode.LocalName == "imagedata")
				{
					// src is joined to picDir by plain concatenation, so picDir carries its own
					// trailing separator or file-name prefix.
					string path = chele.GetAttribute("src");
					pic.PicPath = picDir + path;
					// When the file is missing or resolves outside the picture folder, the
					// provider gets both the raw src and the joined path. If it returns no stream,
					// PicStream is left unchanged.
					if (!File.Exists(pic.PicPath) || !IsWithinFolder(picDir, pic.PicPath))
					{
						StreamProviderOptions provideStreamOpts = new StreamProviderOptions();
						provideStreamOpts.defaultPath = path;
						provideStreamOpts.customPath = pic.PicPath;
						streamProvider.InitStream(provideStreamOpts);
						Stream stream = provideStreamOpts.ResultStream;
						if(stream!=null)
						{
							pic.isMht = streamProvider is StreamProviderZip;
							pic.PicStream = stream;
						}
						continue;
					}
					// The opened FileStream is stored on pic and not closed here.
					FileStream filestream = File.OpenRead(pic.PicPath);
					pic.PicStream = filestream;
					continue;
				}

				if (cnode.LocalName == "ClientData")
				{
					ProcessClientDataTagChildNodes(chele, pic);
					continue;
				}
			}

		}

		/// <summary>
		/// 判断文件路径是否位于图片目录之内。
		/// </summary>
		static private bool IsWithinFolder(string folder, string filePath)
		{
			// A folder without a trailing separator is treated as a path prefix, so its parent
			// directory becomes the base. For example, "C:\doc\page_files" gives base "C:\doc\",
			// while "C:\doc\page_files\" stays as it is. An empty folder means the current
			// directory.
			try
			{
				string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
				if (!string.IsNullOrEmpty(folder) && !folder.EndsWith("/") && !folder.EndsWith("\\"))
				{
					baseFull = Path.GetDirectoryName(baseFull) ?? baseFull;
				}
				// The trailing separator keeps "C:\doc2\x.png" from matching base "C:\doc"; the
				// prefix test below ignores case.
				if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
				{
					baseFull += Path.DirectorySeparatorChar;
				}
				string full = Path.GetFullPath(filePath);
				return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				// Any path error counts as outside, which sends the caller to the stream provider.
				return false;
			}
		}

		/// <summary>
		///  启动ClientData标签内部的解析
		/// </summary>
		static private void ProcessClientDataTagChildNodes(XmlElement ele, HTMLImpPicEntity pic)
		{
			// Tags are applied in document order. MoveWithCells sets FreeFloating and
			// SizeWithCells never overrides it, so any MoveWithCells yields FreeFloating whatever
			// the order. SizeWithCells alone yields Move unless MoveAndSize was already set.
			for (XmlNode cnode = ele.FirstChild; cnode != null; cnode = cnode.NextSibling)
			{
				if (cnode.NodeType != XmlNodeType.Element)
					continue;

				switch (cnode.LocalName)
				{
						// Free Floating
						case "MoveWithCells":
						pic.Placement = PlacementType.FreeFloating;
						break;

						// 大小随单元格改变
						// Move
						case "SizeWithCells":
						// SizeWithCells never changes a placement already set to MoveAndSize or FreeFloating.
						if (pic.Placement != PlacementType.MoveAndSize && pic.Placement != PlacementType.FreeFloating)
							pic.Placement = PlacementType.Move;

						break;
						// 是否 锁定图片
						case "Locked":
						// bool.Parse accepts only "True" or "False" in any case, with surrounding
						// spaces; any other text, including an empty element, throws
						// FormatException out of this method.
						pic.IsLocked = bool.Parse(cnode.InnerText);
						break;
						// 是否打印
						case "PrintObject":
						pic.IsPrintable = bool.Parse(cnode.InnerText);
						break;
						// CF and AutoPict are recognized, but nothing from them is used.
						case "CF":
						break;
						case "AutoPict":
						break;

				}
			}
		}

		/// <summary>
		/// 删除字符串中的空白字符。
		/// </summary>
		/// <param name="str">待处理的字符串</param>
		/// <returns>处理后的字符串。</returns>
		static public string DelSapce(string str)
		{
			// Only tab, LF, CR and the ASCII space are removed; other whitespace stays.
			return str.Replace("\t","").Replace("\n", "").Replace("\r", "").Replace(" ", "");
		}

		/// <summary>
		///  解析条件格式
		/// </summary>
		static internal void ParseConditionalFormatting(XmlElement condition, FormatConditionCollection fcc, Worksheet currentSheet)
		{
			// Every Range child adds areas and every Condition child adds one rule, all to the
			// same collection.
			for (XmlNode cnode = condition.FirstChild; cnode != null; cnode = cnode.NextSibling)
			{
				if (cnode.NodeType != XmlNodeType.Element)
					continue;
				switch (cnode.LocalName)
				{
						// 区域
						case "Range":
						string areastr = cnode.InnerText;
						// Range text is a comma list. Items containing '$' go through the sheet's
						// CreateRange, others through GetCellAreaByName. For a range with FirstRow
						// 0, RowCount 3, FirstColumn 1 and ColumnCount 2, the area is rows 0–2 and
						// columns 1–2.
						string[] areas = areastr.Split(',');
						foreach (string parea in areas)
						{
							string area = parea;
							CellArea ca;
							if (area.IndexOf('$') != -1)
							{
								Range rng = currentSheet.Cells.CreateRange(area);
								ca = CellArea.CreateCellArea(rng.FirstRow, rng.FirstColumn, rng.FirstRow + rng.RowCount - 1, rng.FirstColumn + rng.ColumnCount - 1);
							}
							else
							{
								ca = CellArea.GetCellAreaByName(area.Trim(), true);
							}

							fcc.AddArea(ca);
						}
						break;

						// 条件类型
						case "Condition":
						string qualifier = "";
						OperatorType op = OperatorType.None;
						FormatConditionType fct = FormatConditionType.CellValue;
						string val1Str = "";
						string val2Str = "";
						string fmtStyle = "";
						Hashtable styleMap = new Hashtable();

						XmlNode dataBar = null;

						// 条件类型标签的子标签
						XmlNode cnode2 = cnode.FirstChild;
						// This loop also visits text and comment nodes, but their local names,
						// such as "#text", match no case.
						while (cnode2 != null)
						{
							switch (cnode2.LocalName)
							{
									// 符号
									case "Qualifier":
									qualifier = cnode2.InnerText;
									break;

									// 值1
									case "Value1": 
									val1Str = cnode2.InnerText;
									// Non-empty values become formulas with a leading '='.
									if (!string.IsNullOrEmpty(val1Str))
									   val1Str = "=" + HTMLUtil.SwapStringWithSpaceReverse(val1Str);
									break;

									// 值2
									case "Value2": 
									val2Str = cnode2.InnerText;
									if (!string.IsNullOrEmpty(val2Str))
										val2Str = "=" + HTMLUtil.SwapStringWithSpaceReverse(val2Str);
									break;

									// 格式
									case "Format": 
									fmtStyle = (cnode2 as XmlElement).GetAttribute("Style");
									ParseConditionalFormatStyle(fmtStyle, styleMap);
									break;

									// 长度条
									case "Databar":
									dataBar = cnode2;
									break;

							}
							cnode2 = cnode2.NextSibling;
						}

						// No qualifier means a formula rule; with a qualifier, its text is mapped
						// to an operator. A Databar child then overrides the type but keeps the
						// operator found.
						if (string.IsNullOrEmpty(qualifier.Trim()))
						{
							fct = FormatConditionType.Expression;
							op = OperatorType.None;
						}
						else
						{
							op = SSMLUtil.QualifierFromString(qualifier);
							fct = FormatConditionType.CellValue;
						}
						if (dataBar != null)
						{
							fct=FormatConditionType.DataBar;
						}
						
						// The style is applied once the condition exists; styleMap stays empty
						// when no Format child was seen.
						int index = fcc.AddCondition(fct, op, val1Str, val2Str);
						FormatCondition fc = fcc[index];
						SetConditionalFormat(styleMap, fc);

						if(dataBar!=null)
						{
							for(XmlNode tempNode = dataBar.FirstChild;tempNode!=null;tempNode=tempNode.NextSibling)
							{
								switch(tempNode.LocalName)
								{
										case "ShowValue":
										// Only the exact text "1" turns ShowValue on.
										fc.DataBar.ShowValue = "1" == tempNode.InnerText;
										break;
										case "Direction":
										// Direction, FillType and Color are set only when the text
										// passes NumberHelper.IsNumber; otherwise their defaults
										// stay.
										if(NumberHelper.IsNumber(tempNode.InnerText))
										fc.DataBar.Direction = (TextDirectionType)PalFormatter.ParseInt(tempNode.InnerText);
										break;
										case "Max":
										{
											float val;
											// Max and Min keep their defaults when the text
											// doesn't parse as a float.
											if(Aspose.Cells.Internal.Porting.PalFormatter.ParseFloat(tempNode.InnerText,out val))
											 fc.DataBar.MaxCfvo.SetDoubleValue(val);
										}
										break;
										case "Min":
										{
											float val;
											if(Aspose.Cells.Internal.Porting.PalFormatter.ParseFloat(tempNode.InnerText,out val))
												fc.DataBar.MinCfvo.SetDoubleValue(val);
										}
										break;
										case "FillType":
										if(NumberHelper.IsNumber(tempNode.InnerText))
										fc.DataBar.BarFillType=(DataBarFillType)PalFormatter.ParseInt(tempNode.InnerText);
										break;
										case "Color":
										if(NumberHelper.IsNumber(tempNode.InnerText))
										fc.DataBar.Color = System.Drawing.Color.FromArgb(PalFormatter.ParseInt(tempNode.InnerText));
										break;
									
								}
							}
						}
						
						break;
				}
			}
		}

		/// <summary>
		/// 设置条件格式样式
		/// </summary>
		/// <param name="styleMap"></param>
		/// <param name="fc"></param>
		static private void SetConditionalFormat(Hashtable styleMap, FormatCondition fc)
		{
			// Hashtable enumeration order is not defined, so when "border" and a side key such as
			// "border-top" are both present, that side gets whichever is applied last. Bold is
			// turned on only for "700"; any other weight, such as "bold", leaves it off.
			string relval = "";
			string colorStr = "";
			string fillStyle = "";
			string bkColor = "";
			int pos = 0;
			foreach (string key in styleMap.Keys)
			{
				string val = (string) styleMap[key];
				switch (key)
				{
						case "font-style":
						fc.Style.Font.IsItalic = "italic".Equals(val);
						break;
						case "font-weight":
						fc.Style.Font.IsBold = "700".Equals(val);
						break;
						case "text-line-through":
						fc.Style.Font.IsStrikeout = "single".Equals(val);
						break;
						case "text-underline-style":
						fc.Style.Font.Underline = SSMLUtil.FontUnderlineTypeFromString(val);
						break;
						case "color":
						fc.Style.Font.Color = GetColorFromString(val);
						break;
						// A border value splits at its last space into line style and color: "thin
						// solid #FF0000" gives "thin solid" and "#FF0000". With no space, the
						// whole text is the style and the color is black. Any "none" gives style
						// none in black.
						case "border-top":
						if (-1 == val.ToLower().IndexOf("none"))
						{
							pos = val.LastIndexOf(' ');
							colorStr = pos == -1 ? "#000000" : val.Substring(pos).Trim();
							relval = pos == -1 ? val.Trim() : val.Substring(0, val.Length - colorStr.Length).Trim();
						}
						else
						{
							colorStr = "#000000";
							relval = "none";
						}
						fc.Style.Borders[BorderType.TopBorder].LineStyle = SSMLUtil.GetBordeLineType(relval);
						fc.Style.Borders[BorderType.TopBorder].Color = GetColorFromString(colorStr);
						break;
						case "border-right":
						if (-1 == val.ToLower().IndexOf("none"))
						{
							pos = val.LastIndexOf(' ');
							colorStr = pos == -1 ? "#000000" : val.Substring(pos).Trim();
							relval = pos == -1 ? val.Trim() : val.Substring(0, val.Length - colorStr.Length).Trim();
						}
						else
						{
							colorStr = "#000000";
							relval = "none";
						}
						fc.Style.Borders[BorderType.RightBorder].LineStyle = SSMLUtil.GetBordeLineType(relval);
						fc.Style.Borders[BorderType.RightBorder].Color = GetColorFromString(colorStr);
						break;
						case "border-bottom":
						if (-1 == val.ToLower().IndexOf("none"))
						{
							pos = val.LastIndexOf(' ');
							colorStr = pos == -1 ? "#000000" : val.Substring(pos).Trim();
							relval = pos == -1 ? val.Trim() : val.Substring(0, val.Length - colorStr.Length).Trim();
						}
						else
						{
							colorStr = "#000000";
							relval = "none";
						}
						fc.Style.Borders[BorderType.BottomBorder].LineStyle = SSMLUtil.GetBordeLineType(relval);
						fc.Style.Borders[BorderType.BottomBorder].Color = GetColorFromString(colorStr);
						break;
						case "border-left":
						if (-1 == val.ToLower().IndexOf("none"))
						{
							pos = val.LastIndexOf(' ');
							colorStr = pos == -1 ? "#000000" : val.Substring(pos).Trim();
							relval = pos == -1 ? val.Trim() : val.Substring(0, val.Length - colorStr.Length).Trim();
						}
						else
						{
							colorStr = "#000000";
							relval = "none";
						}
						fc.Style.Borders[BorderType.LeftBorder].LineStyle = SSMLUtil.GetBordeLineType(relval);
						fc.Style.Borders[BorderType.LeftBorder].Color = GetColorFromString(colorStr);
						break;
						// The same split is applied to all four sides.
						case "border":
						if (-1 == val.ToLower().IndexOf("none"))
						{
							pos = val.LastIndexOf(' ');
							colorStr = pos == -1 ? "#000000" : val.Substring(pos).Trim();
							relval = pos == -1 ? val.Trim() : val.Substring(0, val.Length - colorStr.Length).Trim();
						}
						else
						{
							colorStr = "#000000";
							relval = "none";
						}
						fc.Style.Borders[BorderType.TopBorder].LineStyle = SSMLUtil.GetBordeLineType(relval);
						fc.Style.Borders[BorderType.TopBorder].Color = GetColorFromString(colorStr);

						fc.Style.Borders[BorderType.RightBorder].LineStyle = SSMLUtil.GetBordeLineType(relval);
						fc.Style.Borders[BorderType.RightBorder].Color = GetColorFromString(colorStr);

						fc.Style.Borders[BorderType.BottomBorder].LineStyle = SSMLUtil.GetBordeLineType(relval);
						fc.Style.Borders[BorderType.BottomBorder].Color = GetColorFromString(colorStr);

						fc.Style.Borders[BorderType.LeftBorder].LineStyle = SSMLUtil.GetBordeLineType(relval);
						fc.Style.Borders[BorderType.LeftBorder].Color = GetColorFromString(colorStr);
						break;
						case "background":
						fc.Style.BackgroundColor = GetColorFromString(val);
						break;
						case "mso-pattern":
						// "auto" or a single word clears the pattern and sets a black foreground.
						// Otherwise the last word is the pattern and the rest is the color:
						// "#FFFF00 gray-50" gives pattern "gray-50" and foreground #FFFF00.
						pos = val.LastIndexOf(' ');
						if (-1 == pos || "auto".Equals(val))
						{
							fc.Style.Pattern = BackgroundType.None;
							fc.Style.ForegroundColor = System.Drawing.Color.Black;
						}
						else if (-1 != pos)
						{
							fillStyle = val.Substring(pos).Trim();
							bkColor = val.Substring(0, val.Length - fillStyle.Length).Trim();
							fc.Style.Pattern = SSMLUtil.GetPatternStyleFromStr(fillStyle);
							fc.Style.ForegroundColor = GetColorFromString(bkColor);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Any '#' selects hex parsing with every '#' removed; otherwise the text is looked up as a
		/// preset color name.
		/// </summary>
		static private System.Drawing.Color GetColorFromString(string colorStr)
		{
			System.Drawing.Color retVal = System.Drawing.Color.Black;
			if (-1 != colorStr.IndexOf('#'))
				retVal = OpenXML.OpenXMLUtil.SysColorFromARGBHexStr(colorStr.Replace("#", ""));
			else
				retVal = OpenXML.OpenXMLUtil.SysColorFromPresetColorStr(colorStr);
			return retVal;
		}

		/// <summary>
		/// The table is cleared first, so when one Condition has several Format children, only the
		/// last one's style is applied. Each ';' part splits on ':', and only the text between the
		/// first and second ':' is kept; empty parts and parts without ':' are skipped. For
		/// example, "color:red; font-weight:700" yields color=red and font-weight=700.
		/// </summary>
		static private void ParseConditionalFormatStyle(string style, Hashtable table)
		{
			style = style.Trim();
			table.Clear();
			string[] strs = style.Split(';');
			string[] kv = null;

			for (int i = 0; i < strs.Length; i++)
			{
				strs[i] = strs[i].Trim();
				if (string.IsNullOrEmpty(strs[i]))
					continue;
				kv = strs[i].Split(':');
				kv[0] = kv[0].Trim();
				if (string.IsNullOrEmpty(kv[0]) || kv.Length < 2)
					continue;
				// A key repeated within one style keeps its last value.
				table[kv[0]] = kv[1].Trim();
			}
		}

		/// <summary>
		/// 读取属性并加入Excel属性集。
		/// </summary>
		/// <param name="xmlNode">属性节点</param>
		/// <param name="customDocumentProperties">文档属性集合</param>
		[JavaThrows(true)]
		public static void InterpreteCustomProperties(XmlNode xmlNode, CustomDocumentPropertyCollection customDocumentProperties)
		{
			// Each element child becomes one property, named by its local name and typed by its
			// dt:dt attribute; a missing or unlisted type adds nothing.
			for (XmlNode cnode = xmlNode.FirstChild; cnode != null; cnode = cnode.NextSibling)
			{
				if (cnode.NodeType != XmlNodeType.Element)
					continue;

				XmlElement ele = (XmlElement) cnode;

				// 属性名称
				string name = ele.LocalName;
				// 属性值
				string strText = ele.InnerText;
				// 类型
				string strType = ele.GetAttribute("dt:dt");

				AddCustomProperty(name, strText, strType, customDocumentProperties);
			}
		}

		/// <summary>
		/// 向Excel的文档属性集合添加内容。
		/// </summary>
		/// <param name="strName"></param>
		/// <param name="strText"></param>
		/// <param name="strType"></param>
		/// <param name="customProperties"></param>
		[JavaThrows(true)]
		static private void AddCustomProperty(string strName, string strText, string strType, CustomDocumentPropertyCollection customProperties)
		{
			// Name可能是编码过的，先解码
			strName = DecodeString(strName);

			// "dateTime.tz" is read as UTC, and "boolean" is true only for the text "1".
			switch (strType)
			{
				case "dateTime.tz":
					customProperties.Add(strName, PalDateTimeUtil.ParseUTC(strText));
					break;
				case "boolean":
					customProperties.Add(strName, strText.Equals("1"));
					break;
				case "float":
					double d = HTMLUtil.toDouble(strText);
					customProperties.Add(strName, d);
					break;
				case "string":
					customProperties.Add(strName, strText);
					break;
			}
		}

		/// <summary>
		/// 剔除从网页转换过来的Excel文档属性中HTML属性值中许多特有的字符"_x000D_"。
		/// </summary>
		/// <param name="s">待修改的字符</param>
		/// <returns></returns>
		private static string DecodeString(string s) {
			// Drops a leading "o:" prefix and turns each _xHHHH_ escape into the character with
			// that hex code: "My_x0020_Name" gives "My Name". Sequences whose four middle
			// characters aren't all hex digits are copied unchanged.
			StringBuilder sb = new StringBuilder();

			if (s.StartsWith("o:")) {
				s = s.Substring(2);
			}
			
			int len = s.Length;
			for (int i = 0; i < len; i++) {
				char c = s[i];
				// The test i + 6 < len makes sure the closing '_' at i + 6 exists before it is
				// indexed.
				if (c == '_' && i + 6 < len && s[i + 1] == 'x' && s[i + 6] == '_') 
				{
					bool hexFound = true;
					StringBuilder heX = new StringBuilder();
					for (int j = i + 2; j < i + 6; j++) 
					{
						char cc = s[j];
						if (!IsHexChar(cc)) 
						{
							hexFound = false;
							break;
						}
						heX.Append(s[j]);
					}
					if (hexFound) {
						// Four hex digits give at most 65535, so the cast to char can't overflow.
						int x = Convert.ToInt32(heX.ToString(), 16);
						char cX = (char) x;
						sb.Append(cX);
						// Together with the loop's i++, this consumes all seven characters from
						// the first '_' to the last.
						i += 6;
					}
					else 
					{
						sb.Append(c);
					}
				}
				else 
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		static private bool IsHexChar(char c)
		{
			// Only ASCII hex digits count, in either case.
			if ((c >= '0' && c <= '9') ||
				(c >= 'a' && c <= 'f') ||
				(c >= 'A' && c <= 'F')) {
				return true;
			}
			else {
				return false;
			}
		}

	}
}
