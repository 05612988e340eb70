/*
 * Builds nested protobuf style messages for a Numbers export and places them in a message tree
 * shared through the static _root. AddStyleReference must run first: it stores the root and
 * inserts a reference into the ".TSS.StylesheetArchive" message. The AddTSWP... and AddTST...
 * methods then register an archive-info entry on that root and append a paragraph, shape or cell
 * style message built by the matching Add_... builder. Each builder looks up message schemas by
 * name in ImpProtos.messageArchive.messageMaps and fills fields from an Aspose.Cells Style. It
 * sets each child's tag and size before attaching the child, and computes the outer size last.
 */
namespace Aspose.Cells.Numbers13
{
	using System;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using Aspose;
	using Aspose.Cells;
	using Aspose.Cells.Drawing;
	using Aspose.Cells.Pivot;
	using Aspose.Cells.Rendering;
	using Aspose.Cells.Tables;
	using Aspose.Cells.Utility;

	/// <summary>
	/// Stateless apart from the static _root, so any instance can be used once AddStyleReference
	/// has set the root.
	/// </summary>
	internal class ExpDocumentStylesheet
	{
		/// <summary>
		/// Static, so it is shared by every instance, and the last AddStyleReference call decides
		/// which tree all later archive additions go into. AddTSWPParagraphStyleArchive,
		/// AddTSWPShapeStyleArchive and AddTSTCellStyleArchive read it and rely on it being set
		/// beforehand.
		/// </summary>
		internal static MessageTreeNode _root;

		internal void AddStyleReference(MessageTreeNode root, long identifier)
		{
			_root = root;
			// The reference to the given identifier is built as field 1 of the message it is
			// inserted into.
			StandardMessage standardMessage = MessageMgr.Add_TSP_Reference(identifier, 1);
			MessageTreeNode.FindAndInsertMassage(root, ".TSS.StylesheetArchive", ".TSS.StylesheetArchive", standardMessage, 0);
			// Recomputes the sizes up the tree so the enclosing messages account for the newly
			// inserted reference.
			MessageTreeNode.ReCalculateSize(root);
		}
		/// <summary>
		/// msgName is given without the leading dot, which is added here. For example,
		/// "TSS.StylesheetArchive.StyleChildrenEntry" is looked up as
		/// ".TSS.StylesheetArchive.StyleChildrenEntry". The entry holds two references: style_ID as
		/// field 1 and identifier as field 2.
		/// </summary>
		internal StandardMessage Add_StyleChildrenEntry_Msg(string msgName,long style_ID, long identifier)
		{
			StandardMessage standardMessage = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[("."+msgName)]);
			StandardMessage standardMessage2 = MessageMgr.Add_TSP_Reference(style_ID, 1);
			StandardMessage standardMessage3 = MessageMgr.Add_TSP_Reference(identifier, 2);
			standardMessage.mesgs.Add(standardMessage2);
			standardMessage.mesgs.Add(standardMessage3);
			// Tagged as a length-delimited field 5 of its parent. The size is taken only after
			// both references are attached, so adding children later would leave it stale.
			standardMessage.tag.WireType = Aspose.Cells.Protobufs.WireType.LengthDelimited;
			standardMessage.tag.FieldIndex = 5;
			standardMessage.size = (standardMessage.GetSize());
			return standardMessage;
		}

		/// <summary>
		/// Wraps a single color, built with MessageMgr.Add_TSP_Color at field 1, in a FillArchive.
		/// The FillArchive is tagged as field 46 of its parent. Add_Paragraph_Style uses it to add
		/// a fill matching a non-default font color.
		/// </summary>
		internal StandardMessage Add_FillArchive_Msg(System.Drawing.Color tsd_fill_color)
		{
			StandardMessage standardMessage = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSD.FillArchive")]);
			StandardMessage standardMessage2 = MessageMgr.Add_TSP_Color(1, tsd_fill_color, 1);
			standardMessage.mesgs.Add(standardMessage2);

			standardMessage.tag.WireType = Aspose.Cells.Protobufs.WireType.LengthDelimited;
			standardMessage.tag.FieldIndex = 46;
			standardMessage.size = (standardMessage.GetSize());
			return standardMessage;
		}

