/*
 * Builds an equation node tree from an XML token stream. ReadEquationBody is the entry point. It
 * hands paragraph elements to ReadEquationParagraph and node elements to ReadEquationNode.
 * ReadEquationNode dispatches on each child's qualified name to a per-type property reader, to the
 * text-run reader, or back into itself, so each level of XML nesting becomes a level of the tree.
 * Every reader skips an empty element; otherwise it steps inside and loops over the child start
 * elements, and each branch either skips the child or hands it to a reader that moves past it. The
 * sysUsedFonts table and the font are passed down unchanged to TextBodyReader.ReadTextOptions.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Drawing.Equations;

/// <summary>
/// 解析公式
/// </summary>
internal sealed class EquationNodeParser
{
	/// <summary>
	/// Holds no fields. All parsing state lives in the reader and in the nodes passed to each
	/// method, so one instance can be reused across equations.
	/// </summary>
	internal EquationNodeParser()
	{
	}

	/// <summary>
	/// 解析公式
	/// </summary>
	/// <param name="reader">reader</param>
	/// <param name="node">节点</param>
	/// <param name="font">font 真实字体</param>
	internal void ReadEquationBody(XmlTokenReader reader, EquationNodeParagraph node, System.Collections.Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Read steps from the start tag onto its first child, so that AdvanceToStart walks the
		// children rather than the element itself. When AdvanceToStart returns false, the loop has
		// reached the closing tag and ends.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301417373))
			{
				ReadEquationParagraph(reader, node, sysUsedFonts, font);
				continue;
			}
			else if (name == StringTable.GetString(-301417405))
			{
				// The child's type comes from ParseNodeType on the element name, and its position
				// is the current child count. With two children already present, the new node gets
				// position 2. The new node then reads its own children by recursion.
				EquationNode childNode = node.CreateSubEquationNode(EquationFormulaConverter.ParseNodeType(reader.GetQualifiedName()), node.GetChildCount(), node);
				ReadEquationNode(reader, childNode, sysUsedFonts, font);
				continue;
			}

			// Any other element is skipped whole, which keeps the loop moving over siblings.
			reader.SkipElementContent();
		}
	}

	private void ReadEquationParagraph(XmlTokenReader reader, EquationNodeParagraph node, System.Collections.Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// One child kind carries paragraph settings, which ReadEq reads. The node-element kind is
		// handled exactly as in ReadEquationBody, so nodes may appear either directly in the body
		// or inside a paragraph.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301154262))
			{
				ReadEq(reader, node, font);
				continue;
			}
			else if (name == StringTable.GetString(-301417405))
			{
				EquationNode childNode = node.CreateSubEquationNode(EquationFormulaConverter.ParseNodeType(reader.GetQualifiedName()), node.GetChildCount(), node);
				ReadEquationNode(reader, childNode, sysUsedFonts, font);
				continue;
			}

			reader.SkipElementContent();
		}
	}

	private void ReadEq(XmlTokenReader reader, EquationNodeParagraph node, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Only the settings child that matches the name below is looked at. All its other children
		// and all other children of this element are skipped.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301154280))
			{
				// If the attribute is absent, Justification keeps its previous value. A second
				// matching child overwrites the first.
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.Justification = EquationFormulaConverter.ParseHorizontalJustification(val);
				}
				reader.SkipElementContent();
				continue;
			}

			reader.SkipElementContent();
		}
	}

	private void ReadEquationNode(XmlTokenReader reader, EquationNode node, System.Collections.Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Fills one node from its element's children, dispatching on each child's qualified name.
		// Property branches cast node to the concrete class they expect, so a property element
		// under a node of a different class throws InvalidCastException. Names listed as nested
		// structures recurse with a new child node. Any other name becomes an UnknowEquationNode
		// child that keeps its raw XML.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301417373))
			{
				// The cast relies on CreateSubEquationNode returning an EquationNodeParagraph for
				// EquationNodeType.EquationParagraph. The paragraph is then filled the same way as
				// a top-level one.
				EquationNodeParagraph eqNode = (EquationNodeParagraph)node.CreateSubEquationNode(EquationNodeType.EquationParagraph, node.GetChildCount(), node);
				ReadEquationParagraph(reader, eqNode, sysUsedFonts, font);
			}
			else if (name == "r")
			{
				// A run child becomes a Text node at the next position. ReadTextRun then fills
				// both its text options and its text.
				TextRunEquationNode textNode = (TextRunEquationNode)node.CreateSubEquationNode(EquationNodeType.Text, node.GetChildCount(), node);
				ReadTextRun(reader, textNode, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301154297)
				|| name == StringTable.GetString(-301154190)
				|| name == StringTable.GetString(-301154195)
				|| name == StringTable.GetString(-301154216)
				|| name == StringTable.GetString(-301154229))
			{
				// These five names add one to the node's length before ReadBaseElement runs.
				// ReadBaseElement can add more for each run-text or options child it finds. For
				// example, one such element holding two run-text children raises the length by 3.
				node.AddLength(1);
				ReadBaseElement(reader, node, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301153871))
			{
				((EquationComponentNode)node).SetFlag(1);
				// Each property branch first sets bit 1 to record that the property element was
				// present. The type-specific reader then adds higher bits for each individual
				// property it finds. Here ReadBaseElement may add bit 2.
				ReadBaseElement(reader, node, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301153795))
			{
				((FractionEquationNode)node).SetFlag(1);
				ReadFraction((FractionEquationNode)node, reader, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301153813))
			{
				((DelimiterEquationNode)node).SetFlag(1);
				ReadDelimiter((DelimiterEquationNode)node, reader, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301154234))
			{
				((NaryEquationNode)node).SetFlag(1);
				ReadNary((NaryEquationNode)node, reader, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301153875))
			{
				((RadicalEquationNode)node).SetFlag(1);
				ReadRadical((RadicalEquationNode)node, reader, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301154281))
			{
				((SubSupEquationNode)node).SetFlag(1);
				ReadSubSup((SubSupEquationNode)node, reader, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301153899))
			{
				((AccentEquationNode)node).SetFlag(1);
				ReadAccent((AccentEquationNode)node, reader, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301153895))
			{
				((BarEquationNode)node).SetFlag(1);
				ReadBar((BarEquationNode)node, reader, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301153825))
			{
				((BorderBoxEquationNode)node).SetFlag(1);
				ReadBorderBox((BorderBoxEquationNode)node, reader, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301153919))
			{
				((BoxEquationNode)node).SetFlag(1);
				ReadBox((BoxEquationNode)node, reader, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301153843))
			{
				((GroupCharacterEquationNode)node).SetFlag(1);
				ReadGroupChar((GroupCharacterEquationNode)node, reader, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301153823))
			{
				((MatrixEquationNode)node).SetFlag(1);
				ReadMatrix((MatrixEquationNode)node, reader, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301153988) || name == StringTable.GetString(-301154003))
			{
				((LimLowUppEquationNode)node).SetFlag(1);
				// Two different names share the limit reader and set the same bit, so the flag
				// does not tell them apart.
				ReadLimLowUpp((LimLowUppEquationNode)node, reader, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301154018))
			{
				((ArrayEquationNode)node).IsArray = true;
				// The array case marks IsArray instead of calling SetFlag. ReadArr reads only
				// run-text children.
				ReadArr((ArrayEquationNode)node, reader, sysUsedFonts, font);
			}
			else if (name == "d" || name == "e" || name == "f" || name == "m"
				|| name == StringTable.GetString(-301417193)
				|| name == StringTable.GetString(-301417389)
				|| name == StringTable.GetString(-301417202)
				|| name == StringTable.GetString(-301417095)
				|| name == StringTable.GetString(-301417405)
				|| name == StringTable.GetString(-301417025)
				|| name == StringTable.GetString(-301417045)
				|| name == StringTable.GetString(-301417154)
				|| name == StringTable.GetString(-301418448)
				|| name == StringTable.GetString(-301416984)
				|| name == StringTable.GetString(-301416986)
				|| name == StringTable.GetString(-301418325)
				|| name == StringTable.GetString(-301365114)
				|| name == StringTable.GetString(-301416996)
				|| name == StringTable.GetString(-301417014)
				|| name == StringTable.GetString(-301417024)
				|| name == StringTable.GetString(-301378473)
				|| name == StringTable.GetString(-301417178)
				|| name == StringTable.GetString(-301417164)
				|| name == StringTable.GetString(-301417049)
				|| name == StringTable.GetString(-301417060)
				|| name == StringTable.GetString(-301417079)
				|| name == StringTable.GetString(-301417082)
				|| name == StringTable.GetString(-301416973))
			{
				// For a nested structural element, a new child is created, typed from the element
				// name and placed at position GetChildCount(). Recursion then fills it, so deeply
				// nested input means deep recursion.
				EquationNode node2 = node.CreateSubEquationNode(EquationFormulaConverter.ParseNodeType(reader.GetQualifiedName()), node.GetChildCount(), node);
				ReadEquationNode(reader, node2, sysUsedFonts, font);
			}
			else
			{
				// An unrecognised name still becomes a child, typed by ParseNodeType and cast to
				// UnknowEquationNode. Its whole element is kept as an XML string. No skip follows,
				// so the loop relies on ToXmlString to move the reader past the element.
				UnknowEquationNode unknownNode = (UnknowEquationNode)node.CreateSubEquationNode(EquationFormulaConverter.ParseNodeType(reader.GetQualifiedName()), node.GetChildCount(), node);
				unknownNode.XmlContent = reader.ToXmlString();
			}
		}
	}

	/// <summary>
	/// 解析Text节点
	/// </summary>
	/// <param name="reader"></param>
	/// <param name="node"></param>
	/// <param name="font"></param>
	internal void ReadTextRun(XmlTokenReader reader, TextRunEquationNode node, System.Collections.Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// An options child fills the node's text options, and a content child adds text.
		// ReadTextContent calls back into this method with the same node for runs nested inside
		// content, so both methods write to one TextRunEquationNode.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301122464))
			{
				// An options element that is already at its end has nothing to read, so it is
				// skipped instead of being passed to ReadTextOptions.
				if (!TextBodyReader.IsEndOfElement(reader))
				{
					TextBodyReader.ReadTextOptions(reader, node.GetTextOptions(), sysUsedFonts, false, font);
				}
				else
				{
					reader.SkipElementContent();
				}
			}
			else if (name == StringTable.GetString(-301371552))
			{
				ReadTextContent(reader, node, sysUsedFonts, font);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadTextContent(XmlTokenReader reader, TextRunEquationNode node, System.Collections.Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// inTextMode stays on while the reader moves through the content. It is turned off around
		// each AdvanceToStart and again on exit, so the flag is off when this method returns
		// normally.
		reader.inTextMode = true;
		reader.Read();
		// The loop ends when the element ends or at end of file. A nested run element recurses into ReadTextRun on the
		// same node, which may change Text and VarType again.
		while (reader.GetNodeType() != NodeKind2.EndOfFile)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() == NodeKind2.Element)
			{
				// The name is lowercased before the comparison, so a differently cased element
				// still matches, provided the table string is itself lowercase.
				string tagName = reader.GetQualifiedName().ToLower();
				if (tagName == StringTable.GetString(-301129542))
				{
					// VarType is replaced by the attribute value, or by null when the attribute is
					// absent, before the nested run is read into this same node.
					node.VarType = reader.GetAttributeValue(StringTable.GetString(-301357884), null);
					ReadTextRun(reader, node, sysUsedFonts, font);
				}
				else
				{
					reader.SkipElementContent();
				}
			}
			else
			{
				if (reader.GetNodeType() == NodeKind2.Text)
				{
					// Text pieces are joined in order. Starting from a null Text, the pieces "a"
					// then "b" leave Text as "ab". Nothing separates the pieces, so any spacing
					// must come from the text itself.
					string text = reader.ReadValueString();
					if (node.Text != null)
					{
						node.Text += text;
					}
					else
					{
						node.Text = text;
					}
				}
				reader.inTextMode = false;
				// When no further start element follows, the content has ended and the loop stops.
				// The EndOfFile check in the loop condition stops a stream that ends early.
				bool hasMore = DocumentHelpers.AdvanceToStart(reader);
				reader.inTextMode = true;
				if (!hasMore)
				{
					break;
				}
			}
		}
		// This reset runs after both the break and the end-of-file exit, so inTextMode is cleared
		// on either path.
		reader.inTextMode = false;
	}

	private void ReadBaseElement(XmlTokenReader reader, EquationNode node, Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Reads the children of a shared component element. Each run-text or options child adds
		// one to the node's length. The third kind stores a byte ElementType.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301154297))
			{
				node.AddLength(1);
				ReadRunText(reader, node, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301122464))
			{
				node.AddLength(1);
				// Unlike in ReadTextRun, options here go to the TextOptions property and are read
				// without the end-of-element check.
				TextBodyReader.ReadTextOptions(reader, node.TextOptions, sysUsedFonts, false, font);
			}
			else if (name == StringTable.GetString(-301154040))
			{
				// Bit 2 and ElementType are set only when the attribute is present. The cast to
				// EquationComponentNode throws if the node has another class.
				string temp = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (temp != null)
				{
					((EquationComponentNode)node).SetFlag(2);
					((EquationComponentNode)node).ElementType = EnumStringConverter.ParseByte(temp);
				}
				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadRunText(XmlTokenReader reader, EquationNode node, Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Options go to node.TextOptions. Every other child is kept verbatim as an XML string and
		// appended to GetXmlItems in document order. Nothing in this class reads those strings
		// back.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301122464))
			{
				TextBodyReader.ReadTextOptions(reader, node.TextOptions, sysUsedFonts, false, font);
			}
			else
			{
				// No skip follows, so moving past the child relies on ToXmlString.
				node.GetXmlItems().Add(reader.ToXmlString());
			}
		}
	}

	private void ReadFraction(FractionEquationNode node, XmlTokenReader reader, Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Run-text children add to the length, as in the other property readers.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301154297))
			{
				node.AddLength(1);
				ReadRunText(reader, node, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301357884))
			{
				// Bit 2 is set before the attribute is checked. The bit therefore records that the
				// type element was present, even when FractionType stays unchanged because the
				// attribute is missing.
				node.SetFlag(2);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.FractionType = EquationFormulaConverter.ParseFractionType(val);
				}

				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadDelimiter(DelimiterEquationNode node, XmlTokenReader reader, Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Each recognised property element sets its own bit: 2, 4, 8, 16 or 32. The combined flag
		// shows which properties appeared; begin and end characters alone add bits 2 and 4.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301154297))
			{
				node.AddLength(1);
				ReadRunText(reader, node, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301154044))
			{
				node.SetFlag(2);
				// The three character properties take the raw attribute string, which becomes null
				// when the attribute is missing. Grow and shape instead keep their previous values
				// in that case.
				node.BeginChar = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301153929))
			{
				node.SetFlag(4);
				node.EndChar = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301159770))
			{
				node.SetFlag(8);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.NaryGrow = EquationFormulaConverter.IsTrueText(val);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301153950))
			{
				node.SetFlag(16);
				node.SeparatorChar = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301153955))
			{
				node.SetFlag(32);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.DelimiterShape = EquationFormulaConverter.ParseDelimiterShape(val);
				}
				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadNary(NaryEquationNode node, XmlTokenReader reader, Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Children are processed in document order, and the operator branch below can set
		// LimitLocation. The relative order of the operator and limit-location elements therefore
		// decides the final LimitLocation.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301154297))
			{
				node.AddLength(1);
				ReadRunText(reader, node, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301454666))
			{
				node.SetFlag(2);
				node.NaryOperator = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				// A non-integral operator forces LimitLocation to UndOvr and sets bit 8, the same
				// bit the explicit limit-location element sets. A limit-location element after the
				// operator overrides this default, while one before it is overwritten by it.
				if (!EquationFormulaConverter.IsIntegralOperator(node.NaryOperator))
				{
					node.SetFlag(8);
					node.LimitLocation = EquationLimitLocationType.UndOvr;
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301159770))
			{
				// The grow, limit-location and hide elements each set their bit (4, 8, 16, 32)
				// before reading the attribute. A missing attribute leaves the property unchanged
				// but still marks it as seen.
				node.SetFlag(4);
				string val0 = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val0 != null)
				{
					node.NaryGrow = EquationFormulaConverter.IsTrueText(val0);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301153973))
			{
				node.SetFlag(8);
				string val1 = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val1 != null)
				{
					node.LimitLocation = EquationFormulaConverter.ParseLimitLocation(val1);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301153978))
			{
				node.SetFlag(16);
				string val2 = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val2 != null)
				{
					node.IsHideSubscript = EquationFormulaConverter.IsTrueText(val2);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301152592))
			{
				node.SetFlag(32);
				string val3 = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val3 != null)
				{
					node.IsHideSuperscript = EquationFormulaConverter.IsTrueText(val3);
				}
				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadRadical(RadicalEquationNode node, XmlTokenReader reader, Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Only the hide-degree property is read, as bit 2. The bit is set even when the attribute
		// is missing and IsHideDegree keeps its value.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301154297))
			{
				node.AddLength(1);
				ReadRunText(reader, node, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301152606))
			{
				node.SetFlag(2);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.IsHideDegree = EquationFormulaConverter.IsTrueText(val);
				}

				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadSubSup(SubSupEquationNode node, XmlTokenReader reader, Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Only one property is read, IsHideType, recorded as bit 2. Run-text children add to the
		// length, and all other children are skipped.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301154297))
			{
				node.AddLength(1);
				ReadRunText(reader, node, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301152612))
			{
				node.SetFlag(2);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.IsHideType = EquationFormulaConverter.IsTrueText(val);
				}

				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadAccent(AccentEquationNode node, XmlTokenReader reader, Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// AccentCharacter takes the raw attribute string, which is null when the attribute is
		// absent. The element name matched here is the same table entry that ReadNary uses for its
		// operator and ReadGroupChar for its character.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301154297))
			{
				node.AddLength(1);
				ReadRunText(reader, node, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301454666))
			{
				node.SetFlag(2);
				node.AccentCharacter = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadBar(BarEquationNode node, XmlTokenReader reader, Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// BarPosition is parsed by ParseCharacterPosition, the same converter ReadGroupChar uses
		// for Position and VertJc. Bit 2 is set whether or not the attribute is present.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301154297))
			{
				node.AddLength(1);
				ReadRunText(reader, node, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301129266))
			{
				node.SetFlag(2);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.BarPosition = EquationFormulaConverter.ParseCharacterPosition(val);
				}
				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadBorderBox(BorderBoxEquationNode node, XmlTokenReader reader, Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Eight boolean properties each get one bit, the powers of two from 2 up to 256, so every
		// combination can be recorded. A property element whose attribute is missing still sets
		// its bit but leaves the boolean unchanged.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301154297))
			{
				node.AddLength(1);
				ReadRunText(reader, node, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301152625))
			{
				node.SetFlag(2);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.IsHideTop = EquationFormulaConverter.IsTrueText(val);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301152553))
			{
				node.SetFlag(4);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.IsHideBottom = EquationFormulaConverter.IsTrueText(val);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301152576))
			{
				node.SetFlag(8);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.IsHideLeft = EquationFormulaConverter.IsTrueText(val);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301152519))
			{
				node.SetFlag(16);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.IsHideRight = EquationFormulaConverter.IsTrueText(val);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301152720))
			{
				node.SetFlag(32);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.IsStrikeThroughHorizontal = EquationFormulaConverter.IsTrueText(val);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301152533))
			{
				node.SetFlag(64);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.IsStrikeThroughVertical = EquationFormulaConverter.IsTrueText(val);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301152729))
			{
				node.SetFlag(128);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.IsStrikeThroughBLTR = EquationFormulaConverter.IsTrueText(val);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301152539))
			{
				node.SetFlag(256);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.IsStrikeThroughTLBR = EquationFormulaConverter.IsTrueText(val);
				}
				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadBox(BoxEquationNode node, XmlTokenReader reader, Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Five properties use bits 2 to 32. Four of them are booleans read from the common value
		// attribute.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301154297))
			{
				node.AddLength(1);
				ReadRunText(reader, node, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301152746))
			{
				node.SetFlag(2);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.IsBreakBefore = EquationFormulaConverter.IsTrueText(val);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301121615))
			{
				node.SetFlag(4);
				// The break-alignment element reads a different attribute name from the other Box
				// properties. It stores the value as a byte through EnumStringConverter.ParseByte,
				// as ReadBaseElement does for ElementType.
				string val = reader.GetAttributeValue(StringTable.GetString(-301152665), null);
				if (val != null)
				{
					node.BreakAlignment = EnumStringConverter.ParseByte(val);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301152756))
			{
				node.SetFlag(8);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.IsAlignHorizontal = EquationFormulaConverter.IsTrueText(val);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301152647))
			{
				node.SetFlag(16);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.IsNoBreak = EquationFormulaConverter.IsTrueText(val);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301152661))
			{
				node.SetFlag(32);
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.IsDiff = EquationFormulaConverter.IsTrueText(val);
				}
				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadGroupChar(GroupCharacterEquationNode node, XmlTokenReader reader, Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Unlike most property readers here, this one sets no flag bits. Each property is assigned
		// only when its attribute is present, so absent attributes leave the node's existing
		// values in place.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301154297))
			{
				node.AddLength(1);
				ReadRunText(reader, node, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301454666))
			{
				string chr = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (chr != null)
				{
					node.GroupChr = chr;
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301129266))
			{
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.Position = EquationFormulaConverter.ParseCharacterPosition(val);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301152685))
			{
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					// VertJc goes through the same character-position converter as Position, so
					// both accept the same set of strings.
					node.VertJc = EquationFormulaConverter.ParseCharacterPosition(val);
				}
				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadMatrix(MatrixEquationNode node, XmlTokenReader reader, Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Reads the matrix-level settings and hands column definitions to ReadRow. Run-text
		// children add to the length.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301154297))
			{
				node.AddLength(1);
				ReadRunText(reader, node, sysUsedFonts, font);
			}
			else if (name == StringTable.GetString(-301152690))
			{
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				if (val != null)
				{
					node.BaseJc = EquationFormulaConverter.ParseVerticalJustification(val);
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301152327))
			{
				string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
				// IsHidePlaceholder is only ever set to true here, and only when the attribute
				// equals one specific table string. Any other value, or no value, leaves it as it
				// was.
				if (val != null && val == StringTable.GetString(-301417433))
				{
					node.IsHidePlaceholder = true;
				}
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301152341))
			{
				// ReadRow receives no font. It reads only column counts and justifications into
				// this matrix node.
				ReadRow(node, reader, sysUsedFonts);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadLimLowUpp(LimLowUppEquationNode node, XmlTokenReader reader, Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Only run-text children are read, each adding one to the length. Every other child,
		// including any property elements, is skipped.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301154297))
			{
				node.AddLength(1);
				ReadRunText(reader, node, sysUsedFonts, font);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadArr(ArrayEquationNode node, XmlTokenReader reader, Hashtable sysUsedFonts, Font font)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// As in ReadLimLowUpp, only run-text children count toward the length, and all other
		// children are skipped.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301154297))
			{
				node.AddLength(1);
				ReadRunText(reader, node, sysUsedFonts, font);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadRow(MatrixEquationNode node, XmlTokenReader reader, Hashtable sysUsedFonts)
	{
		if (reader.IsEmptyElement())
		{
			//No child nodes, so only skip to the next node
			reader.SkipElementContent();
			return;
		}

		// Walks three levels of nested elements down to the column entries. Each matching entry
		// adds to the matrix in document order, so two entries with counts 2 and 3 make two
		// AddColumnCount calls, in that order.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301143414))
			{
				// The two inner levels step inside with Read directly, without the empty-element
				// check used at the top of this method. Each inner loop ends when its own element
				// closes, and control then returns to the enclosing loop.
				reader.Read();
				while (DocumentHelpers.AdvanceToStart(reader))
				{
					if (reader.GetQualifiedName() == StringTable.GetString(-301152351))
					{
						reader.Read();
						while (DocumentHelpers.AdvanceToStart(reader))
						{
							string name = reader.GetQualifiedName();
							if (name == StringTable.GetString(-301096491))
							{
								// When the attribute is absent, GetAttributeInt returns its
								// default of -1, so AddColumnCount receives -1 rather than being
								// skipped.
								node.AddColumnCount(reader.GetAttributeInt(StringTable.GetString(-301377566), null, -1));
								reader.SkipElementContent();
							}
							else if (name == StringTable.GetString(-301152354))
							{
								string val = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
								if (val != null)
								{
									// A justification entry adds one parsed value only when its
									// attribute is present. Counts and justifications are
									// therefore appended independently and need not pair up one to
									// one.
									node.AddColumnJustification(EquationFormulaConverter.ParseHorizontalJustification(val));
								}
								reader.SkipElementContent();
							}
							else
							{
								reader.SkipElementContent();
							}
						}
					}
					else
					{
						reader.SkipElementContent();
					}
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}
}
