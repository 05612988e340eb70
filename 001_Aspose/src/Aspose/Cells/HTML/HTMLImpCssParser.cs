/*
 * Splits CSS text into selector elements with their property lists, then folds in inherited
 * properties named by mso-style-parent. A source is set first from a stream or a string. ParseCss
 * then calls ParseElementName for each selector, and ParseAttributeName and ParseAttributeValue
 * for each property. All of them read through Advance, which moves the shared CurrChar one
 * character along the shared reader. After the loop, AddParentList merges parent properties into
 * each child element. Elements build up in one list that ParseCss returns, so parsing twice with
 * one instance appends to the earlier result.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.Drawing;
using Aspose.Cells.Xml;
using Aspose.Cells.Properties;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.HTML;
using Aspose.Cells.SSML;

namespace Aspose.Cells.HTML {
	/// <summary>
	/// 解析css
	/// </summary>
	internal class HTMLImpCssParser {
		/// <summary>
		/// 存储分解后的元素
		/// </summary>
		private ArrayList _elements;
		/// <summary>
		/// 输入流
		/// </summary>
		private TextReader _reader;

		/// <summary>
		/// 当前字符
		/// </summary>
		private char _currChar;

		/// <summary>
		/// 当前字符
		/// </summary>
		public char CurrChar {
			get {
				return _currChar;
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public HTMLImpCssParser() {
			_elements = new ArrayList();
		}

		/// <summary>
		/// 设置数据流
		/// </summary>
		/// <param name="stream">输入流</param>
		/// <param name="encoding">输入流编码格式</param>
		public void SetSource(Stream stream, Encoding encoding) {

			this._reader = new StreamReader(stream, encoding);
		}

		/// <summary>
		/// 设置数据字符串
		/// </summary>
		/// <param name="str"></param>
		public void SetSource(string str) {
			this._reader = new StringReader(str);
		}

		private string ParseElementName() {
			//用于拼接elementName
			StringBuilder sb = new StringBuilder();
			DelSpace();
			while (!Eof()) {
				if (CurrChar == '/') {
					Advance();
					if (CurrChar == '*') {
						Advance();
						while (!Eof()) {
							if (CurrChar == '*') {
								Advance();
								if (CurrChar == '/') {
									Advance();
									break;
								} else {
									Advance();
								}
							} else {
								Advance();
							}
						}
					}
				} else if (CurrChar == '.') {
					if (sb.ToString().Trim().Length > 0) {
						sb.Append(CurrChar);
					}
					Advance();
				} else if (CurrChar == 0 || CurrChar == '\r' ||
						   CurrChar == '\n' || CurrChar == '\t') {
					// This branch also covers the '\0' that CurrChar holds before anything is
					// read, so the first call starts on real input.
					Advance();
				} else if (CurrChar == '{') {
					Advance();
					break;
				} else {
					sb.Append(CurrChar);
					Advance();
				}
			}
			DelSpace();
			string trim = sb.ToString().Trim();
			if (trim.IndexOf(' ') != -1) {
				if (trim.IndexOf(',') != -1) {
					// handle ","
					// p,  span,  div => p,span,div
					string[] conmmas = trim.Split(',');
					trim = "";
					int len = conmmas.Length - 1;
					for (int i = 0; i < len; i++) {
						trim += conmmas[i].Trim() + ",";
					}
					trim += conmmas[len].Trim();
				}
				string[] spaces = trim.Split(' ');
				trim = "";
				int length = spaces.Length - 1;
				for (int i = 0; i < length; i++) {
					trim += spaces[i].Trim() + "%";
				}
				trim += spaces[length].Trim();
			}

			return trim;
		}

		/// <summary>
		/// 启动解析
		/// </summary>
		public ArrayList ParseCss() {
			while (false == Eof()) {
				string elementName = ParseElementName();

				// An empty name means no more selectors were found, which ends parsing.
				if (string.IsNullOrEmpty(elementName)) {
					break;
				}
				// ParseElementName stops just past '{' and skips spaces, so '}' here is an empty
				// block such as "a { }". It is consumed and no element is made.
				if (CurrChar == '}') {
					Advance();
					continue;
				}
				HTMLImpCssElement element = new HTMLImpCssElement(elementName);

				string attrName = ParseAttributeName();
				// Each pass takes one name:value pair; a null name or value ends the element.
				for (string attrValue = attrName == null ? null : ParseAttributeValue(); attrName != null && attrValue != null; attrValue = ParseAttributeValue()) {
					// A value holding ';' carries further declarations from the same line, because
					// ParseAttributeValue keeps a ';' that is not followed by whitespace or '}'.
					// For "color:red;font-weight:700", the value "red;font-weight:700" becomes
					// color=red and font-weight=700. mso-number-format values are kept whole.
					if (attrName.ToLower().IndexOf("mso-number-format") == -1 && attrValue.IndexOf(';') != -1) {
						if (-1 == attrValue.IndexOf(':')) {
							element.AddAttribute(attrName, attrValue);
						} else {
							string[] attr = attrValue.Split(';');
							//如果是图片属性data:image，不要根据; :分割。分割后图片显示不正确
							if (attr.Length == 2 && attr[0].Contains("data:")) {
								element.AddAttribute(attrName, attrValue);
							} else {
								element.AddAttribute(attrName, attr[0]);
								for (int i = 1; i < attr.Length; i++) {
									// Parts without ':' are dropped; the split is at the first
									// ':', so any later ':' stays in the value.
									int index = attr[i].IndexOf(':');
									if (-1 == index) {
										continue;
									}
									string rval = attr[i].Substring(index + 1);
									string lval = attr[i].Substring(0, attr[i].Length - rval.Length - 1);
									element.AddAttribute(lval.Trim(), rval.Trim());
								}
							}
						}
					} else {
						// "!important" and everything after it are cut off only on this branch;
						// values split above keep that text.
						string val = attrValue;
						int pos = val.IndexOf("!important");
						if (pos != -1) {
							val = val.Substring(0, pos).Trim();
						}
						element.AddAttribute(attrName, val);
					}
					// If '}' follows the value, it is consumed here so the next ParseElementName
					// starts after the block.
					DelSpace();
					if (CurrChar == '}') {
						Advance();
						break;
					}
					attrName = ParseAttributeName();
					if (attrName == null) {
						break;
					}
				}
				// An element is kept even when it has no properties.
				_elements.Add(element);
			}
			// Merging runs once, after all elements are read, so a parent rule may appear after
			// its child in the CSS.
			AddParentList();
			return _elements;
		}

		/// <summary>
		/// 抛去空白字符
		/// </summary>
		public void DelSpace() {
			while (true) {
				if (Eof()) {
					break;
				}
				if (!HTMLUtil.IsSpace(this.CurrChar)) {
					break;
				}
				Advance();
			}
		}

		/// <summary>
		/// 尾判断
		/// </summary>
		/// <returns></returns>
		public bool Eof() {
			// Peeks at the next unread character, so this is true while CurrChar still holds the
			// last character read. _reader must be set by SetSource before any parsing.
			return this._reader.Peek() == -1;
		}

		/// <summary>
		/// 获取属性名
		/// </summary>
		/// <returns></returns>
		public string ParseAttributeName() {
			//用于拼接attributeName
			StringBuilder sb = new StringBuilder();
			//去掉空格
			DelSpace();
			// Collects characters up to a ':', which it consumes, skipping comments and CR, LF,
			// tab and NUL. It returns null for an empty name, or when a comment is followed by
			// '}', which it consumes.
			while (!Eof()) {

				if (CurrChar == '/') {
					Advance();
					if (CurrChar == '*') {
						Advance();
						while (!Eof()) {
							if (CurrChar == '*') {
								Advance();
								if (CurrChar == '/') {
									Advance();
									break;
								} else
									Advance();
							} else
								Advance();
						}
						// A comment that ends the block leaves '}' next; consuming it and
						// returning null tells ParseCss that the element is done.
						DelSpace();
						if (CurrChar == '}') {
							Advance();
							return null;
						}

					}
					continue;
				}
				if (CurrChar == ':') {
					Advance();
					break;
				}
				if (CurrChar != 0 && CurrChar != '\r'
					&& CurrChar != '\n' && CurrChar != '\t') {
					sb.Append(CurrChar);
					Advance();
				}
				else {
					Advance();
				}
			}
			//去掉空格
			DelSpace();
			if (sb.Length == 0) {
				return null;
			}
			return sb.ToString().Trim();
		}

		/// <summary>
		/// 获取属性值，可处理Excel支持的<code>var()</code>属性。
		/// </summary>
		/// <returns></returns>
		public string ParseAttributeValue() {
			//用于拼接attributeValue
			StringBuilder sb = new StringBuilder();
			//去掉空格
			DelSpace();
			// Set while inside var(...). There a line break is skipped rather than ending the
			// value, and tab or '}' don't end it either.
			bool varAttr = false;
			bool commaFound = false;
			StringBuilder varSb = new StringBuilder();
			while (!Eof()) {
				// A '/' that doesn't open a comment is kept, and the character after it is handled
				// on the next pass.
				if (CurrChar == '/') {
					Advance();
					if (CurrChar == '*') {
						Advance();
						while (!Eof()) {
							if (CurrChar == '*') {
								Advance();
								if (CurrChar == '/') {
									Advance();
									break;
								} else
									Advance();
							} else
								Advance();
						}
						//判断下一个字符如果是'}'则返回null值。
						DelSpace();
						if (CurrChar == '}') {
							Advance();
							return null;
						}

					} else {
						sb.Append('/');
					}
					continue;
				}
				if (varAttr) {
					if (CurrChar == '\n' || CurrChar == '\r') {
						Advance();
						continue;
					}
					if (CurrChar == ')') {
						varAttr = false;
						commaFound = false;
						varSb.Remove(0, varSb.Length);
					} else if (CurrChar == ',') {
						commaFound = true;
					} else if (commaFound) {
						varSb.Append(CurrChar);
					}
				} else if (CurrChar == 'v' && this._reader.Peek() == 'a') {
					Advance();
					if (this._reader.Peek() == 'r') {
						Advance();
						if (this._reader.Peek() == '(') {
							Advance();
							sb.Append("var(");
							varAttr = true;
							Advance();
							continue;
						}
						sb.Append("va");
						continue;
					}
					sb.Append("v");
				} else if (CurrChar == '\n' || CurrChar == '\r' || CurrChar == '\t' || CurrChar == '}') {
					break;
				}
				// A ';' followed by whitespace or '}' ends the declaration and is consumed.
				// Otherwise ';' and the next character both stay in the value. Spaces elsewhere
				// are kept, as in "1px solid black".
				if (CurrChar == ';') {
					Advance();
					if (CurrChar != '\n' && CurrChar != '\r' && CurrChar != '\t' && CurrChar != '}' && CurrChar != ' ') {
						sb.Append(';');
					}
					else
					{
						break;
					}
				}
				sb.Append(CurrChar);
				Advance();

			}
			//去掉空格
			DelSpace();
			//处理返回。
			if (sb.Length != 0) {
				// Trimmed text, or null when nothing was collected.
				return sb.ToString().Trim();
			}
			return null;
		}

		public void ReadChar() {
			this._currChar = (char)this._reader.Read();
		}

		public void Advance() {
			ReadChar();
		}


		/// <summary>
		/// 返回strName对应element的属性集合，如果未找到返回null
		/// </summary>
		/// <param name="strName"></param>
		/// <returns></returns>
		List<HTMLImpAttribute> GetListFromName(string strName) {
			// The first element with exactly this name wins; the match is case-sensitive.
			foreach (HTMLImpCssElement element in _elements) {
				if (element.ElementName.Equals(strName)) {
					return element.List;
				}
			}
			return null;
		}

		/// <summary>
		/// 合并每一个Element的属性集合
		/// </summary>
		public void AddParentList() {
			// Elements are handled in list order, and each merge copies the parent's list as it
			// stands then. A grandparent's properties therefore reach a child only if the parent
			// was merged earlier.
			foreach (HTMLImpCssElement element in _elements) {
				// Iterates a copy because matching attributes are removed from element.List inside
				// the loop.
				ArrayList shadow = new ArrayList(element.List);
				foreach (HTMLImpAttribute attribute in shadow) {
					if (attribute.Name.Equals("mso-style-parent")) {
						element.List.Remove(attribute);
						List<HTMLImpAttribute> parentList = null;
						// On any element but td, "style0" inherits from the "td" rule rather than
						// a rule named "style0".
						if (!element.ElementName.Equals("td") && attribute.Value.Equals("style0")) {
							parentList = GetListFromName("td");
						} else {
							parentList = GetListFromName(attribute.Value);
						}
						if (parentList != null) {
							MergeStyles(element.List, parentList);
						}
					}
				}
			}
		}

		/// <summary>
		/// 合并带上父属性
		/// </summary>
		/// <param name="source"></param>
		/// <param name="data"></param>
		void MergeStyles(List<HTMLImpAttribute> source, List<HTMLImpAttribute> data) {
			// Parent attributes the child lacks are inserted before the child's own, in parent
			// order, so the child's values win. For example, parent {color, font-size} merged into
			// child {color} gives {font-size, color}.
			List<HTMLImpAttribute> temp = new List<HTMLImpAttribute>();
			foreach (HTMLImpAttribute attribue in data) {
				if (!this.IsContains(source, attribue)) {
					temp.Add(attribue);
				}
			}
			if (temp.Count > 0) {
				source.InsertRange(0, temp);
			}
		}

		/// <summary>
		/// 用来判断
		/// 父属性集合和子属性集合是否存在共同的属性
		/// 如果存在共同的属性，则遍历父属性集合的每一个属性。
		/// 将属于父属性集合但不属于子属性集合中的属性放入一个新的集合temp中。
		/// 最后将temp中的属性再加入到子属性集合的头部。
		/// 属性值，子属性优先父属性。
		/// 
		/// List:子属性集合（Source）--父属性集合（data）===》子属性集合
		/// </summary>
		/// <param name="source"></param>
		/// <param name="obj"></param>
		/// <returns></returns>
		bool IsContains(List<HTMLImpAttribute> source, HTMLImpAttribute obj) {
			// A parent's border:none counts as present whenever the child has any property whose
			// name contains "border", so it never adds to a child's side borders. Otherwise names
			// must match exactly, case-sensitive.
			if (obj.Name.ToLower().Equals("border") &&
				obj.Value.ToLower().Equals("none") &&
				IsExistBorderSettings(source)) {
				//Excel father css为none:
				//none > v:fill="f"					
				return true;
			} else {
				foreach (HTMLImpAttribute attribute in source) {
					if (attribute.Name.Equals(obj.Name)) {
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// 当属性中含有border属性，则返回true
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		bool IsExistBorderSettings(List<HTMLImpAttribute> source) {
            // Matches any name containing "border" regardless of case, such as border-left.
            foreach (HTMLImpAttribute attribute in source) {
				if (-1 != attribute.Name.ToLower().IndexOf("border")) {
					return true;
				}
			}
			return false;
		}

	}
}