		internal void AddStylesheetArchive_StyleChildrenEntry(MessageTreeNode root, long style_ID,
			long identifier)
		{
			StandardMessage standardMessage = this.Add_StyleChildrenEntry_Msg("TSS.StylesheetArchive.StyleChildrenEntry", style_ID, identifier);
			// Only inserts the entry into the stylesheet archive under root. Unlike
			// AddStyleReference, it does not recompute the tree sizes here.
			MessageTreeNode.FindAndInsertMassage(root, ".TSS.StylesheetArchive", ".TSS.StylesheetArchive", standardMessage, 0);
		}

		
		/// <summary>
		/// Builds a ParagraphStyleArchive with three children: a StyleArchive header, character
		/// properties (field 11) and paragraph properties (field 12). The outer message gets field
		/// 10 set to 1u.
		/// </summary>
		internal StandardMessage Add_Paragraph_Style(long stylesheet_ID, Style style, long body_text_style_ID, Cell cell)
		{
			StandardMessage standardMessage = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSWP.ParagraphStyleArchive")], true);
			StandardFieldInfo standardFieldInfo = ImpProtos.CreateField((DefMessageField)standardMessage.defMsg.Fields[10], new Aspose.Cells.Protobufs.ProtobufTag(10, Aspose.Cells.Protobufs.WireType.Varint), 1u);
			standardMessage.fields.Add(standardFieldInfo);


			// The StyleArchive header sets its field 4 to true and holds two references: the body
			// text style as field 3 and the stylesheet as field 5. The header is attached as field
			// 1.
			StandardMessage standardMessage2 = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSS.StyleArchive")]);
			StandardFieldInfo standardFieldInfo2 = ImpProtos.CreateField((DefMessageField)standardMessage2.defMsg.Fields[4], new Aspose.Cells.Protobufs.ProtobufTag(4, Aspose.Cells.Protobufs.WireType.Varint), true);
			StandardMessage standardMessage3 = MessageMgr.Add_TSP_Reference(body_text_style_ID, 3);
			StandardMessage standardMessage4 = MessageMgr.Add_TSP_Reference(stylesheet_ID, 5);
			standardMessage2.fields.Add(standardFieldInfo2);
			standardMessage2.mesgs.Add(standardMessage3);
			standardMessage2.mesgs.Add(standardMessage4);

			standardMessage2.tag.WireType = Aspose.Cells.Protobufs.WireType.LengthDelimited;
			standardMessage2.tag.FieldIndex = 1;
			standardMessage2.size = standardMessage2.GetSize();
			standardMessage.mesgs.Add(standardMessage2);


			// Character properties carry only what differs from the plain font. Bold and italic
			// become fields 1 and 2, and are left out entirely when false.
			StandardMessage standardMessage8 = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSWP.CharacterStylePropertiesArchive")]);
			if (style.Font.IsBold)
			{
				standardFieldInfo2 = ImpProtos.CreateField((DefMessageField)standardMessage8.defMsg.Fields[1], new Aspose.Cells.Protobufs.ProtobufTag(1, Aspose.Cells.Protobufs.WireType.Varint), true);
				standardMessage8.fields.Add(standardFieldInfo2);
			}
			if (style.Font.IsItalic)
			{
				standardFieldInfo2 = ImpProtos.CreateField((DefMessageField)standardMessage8.defMsg.Fields[2], new Aspose.Cells.Protobufs.ProtobufTag(2, Aspose.Cells.Protobufs.WireType.Varint), true);
				standardMessage8.fields.Add(standardFieldInfo2);
			}
			// A size of 10 is omitted. Any other size is written as a Fixed32 float in field 3;
			// for example, DoubleSize 12 is stored as 12f.
			if (style.Font.DoubleSize != 10)
			{
				standardFieldInfo2 = ImpProtos.CreateField((DefMessageField)standardMessage8.defMsg.Fields[3], new Aspose.Cells.Protobufs.ProtobufTag(3, Aspose.Cells.Protobufs.WireType.Fixed32), (float)style.Font.DoubleSize);
				standardMessage8.fields.Add(standardFieldInfo2);
			}
			// The font color is compared with the workbook's default style font color. Only when
			// the two differ are two children added: a color at field 7 and a FillArchive at field
			// 46 holding the same color.
			if (style.Font.Color != cell.Worksheet.Workbook.DefaultStyle.Font.Color)
			{
				StandardMessage standardMessage9 = MessageMgr.Add_TSP_Color(1, style.Font.Color, 7);
				standardMessage8.mesgs.Add(standardMessage9);

				StandardMessage standardMessage9_2 = this.Add_FillArchive_Msg(style.Font.Color);
				standardMessage8.mesgs.Add(standardMessage9_2);
			}
			if (style.Font.IsStrikeout)
			{
				StandardFieldInfo item = ImpProtos.CreateField((DefMessageField)standardMessage8.defMsg.Fields[12],
					new Aspose.Cells.Protobufs.ProtobufTag(12, Aspose.Cells.Protobufs.WireType.LengthDelimited),
					1);
				standardMessage8.fields.Add(item);
			}


			// Single maps to 1, and Double or DoubleAccounting map to 2. Any other non-None
			// underline type keeps 0 but is still written to field 11.
			if (style.Font.Underline != FontUnderlineType.None)
			{
				int num = 0;
				if (style.Font.Underline == FontUnderlineType.Single)
				{
					num = 1;
				}
				else if (style.Font.Underline == FontUnderlineType.Double || style.Font.Underline == FontUnderlineType.DoubleAccounting)
				{
					num = 2;
				}
				StandardFieldInfo item = ImpProtos.CreateField((DefMessageField)standardMessage8.defMsg.Fields[11],
					new Aspose.Cells.Protobufs.ProtobufTag(11, Aspose.Cells.Protobufs.WireType.LengthDelimited),
					num);
				standardMessage8.fields.Add(item);
			}

			// Tag and size are set after every optional field is added, so they cover whatever
			// subset was written.
			standardMessage8.tag.WireType = Aspose.Cells.Protobufs.WireType.LengthDelimited;
			standardMessage8.tag.FieldIndex = 11;
			standardMessage8.size = (standardMessage8.GetSize());
			standardMessage.mesgs.Add(standardMessage8);




			StandardMessage standardMessage10 = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSWP.ParagraphStylePropertiesArchive")]);
			// The default of 1 applies to alignments not listed below, so for example Justify is
			// written as 1, the same as Right. Left and General both give 0, and Center gives 2.
			int num2 = 1;
			if (style.HorizontalAlignment == TextAlignmentType.Left)
			{
				num2 = 0;
			}
			else if (style.HorizontalAlignment == TextAlignmentType.Right)
			{
				num2 = 1;
			}
			else if (style.HorizontalAlignment == TextAlignmentType.Center)
			{
				num2 = 2;
			}
			else if (style.HorizontalAlignment == TextAlignmentType.General)
			{
				num2 = 0;
			}
			standardFieldInfo2 = ImpProtos.CreateField((DefMessageField)standardMessage10.defMsg.Fields[1], new Aspose.Cells.Protobufs.ProtobufTag(1, Aspose.Cells.Protobufs.WireType.Varint), num2);
			standardMessage10.fields.Add(standardFieldInfo2);


			standardMessage10.tag.WireType = Aspose.Cells.Protobufs.WireType.LengthDelimited;
			standardMessage10.tag.FieldIndex = 12;
			standardMessage10.size = (standardMessage10.GetSize());
			standardMessage.mesgs.Add(standardMessage10);


			// The outer size is computed last, after all three children carry their final sizes.
			standardMessage.size = (standardMessage.GetSize());

			return standardMessage;
		}
		internal void AddTSWPParagraphStyleArchive(long identifier, long stylesheet_ID, Style style, long body_text_style_ID, Cell cell)
		{
			// The archive-info entry for identifier is added before the message itself, using type
			// 2022 and version "1,0,5". The message is then appended as the root's last child.
			int MessageInfo_type = 2022;
			string MessageInfo_version = "1,0,5";
			MessageMgr.Add_TSP_ArchiveInfo(_root, identifier, MessageInfo_type, MessageInfo_version);
			StandardMessage standardMessage = this.Add_Paragraph_Style(stylesheet_ID, style, body_text_style_ID, cell);
			MessageTreeNode.AddChildToLast(_root, new MessageTreeNode(standardMessage));
			// Recomputes the root size so it includes both the new archive info and the appended
			// style.
			MessageTreeNode.ReCalculateSize(_root);
		}

