/*
 * Serializes an in-memory equation tree into Office Math XML, wrapped in a single a14:m element.
 * Write is the entry point. WriteMathParagraph emits m:oMathPara with its justification and then
 * hands each child to WriteEquationNode, which switches on EquationType to pick an element name
 * and a writer. Each writer follows the same pattern: open the element, write an optional
 * properties element gated by bits tested through IsMyFlagSet and IsSet, then recurse into the
 * children through WriteNodeChildren, so the tree's Nodes order becomes document order. Control
 * properties come from the node's m_Font plus raw fragments kept in _CtrlPrKept. Unrecognised node
 * types are copied out verbatim as raw XML.
 */
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Xml;
using Aspose.Cells.Drawing.Equations;
namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// 管理m:oMathPara的IO
	/// </summary>
	internal class ExpEquations
	{
		/// <summary>
		/// The namespace is emitted as an explicit xmlns:m attribute on each m:oMathPara and
		/// m:oMath element, so every such element declares the m prefix for its own subtree. Other
		/// prefixes used here, such as a14 and a, are written as literal name text and are not
		/// declared in this class.
		/// </summary>
		static string NS_Math = "http://schemas.openxmlformats.org/officeDocument/2006/math";
		/// <summary>
		/// Writes exactly one balanced element, so the writer is back at the same nesting depth
		/// when this returns.
		/// </summary>
		internal static void Write(XmlTextWriter writer, EquationNodeParagraph m)
		{
			writer.WriteStartElement("a14:m");
			WriteMathParagraph(writer, m);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Also reached recursively from WriteEquationNode when a paragraph node is nested, so a
		/// nested paragraph repeats the namespace declaration and its own properties.
		/// </summary>
		private static void WriteMathParagraph(XmlTextWriter writer, EquationNodeParagraph m)
		{
			writer.WriteStartElement("m:oMathPara");
			writer.WriteAttributeString("xmlns:m", NS_Math);
			// Properties are written before any child so that the Pr element is the first child of
			// m:oMathPara.
			WriteMathParagraphProperties(writer, m);
			WriteNodeChildren(writer, m);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Unlike the other Pr writers in this class, this one is not gated by any flag:
		/// m:oMathParaPr with m:jc is written for every paragraph, with the value converted by
		/// EquationsUtil.
		/// </summary>
		private static void WriteMathParagraphProperties(XmlTextWriter writer, EquationNodeParagraph m)
		{
			writer.WriteStartElement("m:oMathParaPr");
			writer.WriteStartElement("m:jc");
			writer.WriteAttributeString("m:val", EquationsUtil.HorizontalJustificationTypeToString(m.Justification));
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		/// <summary>
		/// This is the recursion step shared by every container writer. Children are written
		/// strictly in Nodes order, an empty Nodes leaves the parent element with no content, and
		/// the recursion depth equals the depth of the tree.
		/// </summary>
		private static void WriteNodeChildren(XmlTextWriter writer, EquationNode node)
		{
			foreach (EquationNode n in node.Nodes)
				WriteEquationNode(writer, n);
		}
		private static void WriteEquationNode(XmlTextWriter writer, EquationNode node)
		{
			// Each cast below assumes that EquationType matches the node's runtime class, and a
			// mismatch throws InvalidCastException. Component kinds such as Base, Numerator and
			// Denominator share WriteSubNode and differ only in the element name passed in.
			switch (node.EquationType)
			{
				// Text runs are delegated to the shape text writer, which produces their run
				// markup.
				case EquationNodeType.Text: ExpShapeTextBody.WriteR(writer, (TextRunEquationNode)node); break;
				case EquationNodeType.EquationParagraph: WriteMathParagraph(writer, (EquationNodeParagraph)node); break;
				// m:oMath has no properties element, only the namespace attribute and its
				// children.
				case EquationNodeType.MathematicalEquation:
					{
						writer.WriteStartElement("m:oMath");
						writer.WriteAttributeString("xmlns:m", NS_Math);
						WriteNodeChildren(writer, node);
						writer.WriteEndElement();
						break;
					}
				case EquationNodeType.SuperscriptEquation: WriteSSupNode(writer, node); break;
				case EquationNodeType.Base: WriteSubNode(writer, (EquationComponentNode)node, "m:e"); break;
				// When the parent n-ary node has IsHideSuperscript set, an empty m:sup is written
				// and this node's properties and children are dropped, so the slot stays present
				// but empty. For example, an integral with hidden upper limit produces an empty
				// m:sup element.
				case EquationNodeType.Superscript: if (node.ParentNode is NaryEquationNode && ((NaryEquationNode)node.ParentNode).IsHideSuperscript) { writer.WriteStartElement("m:sup"); writer.WriteEndElement(); } else { WriteSubNode(writer, (EquationComponentNode)node, "m:sup"); } break;
				// Same rule as the superscript case, driven by the parent's IsHideSubscript.
				case EquationNodeType.Subscript: if (node.ParentNode is NaryEquationNode && ((NaryEquationNode)node.ParentNode).IsHideSubscript) { writer.WriteStartElement("m:sub"); writer.WriteEndElement(); } else { WriteSubNode(writer, (EquationComponentNode)node, "m:sub"); } break;
				case EquationNodeType.FractionEquation: WriteFractionNode(writer, (FractionEquationNode)node); break;
				case EquationNodeType.Denominator: WriteSubNode(writer, (EquationComponentNode)node, "m:den"); break;
				case EquationNodeType.Numerator: WriteSubNode(writer, (EquationComponentNode)node, "m:num"); break;
				case EquationNodeType.FunctionEquation: WriteFunctionNode(writer, node); break;
				case EquationNodeType.FunctionName: WriteSubNode(writer, (EquationComponentNode)node, "m:fName"); break;
				case EquationNodeType.DelimiterEquation: WriteDelimiterNode(writer, (DelimiterEquationNode)node); break;
				case EquationNodeType.NaryEquation: WriteNaryOperatorNode(writer, (NaryEquationNode)node); break;
				// A radical whose IsDegHide is true gets an empty m:deg, which discards the degree
				// node's content.
				case EquationNodeType.Degree: if (node.ParentNode is RadicalEquationNode && ((RadicalEquationNode)node.ParentNode).IsDegHide) { writer.WriteStartElement("m:deg"); writer.WriteEndElement(); } else { WriteSubNode(writer, (EquationComponentNode)node, "m:deg"); } break;
				case EquationNodeType.RadicalEquation: WriteRadicalNode(writer, (RadicalEquationNode)node); break;
				case EquationNodeType.PreSubSupEquation: WriteSPreNode(writer, node); break;
				case EquationNodeType.SubscriptEquation: WriteSSubNode(writer, node); break;
				case EquationNodeType.SubSupEquation: WriteSubSupNode(writer, (SubSupEquationNode)node); break;
				case EquationNodeType.AccentEquation: WriteAccentNode(writer, (AccentEquationNode)node); break;
				case EquationNodeType.BarEquation: WriteBarNode(writer, (BarEquationNode)node); break;
				case EquationNodeType.BorderBoxEquation: WriteBorderBoxNode(writer, (BorderBoxEquationNode)node); break;
				case EquationNodeType.BoxEquation: WriteBoxNode(writer, (BoxEquationNode)node); break;
				case EquationNodeType.GroupCharacterEquation: WriteGroupChrNode(writer, (GroupCharacterEquationNode)node); break;
				case EquationNodeType.MatrixEquation: WriteMatrixNode(writer, (MatrixEquationNode)node); break;
                // Matrix rows go through the generic component path as m:mr, and each child of the
                // row is dispatched in turn.
                case EquationNodeType.MatrixRow:
                    {
                        MatrixEquationNode m = node.ParentNode as MatrixEquationNode;
                        WriteSubNode(writer, (EquationComponentNode)node, "m:mr");
                        break;
                    }
                // Both limit kinds share one writer, which reads EquationType again to choose
                // between m:limLow and m:limUpp.
                case EquationNodeType.LowerLimit:
                case EquationNodeType.UpperLimit: WriteLimLowUppNode(writer, (LimLowUppEquationNode)node); break;
                case EquationNodeType.Limit: WriteSubNode(writer, (EquationComponentNode)node, "m:lim"); break;
                case EquationNodeType.ArrayEquation: WriteEquationArrayNode(writer, (ArrayEquationNode)node); break;
				// Any type not listed above lands here. The node must be an UnknowEquationNode,
				// and its string is written raw with no escaping or checking, so it must already
				// be well-formed markup valid at this position.
				default: writer.WriteRaw(((UnknowEquationNode)node).UnknowNodeString); break;
			}
		}
		/// <summary>
		/// Generic writer for argument slots. The element is always written; a null node yields
		/// just the empty element, for example an empty m:e. When the node is present, the output
		/// order is ctrlPr, then argPr, then the children.
		/// </summary>
		private static void WriteSubNode(XmlTextWriter writer, EquationComponentNode node, string startElement)
		{
			writer.WriteStartElement(startElement);

			if (node != null)
			{

				// IsSet(1) only opens the door to control properties. WriteCtrlPr also requires
				// m_Font, so this bit without a font writes nothing.
				if (node.IsSet(1))	//是否需要写CtrlPr
				{
					WriteCtrlPr(writer, node);
				}

				// IsMyFlagSet(1) on a component node enables m:argPr. The size inside it depends
				// on a separate bit.
				if (node.IsMyFlagSet(1))
				{
					WriteArgPr(writer, node);
				}

				WriteNodeChildren(writer, node);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Superscript objects have no flag-gated properties of their own; their Pr element exists
		/// only for control properties.
		/// </summary>
		private static void WriteSSupNode(XmlTextWriter writer, EquationNode node)
		{
			writer.WriteStartElement("m:sSup");

			WriteMyCtrlPr(writer, node, "m:sSupPr");

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Shared by the kinds whose Pr element holds nothing but control properties: sSup, func,
		/// sPre and sSub. The Pr element depends only on IsSet(1). If m_Font is null, an empty Pr
		/// element is written: IsSet(1) true with no font gives an empty m:sSupPr.
		/// </summary>
		private static void WriteMyCtrlPr(XmlTextWriter writer, EquationNode node, string startElement)
		{
			if (node.IsSet(1))
			{
				writer.WriteStartElement(startElement);
				WriteCtrlPr(writer, node);
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// The font is the trigger. Without m_Font, neither rPr nor the kept fragments are written,
		/// so those fragments are lost on output.
		/// </summary>
		private static void WriteCtrlPr(XmlTextWriter writer, EquationNode node)
		{
			if (node.m_Font != null)
			{
				writer.WriteStartElement("m:ctrlPr");
				ExpShapeTextBody.WriteRPr(writer, "a:rPr", node.m_Font, null, null);
				// Each kept entry is cast to string and appended raw, in list order, after the run
				// properties. The fragments are not escaped, so each must be a well-formed
				// fragment.
				ArrayList kept = node._CtrlPrKept;
				if (kept != null)
                {
                    for (int c = 0; c < kept.Count; c++)
                        writer.WriteRaw((string)kept[c]);
                }
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Once called, m:argPr is always written. m:argSz appears only with bit 2, so bit 1 alone
		/// yields an empty m:argPr.
		/// </summary>
		private static void WriteArgPr(XmlTextWriter writer, EquationComponentNode node)
		{
			writer.WriteStartElement("m:argPr");

			if (node.IsMyFlagSet(2))
			{
				WriteArgSz(writer, node.ArgumentValue);
			}
			writer.WriteEndElement();//end the argPr element
		}

		/// <summary>
		/// The integer is written as given; no range is enforced here.
		/// </summary>
		private static void WriteArgSz(XmlTextWriter writer, int ArgumentValue)
		{
			writer.WriteStartElement("m:argSz");
			writer.WriteAttributeString("m:val", OpenXMLUtil.CvtToString(ArgumentValue));
			writer.WriteEndElement();//end the argSz element
		}

		/// <summary>
		/// The fraction's numerator and denominator come from its children through the dispatcher,
		/// in Nodes order, after the optional fPr.
		/// </summary>
		private static void WriteFractionNode(XmlTextWriter writer, FractionEquationNode node)
		{
			writer.WriteStartElement("m:f");

			WriteFPr(writer, node);

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}

		/// <summary>
		/// This is a two-level gate. Bit 1 enables fPr; inside it, IsSet(1) controls ctrlPr and bit
		/// 2 controls m:type. Bit 1 alone produces an empty fPr.
		/// </summary>
		private static void WriteFPr(XmlTextWriter writer, FractionEquationNode node)
		{
			if (node.IsMyFlagSet(1))
			{
				writer.WriteStartElement("m:fPr");

				if (node.IsSet(1))
				{
					WriteCtrlPr(writer, node);
				}

				WriteFractionType(writer, node);
				writer.WriteEndElement();
			}
		}

		private static void WriteFractionType(XmlTextWriter writer, FractionEquationNode node)
		{
			if (node.IsMyFlagSet(2))
			{
				writer.WriteStartElement("m:type");
				writer.WriteAttributeString("m:val", EquationsUtil.FractionTypeToString(node.FractionType));
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// The function name and argument are children handled by the FunctionName and Base cases;
		/// only funcPr is specific to this writer.
		/// </summary>
		private static void WriteFunctionNode(XmlTextWriter writer, EquationNode node)
		{
			writer.WriteStartElement("m:func");

			WriteMyCtrlPr(writer, node, "m:funcPr");

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}

		private static void WriteDelimiterNode(XmlTextWriter writer, DelimiterEquationNode node)
		{
			writer.WriteStartElement("m:d");

			WriteDPr(writer, node);

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Bit 1 enables dPr, and bits 2, 4, 8, 16 and 32 select begChr, endChr, grow, sepChr and
		/// shp. The children are written in that fixed order whatever the bit values. Example:
		/// flags 7 (1|2|4) produce dPr holding only begChr and endChr, after ctrlPr when IsSet(1)
		/// is also true.
		/// </summary>
		private static void WriteDPr(XmlTextWriter writer, DelimiterEquationNode node)
		{
			if (node.IsMyFlagSet(1))
			{
				writer.WriteStartElement("m:dPr");
				if (node.IsSet(1))
				{
					WriteCtrlPr(writer, node);
				}

				if (node.IsMyFlagSet(2))
				{
					writer.WriteStartElement("m:begChr");
					// The characters go through WriteAttributeString, so the writer escapes them
					// as attribute text.
					writer.WriteAttributeString("m:val", node.BeginChar);
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(4))
				{
					writer.WriteStartElement("m:endChr");
					writer.WriteAttributeString("m:val", node.EndChar);
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(8))
				{
					// The delimiter's grow value is read from its NaryGrow property.
					writer.WriteStartElement("m:grow");
					writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.NaryGrow));
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(16))
				{
					writer.WriteStartElement("m:sepChr");
					writer.WriteAttributeString("m:val", node.SeparatorChar);
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(32))
				{
					writer.WriteStartElement("m:shp");
					writer.WriteAttributeString("m:val", EquationsUtil.DelimiterShapeTypeToString(node.DelimiterShape));
					writer.WriteEndElement();
				}

				writer.WriteEndElement();
			}
		}
		private static void WriteNaryOperatorNode(XmlTextWriter writer, NaryEquationNode node)
		{
			writer.WriteStartElement("m:nary");

			WriteNaryPr(writer, node);

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Bit 1 enables naryPr, and bits 2, 4, 8, 16 and 32 select chr, grow, limLoc, subHide and
		/// supHide. grow, subHide and supHide are written only when their value is true, even with
		/// the bit set, so an explicit off value is never emitted for them.
		/// </summary>
		private static void WriteNaryPr(XmlTextWriter writer, NaryEquationNode node)
		{
			if (node.IsMyFlagSet(1))
			{
				writer.WriteStartElement("m:naryPr");

				if (node.IsSet(1))
				{
					WriteCtrlPr(writer, node);
				}

				if (node.IsMyFlagSet(2))
				{
					writer.WriteStartElement("m:chr");
					writer.WriteAttributeString("m:val", node.NaryOperator);
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(4))
				{
					// With bit 4 set but NaryGrow false, nothing is written, and the consumer
					// falls back to its default.
					if (node.NaryGrow == true)
					{
						writer.WriteStartElement("m:grow");
						writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.NaryGrow));
						writer.WriteEndElement();
					}
				}

				if (node.IsMyFlagSet(8))
				{
					writer.WriteStartElement("m:limLoc");
					writer.WriteAttributeString("m:val", EquationsUtil.LimitLocationTypeToString(node.LimitLocation));
					writer.WriteEndElement();
				}
				if (node.IsMyFlagSet(16))
				{
					// The empty m:sub written by WriteEquationNode depends only on
					// IsHideSubscript, not on bit 16. With the bit clear, the sub slot is emptied
					// without any m:subHide being written.
					if (node.IsHideSubscript == true)
					{
						writer.WriteStartElement("m:subHide");
						writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.IsHideSubscript));
						writer.WriteEndElement();
					}
				}
				if (node.IsMyFlagSet(32))
				{
					if (node.IsHideSuperscript == true)
					{
						writer.WriteStartElement("m:supHide");
						writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.IsHideSuperscript));
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();
			}
		}

		private static void WriteRadicalNode(XmlTextWriter writer, RadicalEquationNode node)
		{
			writer.WriteStartElement("m:rad");

			WriteRadPr(writer, node);

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Bit 2 writes m:degHide from the degHide field. The emptying of m:deg in
		/// WriteEquationNode reads IsDegHide instead.
		/// </summary>
		private static void WriteRadPr(XmlTextWriter writer, RadicalEquationNode node)
		{
			if (node.IsMyFlagSet(1))
			{
				writer.WriteStartElement("m:radPr");
				if (node.IsSet(1))
				{
					WriteCtrlPr(writer, node);
				}

				if (node.IsMyFlagSet(2))//write m:degHide
				{
					writer.WriteStartElement("m:degHide");
					writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.degHide));
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// This is the pre-sub-superscript object; like sSup, it carries only control properties.
		/// </summary>
		private static void WriteSPreNode(XmlTextWriter writer, EquationNode node)
		{
			writer.WriteStartElement("m:sPre");

			WriteMyCtrlPr(writer, node, "m:sPrePr");

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Subscript objects follow the same pattern as sSup, with m:sSubPr.
		/// </summary>
		private static void WriteSSubNode(XmlTextWriter writer, EquationNode node)
		{
			writer.WriteStartElement("m:sSub");

			WriteMyCtrlPr(writer, node, "m:sSubPr");

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}

		private static void WriteSubSupNode(XmlTextWriter writer, SubSupEquationNode node)
		{
			writer.WriteStartElement("m:sSubSup");

			WriteSubSupPr(writer, node);

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Bit 2 adds m:alnScr from AlignScripts, which is written whether it is true or false.
		/// </summary>
		private static void WriteSubSupPr(XmlTextWriter writer, SubSupEquationNode node)
		{
			if (node.IsMyFlagSet(1))
			{
				writer.WriteStartElement("m:sSubSupPr");

				if (node.IsSet(1))
				{
					WriteCtrlPr(writer, node);
				}

				if (node.IsMyFlagSet(2))
				{
					writer.WriteStartElement("m:alnScr");
					writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.AlignScripts));
					writer.WriteEndElement();
				}

				writer.WriteEndElement();
			}
		}

		private static void WriteAccentNode(XmlTextWriter writer, AccentEquationNode node)
		{
			writer.WriteStartElement("m:acc");

			WriteAccPr(writer, node);

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Bit 2 writes the accent character as m:chr; the writer escapes it as attribute text.
		/// </summary>
		private static void WriteAccPr(XmlTextWriter writer, AccentEquationNode node)
		{
			if (node.IsMyFlagSet(1))
			{
				writer.WriteStartElement("m:accPr");

				if (node.IsSet(1))
				{
					WriteCtrlPr(writer, node);
				}

				if (node.IsMyFlagSet(2))
				{
					writer.WriteStartElement("m:chr");
					writer.WriteAttributeString("m:val", node.AccentCharacter);
					writer.WriteEndElement();
				}

				writer.WriteEndElement();
			}
		}

		private static void WriteBarNode(XmlTextWriter writer, BarEquationNode node)
		{
			writer.WriteStartElement("m:bar");

			WriteBarPr(writer, node);

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Bit 2 writes m:pos, converting BarPosition through the same top/bottom converter used by
		/// groupChr.
		/// </summary>
		private static void WriteBarPr(XmlTextWriter writer, BarEquationNode node)
		{
			if (node.IsMyFlagSet(1))
			{
				writer.WriteStartElement("m:barPr");

				if (node.IsSet(1))
				{
					WriteCtrlPr(writer, node);
				}

				if (node.IsMyFlagSet(2))
				{
					writer.WriteStartElement("m:pos");
					writer.WriteAttributeString("m:val", EquationsUtil.TopBottomToString(node.BarPosition));
					writer.WriteEndElement();
				}

				writer.WriteEndElement();
			}
		}

		private static void WriteBorderBoxNode(XmlTextWriter writer, BorderBoxEquationNode node)
		{
			writer.WriteStartElement("m:borderBox");

			WriteBorderBoxPr(writer, node);

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Bits 2 to 256 map in order to hideBot, hideLeft, hideRight, hideTop, strikeBLTR,
		/// strikeH, strikeTLBR and strikeV, each written whether its value is true or false.
		/// Example: flags 67 (1+2+64) produce borderBoxPr holding hideBot and strikeH.
		/// </summary>
		private static void WriteBorderBoxPr(XmlTextWriter writer, BorderBoxEquationNode node)
		{
			if (node.IsMyFlagSet(1))
			{
				writer.WriteStartElement("m:borderBoxPr");

				if (node.IsSet(1))
				{
					WriteCtrlPr(writer, node);
				}

				if (node.IsMyFlagSet(2))
				{
					writer.WriteStartElement("m:hideBot");
					writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.hideBot));
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(4))
				{
					writer.WriteStartElement("m:hideLeft");
					writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.hideLeft));
					writer.WriteEndElement();
				}


				if (node.IsMyFlagSet(8))
				{
					writer.WriteStartElement("m:hideRight");
					writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.hideRight));
					writer.WriteEndElement();
				}


				if (node.IsMyFlagSet(16))
				{
					writer.WriteStartElement("m:hideTop");
					writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.hideTop));
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(32))
				{
					writer.WriteStartElement("m:strikeBLTR");
					writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.strikeBLTR));
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(64))
				{
					writer.WriteStartElement("m:strikeH");
					writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.strikeH));
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(128))
				{
					writer.WriteStartElement("m:strikeTLBR");
					writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.strikeTLBR));
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(256))
				{
					writer.WriteStartElement("m:strikeV");
					writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.strikeV));
					writer.WriteEndElement();
				}

				writer.WriteEndElement();
			}
		}
		private static void WriteBoxNode(XmlTextWriter writer, BoxEquationNode node)
		{
			writer.WriteStartElement("m:box");

			WriteBoxPr(writer, node);

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Bits 2, 4, 8, 16 and 32 select aln, brk, diff, noBreak and opEmu, written in that order.
		/// </summary>
		private static void WriteBoxPr(XmlTextWriter writer, BoxEquationNode node)
		{
			if (node.IsMyFlagSet(1))
			{
				writer.WriteStartElement("m:boxPr");

				if (node.IsSet(1))
				{
					WriteCtrlPr(writer, node);
				}

				if (node.IsMyFlagSet(2))//write aln
				{
					writer.WriteStartElement("m:aln");
					writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.Alignment));
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(4))//write brk
				{
					// The break is written as an integer in the m:alnAt attribute rather than
					// m:val.
					writer.WriteStartElement("m:brk");
					writer.WriteAttributeString("m:alnAt", OpenXMLUtil.CvtToString(node.Break));
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(8))//write diff
				{
					writer.WriteStartElement("m:diff");
					writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.Differential));
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(16))//write noBreak
				{
					writer.WriteStartElement("m:noBreak");
					writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.NoBreak));
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(32))//write opEmu
				{
					writer.WriteStartElement("m:opEmu");
					writer.WriteAttributeString("m:val", EquationsUtil.OnOffToString(node.OperatorEmulator));
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}
		private static void WriteGroupChrNode(XmlTextWriter writer, GroupCharacterEquationNode node)
		{
			writer.WriteStartElement("m:groupChr");

			WriteGroupChrPr(writer, node);

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}
		private static void WriteGroupChrPr(XmlTextWriter writer, GroupCharacterEquationNode node)
		{
			if (node.IsMyFlagSet(1))
			{
				writer.WriteStartElement("m:groupChrPr");

				if (node.IsSet(1))
				{
					WriteCtrlPr(writer, node);
				}

				if (node.IsMyFlagSet(2))
				{
					writer.WriteStartElement("m:chr");
					writer.WriteAttributeString("m:val", node.GroupChr);
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(4))
				{
					writer.WriteStartElement("m:pos");
					writer.WriteAttributeString("m:val", EquationsUtil.TopBottomToString(node.Position));
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(8))
				{
					writer.WriteStartElement("m:vertJc");
					writer.WriteAttributeString("m:val", EquationsUtil.TopBottomToString(node.VertJc));
					writer.WriteEndElement();
				}

				writer.WriteEndElement();
			}
		}

		private static void WriteMatrixNode(XmlTextWriter writer, MatrixEquationNode node)
		{
			writer.WriteStartElement("m:m");

			WriteMatrixPr(writer, node);

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}
		/// <summary>
		/// plcHide needs both IsHidePlaceholder and bit 16 and is always written with the literal
		/// "on". It is written before baseJc because the code order, not the bit values, fixes the
		/// child order.
		/// </summary>
		private static void WriteMatrixPr(XmlTextWriter writer, MatrixEquationNode node)
		{
			if (node.IsMyFlagSet(1))
			{
				writer.WriteStartElement("m:mPr");

				if (node.IsSet(1))
				{
					WriteCtrlPr(writer, node);
				}

				if (node.IsHidePlaceholder && node.IsMyFlagSet(16))
				{
					writer.WriteStartElement("m:plcHide");
					writer.WriteAttributeString("m:val", "on");
					writer.WriteEndElement();
				}

				if (node.IsMyFlagSet(2))
				{
					writer.WriteStartElement("m:baseJc");
					writer.WriteAttributeString("m:val", EquationsUtil.VerticalJustificationTypeToString(node.BaseJc));
					writer.WriteEndElement();
				}

				// Bit 4 writes a single m:mcs holding exactly one m:mc, so only one column group,
				// described by McCount and McJc, can be expressed here.
				if (node.IsMyFlagSet(4))
				{
					writer.WriteStartElement("m:mcs");

					writer.WriteStartElement("m:mc");

					writer.WriteStartElement("m:mcPr");

					writer.WriteStartElement("m:count");
					// The count is formatted with PalFormatter.IntToStr, while other integers in
					// this class use OpenXMLUtil.CvtToString.
					writer.WriteAttributeString("m:val", PalFormatter.IntToStr(node.McCount));
					writer.WriteEndElement();

					writer.WriteStartElement("m:mcJc");
					writer.WriteAttributeString("m:val", EquationsUtil.HorizontalJustificationTypeToString(node.McJc));
					writer.WriteEndElement();

					writer.WriteEndElement();

					writer.WriteEndElement();

					writer.WriteEndElement();
				}

				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Any EquationType other than LowerLimit yields m:limUpp. Only the two limit cases reach
		/// this writer.
		/// </summary>
		private static void WriteLimLowUppNode(XmlTextWriter writer, LimLowUppEquationNode node)
		{
			if (node.EquationType == EquationNodeType.LowerLimit)
			{
				writer.WriteStartElement("m:limLow");
			}
			else
			{
				writer.WriteStartElement("m:limUpp");
			}

			WriteLimLowUppPr(writer, node);

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}
		/// <summary>
		/// The properties element name mirrors the chosen element, and it can hold only control
		/// properties; bit 1 alone gives an empty element.
		/// </summary>
		private static void WriteLimLowUppPr(XmlTextWriter writer, LimLowUppEquationNode node)
		{
			if (node.IsMyFlagSet(1))
			{
				writer.WriteStartElement(node.EquationType == EquationNodeType.LowerLimit ? "m:limLowPr" : "m:limUppPr");

				if (node.IsSet(1))
				{
					WriteCtrlPr(writer, node);
				}

				writer.WriteEndElement();
			}
		}
		/// <summary>
		/// The properties element here is gated by IsSetEqArrPr rather than IsMyFlagSet(1). It
		/// contains only ctrlPr, so it is empty when IsSet(1) is false; the rows follow as
		/// children.
		/// </summary>
		private static void WriteEquationArrayNode(XmlTextWriter writer, ArrayEquationNode node)
		{
			writer.WriteStartElement("m:eqArr");

			if (node.IsSetEqArrPr)
			{
				writer.WriteStartElement("m:eqArrPr");

				if (node.IsSet(1))
				{
					WriteCtrlPr(writer, node);
				}

				writer.WriteEndElement();
			}

			WriteNodeChildren(writer, node);
			writer.WriteEndElement();
		}
	}
}