		/// <summary>
		/// Same sequence as the paragraph case, with type 2025. No root size recalculation follows
		/// in this method.
		/// </summary>
		internal void AddTSWPShapeStyleArchive(long identifier, long stylesheet_ID)
		{
			int MessageInfo_type = 2025;
			string MessageInfo_version = "1,0,5";
			MessageMgr.Add_TSP_ArchiveInfo(_root, identifier, MessageInfo_type, MessageInfo_version);
			StandardMessage standardMessage = this.Add_ShapeStyleArchive(stylesheet_ID);
			MessageTreeNode.AddChildToLast(_root, new MessageTreeNode(standardMessage));
		}
		internal StandardMessage Add_ShapeStyleArchive(long stylesheet_ID)
		{
			// The outer TSWP.ShapeStyleArchive and the nested TSD.ShapeStyleArchive both set field
			// 10 to 1u. The nested one holds the StyleArchive header as its field 1.
			StandardMessage standardMessage = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSWP.ShapeStyleArchive")], true);

			StandardFieldInfo standardFieldInfo = ImpProtos.CreateField((DefMessageField)standardMessage.defMsg.Fields[10], new Aspose.Cells.Protobufs.ProtobufTag(10, Aspose.Cells.Protobufs.WireType.Varint), 1u);
			standardMessage.fields.Add(standardFieldInfo);



			StandardMessage standardMessage2 = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSD.ShapeStyleArchive")]);

			standardFieldInfo = ImpProtos.CreateField((DefMessageField)standardMessage2.defMsg.Fields[10], new Aspose.Cells.Protobufs.ProtobufTag(10, Aspose.Cells.Protobufs.WireType.Varint), 1u);
			standardMessage2.fields.Add(standardFieldInfo);

			StandardMessage standardMessage3 = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSS.StyleArchive")]);
			standardFieldInfo = ImpProtos.CreateField((DefMessageField)standardMessage3.defMsg.Fields[4], new Aspose.Cells.Protobufs.ProtobufTag(4, Aspose.Cells.Protobufs.WireType.Varint), true);
			standardMessage3.fields.Add(standardFieldInfo);



			// The header references the fixed id 903863 as field 3 and ExpDocument.stylesheet_ID
			// as field 5. The stylesheet_ID parameter is not read here.
			standardMessage3.mesgs.Add(MessageMgr.Add_TSP_Reference(903863, 3));
			standardMessage3.mesgs.Add(MessageMgr.Add_TSP_Reference(ExpDocument.stylesheet_ID, 5));
			standardMessage3.tag.WireType = Aspose.Cells.Protobufs.WireType.LengthDelimited;
			standardMessage3.tag.FieldIndex = 1;
			standardMessage3.size = standardMessage3.GetSize();
			standardMessage2.mesgs.Add(standardMessage3);



			standardMessage2.tag.WireType = Aspose.Cells.Protobufs.WireType.LengthDelimited;
			standardMessage2.tag.FieldIndex = 1;
			standardMessage2.size = standardMessage2.GetSize();
			standardMessage.mesgs.Add(standardMessage2);


			// The shape properties message sets field 11 to true and is itself attached as field
			// 11 of the outer message.
			StandardMessage standardMessage4 = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSWP.ShapeStylePropertiesArchive")]);

			standardFieldInfo = ImpProtos.CreateField((DefMessageField)standardMessage4.defMsg.Fields[11], new Aspose.Cells.Protobufs.ProtobufTag(11, Aspose.Cells.Protobufs.WireType.Varint), true);
			standardMessage4.fields.Add(standardFieldInfo);
			standardMessage4.tag.WireType = Aspose.Cells.Protobufs.WireType.LengthDelimited;
			standardMessage4.tag.FieldIndex = 11;
			standardMessage4.size = (standardMessage4.GetSize());
			standardMessage.mesgs.Add(standardMessage4);
			standardMessage.size = (standardMessage.GetSize());
			return standardMessage;

		}
		/// <summary>
		/// Builds a CellStyleArchive: a StyleArchive header referencing body_cell_style_ID (field
		/// 3) and the stylesheet (field 5), followed by cell properties attached as field 11. The
		/// properties hold wrapping, vertical alignment and an optional fill.
		/// </summary>
		internal StandardMessage Add_Cell_Style(long stylesheet_ID, Style style, long body_cell_style_ID)
		{
			StandardMessage standardMessage = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TST.CellStyleArchive")], true);
			StandardFieldInfo standardFieldInfo = ImpProtos.CreateField((DefMessageField)standardMessage.defMsg.Fields[10], new Aspose.Cells.Protobufs.ProtobufTag(10, Aspose.Cells.Protobufs.WireType.Varint), 1u);
			standardMessage.fields.Add(standardFieldInfo);
			StandardMessage standardMessage2 = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSS.StyleArchive")]);
			StandardFieldInfo standardFieldInfo2 = ImpProtos.CreateField((DefMessageField)standardMessage2.defMsg.Fields[4], new Aspose.Cells.Protobufs.ProtobufTag(4, Aspose.Cells.Protobufs.WireType.Varint), true);
			StandardMessage standardMessage3 = MessageMgr.Add_TSP_Reference(body_cell_style_ID, 3);
			StandardMessage standardMessage4 = MessageMgr.Add_TSP_Reference(stylesheet_ID, 5);
			standardMessage2.fields.Add(standardFieldInfo2);
			standardMessage2.mesgs.Add(standardMessage3);
			standardMessage2.mesgs.Add(standardMessage4);

			standardMessage2.tag.WireType = Aspose.Cells.Protobufs.WireType.LengthDelimited;
			standardMessage2.tag.FieldIndex = 1;
			standardMessage2.size = standardMessage2.GetSize();
			standardMessage.mesgs.Add(standardMessage2);
			StandardMessage standardMessage5 = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TST.CellStylePropertiesArchive")]);


			// Unlike the font flags, wrapping is always written to field 3, whether true or false.
			standardFieldInfo2 = ImpProtos.CreateField((DefMessageField)standardMessage5.defMsg.Fields[3], new Aspose.Cells.Protobufs.ProtobufTag(3, Aspose.Cells.Protobufs.WireType.Varint), style.IsTextWrapped);
			standardMessage5.fields.Add(standardFieldInfo2);



			// Bottom maps to 2, Center to 1 and Top to 0. Any other vertical alignment also stays
			// at 0.
			int num = 0;
			if (style.VerticalAlignment == TextAlignmentType.Bottom)
			{
				num = 2;
			}
			else if (style.VerticalAlignment == TextAlignmentType.Center)
			{
				num = 1;
			}
			else if (style.VerticalAlignment == TextAlignmentType.Top)
			{
				num = 0;
			}
			standardFieldInfo2 = ImpProtos.CreateField((DefMessageField)standardMessage5.defMsg.Fields[8], new Aspose.Cells.Protobufs.ProtobufTag(8, Aspose.Cells.Protobufs.WireType.Varint), num);
			standardMessage5.fields.Add(standardFieldInfo2);





			StandardMessage standardMessage6 = null;
			// A fill is emitted only when one is applied and the pattern is not None. Otherwise
			// the properties carry no fill child at all.
			if (style.IsFillApplied && style.Pattern != BackgroundType.None)
			{
				// A solid fill stores only ForegroundColor; BackgroundColor is not used on this
				// path.
				if (!style.IsGradient)
				{
					standardMessage6 = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSD.FillArchive")]);
					StandardMessage standardMessage7 = MessageMgr.Add_TSP_Color(1, style.ForegroundColor, 1);
					standardMessage6.mesgs.Add(standardMessage7);

					standardMessage6.tag.WireType = Aspose.Cells.Protobufs.WireType.LengthDelimited;
					standardMessage6.tag.FieldIndex = 1;
					standardMessage6.size = standardMessage6.GetSize();
					standardMessage5.mesgs.Add(standardMessage6);
				}
				else
				{
					// Only these four gradient types produce a fill. Any other gradient type
					// leaves standardMessage6 null, and no fill is added.
					if (style.GradientStyleType == GradientStyleType.Horizontal ||
						style.GradientStyleType == GradientStyleType.Vertical ||
						style.GradientStyleType == GradientStyleType.DiagonalUp ||
						style.GradientStyleType == GradientStyleType.DiagonalDown
						)
					{
						standardMessage6 = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSD.FillArchive")]);
						StandardMessage standardMessage6_2 = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSD.GradientArchive")]);


						// The gradient message sets field 1 to 0, field 3 to 1f and field 4 to
						// false before the stops are added.
						StandardFieldInfo standardFieldInfo3 = ImpProtos.CreateField((DefMessageField)standardMessage6_2.defMsg.Fields[1], new Aspose.Cells.Protobufs.ProtobufTag(1, Aspose.Cells.Protobufs.WireType.LengthDelimited), 0);
						standardMessage6_2.fields.Add(standardFieldInfo3);
						standardFieldInfo3 = ImpProtos.CreateField((DefMessageField)standardMessage6_2.defMsg.Fields[3], new Aspose.Cells.Protobufs.ProtobufTag(3, Aspose.Cells.Protobufs.WireType.Fixed32), 1f);
						standardMessage6_2.fields.Add(standardFieldInfo3);
						standardFieldInfo3 = ImpProtos.CreateField((DefMessageField)standardMessage6_2.defMsg.Fields[4], new Aspose.Cells.Protobufs.ProtobufTag(4, Aspose.Cells.Protobufs.WireType.Varint), false);
						standardMessage6_2.fields.Add(standardFieldInfo3);



						// Two stops are created. The first has field 2 = 0.0 with ForegroundColor,
						// and the second has field 2 = 1 with BackgroundColor. Both set field 3 to
						// 0.5. Their order of addition is the order they are serialized.
						StandardMessage standardMessage6_3 = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSD.GradientArchive.GradientStop")]);
						standardFieldInfo3 = ImpProtos.CreateField((DefMessageField)standardMessage6_3.defMsg.Fields[2], new Aspose.Cells.Protobufs.ProtobufTag(2, Aspose.Cells.Protobufs.WireType.Fixed32), 0.0f);
						standardMessage6_3.fields.Add(standardFieldInfo3);
						standardFieldInfo3 = ImpProtos.CreateField((DefMessageField)standardMessage6_3.defMsg.Fields[3], new Aspose.Cells.Protobufs.ProtobufTag(3, Aspose.Cells.Protobufs.WireType.Fixed32), 0.5f);
						standardMessage6_3.fields.Add(standardFieldInfo3);
						StandardMessage standardMessage6_4 = MessageMgr.Add_TSP_Color(1, style.ForegroundColor, 1);
						standardMessage6_3.mesgs.Add(standardMessage6_4);
						standardMessage6_3.tag.WireType = Aspose.Cells.Protobufs.WireType.LengthDelimited;
						standardMessage6_3.tag.FieldIndex = 2;
						standardMessage6_3.size = standardMessage6_3.GetSize();
						standardMessage6_2.mesgs.Add(standardMessage6_3);


						StandardMessage standardMessage6_5 = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSD.GradientArchive.GradientStop")]);
						standardFieldInfo3 = ImpProtos.CreateField((DefMessageField)standardMessage6_5.defMsg.Fields[2], new Aspose.Cells.Protobufs.ProtobufTag(2, Aspose.Cells.Protobufs.WireType.Fixed32), 1f);
						standardMessage6_5.fields.Add(standardFieldInfo3);
						standardFieldInfo3 = ImpProtos.CreateField((DefMessageField)standardMessage6_5.defMsg.Fields[3], new Aspose.Cells.Protobufs.ProtobufTag(3, Aspose.Cells.Protobufs.WireType.Fixed32), 0.5f);
						standardMessage6_5.fields.Add(standardFieldInfo3);
						standardMessage6_4 = MessageMgr.Add_TSP_Color(1, style.BackgroundColor, 1);
						standardMessage6_5.mesgs.Add(standardMessage6_4);
						standardMessage6_5.tag.WireType = Aspose.Cells.Protobufs.WireType.LengthDelimited;
						standardMessage6_5.tag.FieldIndex = 2;
						standardMessage6_5.size = standardMessage6_5.GetSize();
						standardMessage6_2.mesgs.Add(standardMessage6_5);

						StandardMessage standardMessage6_6 = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[(".TSD.AngleGradientArchive")]);
						float angle = 0.0f;
						// Variants 1 and 3 give the same value, and variant 2 differs from it by
						// π. All values are multiples of π/4; for example, Horizontal gives
						// 4.712389 (3π/2) for variant 1 and 1.5707964 (π/2) for variant 2. A
						// Variant outside 1–3 leaves the angle at 0.
						switch (style.GradientStyleType)
						{
							case GradientStyleType.Horizontal:
								if (style.Variant == 1)
								{
									angle = 4.712389f;
								}
								else if (style.Variant == 2)
								{
									angle = 1.5707964f;
								}
								else if (style.Variant == 3)
								{
									angle = 4.712389f;
								}
								break;
							case GradientStyleType.Vertical:
								if (style.Variant == 1)
								{
									angle = 0f;
								}
								else if (style.Variant == 2)
								{
									angle = 3.1415927f;
								}
								else if (style.Variant == 3)
								{
									angle = 0f;
								}
								break;
							case GradientStyleType.DiagonalUp:
								if (style.Variant == 1)
								{
									angle = 5.497787f;
								}
								else if (style.Variant == 2)
								{
									angle = 2.3561945f;
								}
								else if (style.Variant == 3)
								{
									angle = 5.497787f;
								}
								break;
							case GradientStyleType.DiagonalDown:
								if (style.Variant == 1)
								{
									angle = 3.9269907f;
								}
								else if (style.Variant == 2)
								{
									angle = 0.7853982f;
								}
								else if (style.Variant == 3)
								{
									angle = 3.9269907f;
								}
								break;
						}
						// The angle goes into field 2 of the AngleGradientArchive, which is then
						// attached to the gradient as field 5.
						standardFieldInfo3 = ImpProtos.CreateField((DefMessageField)standardMessage6_6.defMsg.Fields[2], new Aspose.Cells.Protobufs.ProtobufTag(2, Aspose.Cells.Protobufs.WireType.Fixed32), angle);
						standardMessage6_6.fields.Add(standardFieldInfo3);

						standardMessage6_6.tag.WireType = Aspose.Cells.Protobufs.WireType.LengthDelimited;
						standardMessage6_6.tag.FieldIndex = 5;
						standardMessage6_6.size = standardMessage6_6.GetSize();
						standardMessage6_2.mesgs.Add(standardMessage6_6);



						// The gradient is attached as field 2 of the FillArchive, and the fill in
						// turn becomes field 1 of the cell properties.
						standardMessage6_2.tag.FieldIndex = 2;
						standardMessage6_2.size = standardMessage6_2.GetSize();
						standardMessage6.mesgs.Add(standardMessage6_2);

						

						standardMessage6.tag.WireType = Aspose.Cells.Protobufs.WireType.LengthDelimited;
						standardMessage6.tag.FieldIndex = 1;
						standardMessage6.size = standardMessage6.GetSize();
						standardMessage5.mesgs.Add(standardMessage6);
					}
				}
			}
			// Sizes are finalized innermost first: the properties here, then the outer
			// CellStyleArchive, so each GetSize sees children that are already complete.
			standardMessage5.tag.WireType = Aspose.Cells.Protobufs.WireType.LengthDelimited;
			standardMessage5.tag.FieldIndex = 11;
			standardMessage5.size = (standardMessage5.GetSize());
			standardMessage.mesgs.Add(standardMessage5);
			standardMessage.size = (standardMessage.GetSize());
			return standardMessage;
		}
		internal void AddTSTCellStyleArchive(long identifier, long stylesheet_ID, Style style, long body_cell_style_ID)
		{
			// Same sequence as the paragraph wrapper, but with type 6004: archive info first, then
			// the cell style appended, then the root size recalculated.
			int MessageInfo_type = 6004;
			string MessageInfo_version = "1,0,5";
			MessageMgr.Add_TSP_ArchiveInfo(_root, identifier, MessageInfo_type, MessageInfo_version);
			StandardMessage standardMessage = this.Add_Cell_Style(stylesheet_ID, style, body_cell_style_ID);
			MessageTreeNode.AddChildToLast(_root, new MessageTreeNode(standardMessage));
			MessageTreeNode.ReCalculateSize(_root);
		}
	}
}
