/*
 * Builds scene elements from child groups. The group override measures each group in thousandths,
 * pushes it as a named group, and uses the kind in Slot46 to create, reuse or drop the current
 * element; CreateElement adds new elements to the current container. Later groups marked in euby
 * fill that element with text, lines or a description, and selected groups set alignment or
 * visibility. Kinds 212 and 214 are processed as a nested path handed to the element, and kind 207
 * switches ProcessLine and ProcessGroup into collecting text for a TextBlock.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Text;

internal sealed class FrameElementWriter : SceneBuilder {
	/// <summary>
	/// Element that later groups write into. It is null when none is active.
	/// </summary>
	private Element2 currentElement;
	private bool collectingText;
	private StringBuilder textBuffer = new StringBuilder();
	/// <summary>
	/// FO_LEADER serves as the idle kind and is restored whenever the current element is dropped.
	/// </summary>
	private PropertyId currentKind = PropertyId.FO_LEADER;

	public FrameElementWriter(DocumentContext2 context, List<SizedItem> items, bool flag) : base(context, items, flag) {
	}

	public override string GetTitle() {
		return StringDecoder2.GetString(1579565712);
	}

	private PointF GetElementPosition(ChildGroup group) {
		// Position is the running offsets gted and gtec.gfad() plus the optional Slot23 and Slot29
		// offsets, all divided by 1000. For example, gted 12000 and Slot23 500 give x 12.5.
		float dx = 0f;
		float dy = 0f;
		if (group.HasProperty(TypeRegistry5.Slot23)) {
			dx = (int)group.GetProperty(TypeRegistry5.Slot23) / 1000f;
		}
		if (group.HasProperty(TypeRegistry5.Slot29)) {
			dy = (int)group.GetProperty(TypeRegistry5.Slot29) / 1000f;
		}
		return new PointF(gted / 1000f + dx, gtec.gfad() / 1000f + dy);
	}

	private static SizeF GetElementSize(ChildGroup group) {
		// Unlike the offsets, both size slots are read without a presence check.
		float width = (int)group.GetProperty(TypeRegistry5.Slot48) / 1000f;
		return new SizeF(width, (int)group.GetProperty(TypeRegistry5.Slot49) / 1000f);
	}

	private TextFont GetElementFont(ChildGroup group) {
		if (group.HasProperty(TypeRegistry5.Slot3)) {
			SymbolInfo symbol = (SymbolInfo)group.GetProperty(TypeRegistry5.Slot3);
			// Slot4 is read only when Slot3 is present. Without Slot3 the element gets no font.
			int size = (int)group.GetProperty(TypeRegistry5.Slot4);
			return Host.fywa(symbol, size, symbol.Length()).bhse();
		}
		return null;
	}

	private void CreateElement(PropertyId kind, PointF position, SizeF size, TextFont font, string text, float centerY) {
		currentKind = kind;
		// Except for PR_ROLE and PR_RETRIEVE_CLASS_NAME, the element is centred vertically on the
		// group: centerY 50 and height 20 give y 40.
		if (kind != PropertyId.PR_ROLE) {
			if (kind != PropertyId.PR_RETRIEVE_CLASS_NAME) {
				position = new PointF(position.X, centerY - size.Height / 2f);
			}
		}
		switch (kind) {
		case PropertyId.PR_RETRIEVE_CLASS_NAME: {
				TextBlock block = new TextBlock(position, text, size, false);
				block.SetFont(font);
				currentElement = block;
				break;
			}
		case PropertyId.PR_ROLE:
			// A PR_ROLE with zero height creates no element, so the type checks later drop any
			// text meant for it.
			if (size.Height == 0f) {
				currentElement = null;
			} else {
				LabelShape2 label = new LabelShape2(position, text, size);
				label.GetResources().eqvu(StringDecoder2.GetString(1579536262), StringDecoder2.GetString(1580695755));
				if (font != null) {
					label.SetFont(font);
				}
				currentElement = label;
			}
			break;
		case PropertyId.PR_RETRIEVE_POSITION: {
				TextLabel label = new TextLabel(position, text, 10f);
				currentElement = label;
				break;
			}
		case PropertyId.PR_RICHNESS: {
				MultiLineLabel lines = new MultiLineLabel(position, text, new List<string>(), 0);
				lines.SetFont(font);
				lines.SetTextSize(size);
				currentElement = lines;
				break;
			}
		case PropertyId.PR_RETRIEVE_POSITION_WITHIN_TABLE: {
				VisitorAcceptor2 acceptor = new VisitorAcceptor2(position, text, 10f);
				currentElement = acceptor;
				break;
			}
		case PropertyId.FO_LEADER:
			currentElement = null;
			break;
		case PropertyId.PR_RIGHT:
			break;
		}
		if (currentElement != null) {
			CurrentContainer().AddChild(currentElement);
		}
	}

	private static string JoinText(List<CounterNode> nodes) {
		StringBuilder builder = new StringBuilder();
		foreach (CounterNode node in nodes) {
			// Only CommandBuilder nodes contribute text; all other nodes are skipped.
			CommandBuilder command = node as CommandBuilder;
			if (command == null) {
				continue;
			}
			builder.Append(command.BuildText());
		}
		return builder.ToString();
	}

	private static bool IsSelected(ChildGroup group) {
		if (!group.HasProperty(TypeRegistry5.Slot51)) {
			return false;
		}
		return (PropertyId)group.GetProperty(TypeRegistry5.Slot51) == PropertyId.PR_MARGIN_LEFT;
	}

	/// <summary>
	/// While text is being collected, each new line after the first adds a newline. It also highlights
	/// the current element when it is a TextBlock.
	/// </summary>
	protected override void ProcessLine(Container3 line) {
		if (collectingText && textBuffer.Length != 0) {
			TextBlock block = currentElement as TextBlock;
			if (block != null) {
				block.SetIsHighlighted(true);
			}
			textBuffer.Append('\n');
		}
		base.ProcessLine(line);
	}

	protected override void ProcessGroup(CommandBuilder group) {
		// While a 207 group is being collected, text goes to textBuffer instead of normal group
		// handling.
		if (collectingText) {
			textBuffer.Append(group.BuildText());
			return;
		}
		base.ProcessGroup(group);
	}

	protected override void __n178ff60e3b859f093f6caceb(ChildGroup group) {
		// Bounds are the running offsets and the group size in thousandths. centerY is the middle
		// of the bounds after the matrix built from the group level is applied.
		RectangleF bounds = new RectangleF(gted / 1000f, gtec.gfad() / 1000f, group.GetWidth() / 1000f, group.GetHeight() / 1000f);
		TransformMatrix4 matrix = new TransformMatrix4();
		matrix.ffsg(0f, group.GetLevel() / 1000f);
		bounds = matrix.ffse(bounds);
		float centerY = bounds.Top + bounds.Height / 2f;
		string name = ReadLinkTarget(group);
		PushGroup(name, bounds);
		// The finally block pops the pushed group on every path, including both early returns.
		try {
			if (group.HasProperty(TypeRegistry5.Slot46)) {
				PropertyId kind = (PropertyId)(int)group.GetProperty(TypeRegistry5.Slot46);
				if (kind == PropertyId.FO_LEADER) {
					currentElement = null;
					currentKind = kind;
				} else if (kind != PropertyId.PR_RULE_THICKNESS) {
					// Consecutive groups with the same name share one element instead of creating
					// another.
					if (currentElement == null || currentElement.GetName() != name) {
						CreateElement(kind, GetElementPosition(group), GetElementSize(group), GetElementFont(group), ReadAltText(group), centerY);
						if (currentElement != null) {
							currentElement.SetName(name);
						}
					}
				}
			}
			if (group.HasProperty(TypeRegistry5.euby) && (PropertyId)group.GetProperty(TypeRegistry5.euby) == PropertyId.PR_MARGIN_LEFT) {
				switch (currentKind) {
				case PropertyId.PR_RICHNESS: {
						MultiLineLabel lines = currentElement as MultiLineLabel;
						if (lines != null) {
							if (lines.GetLines() == null) {
								lines.SetLines(new List<string>());
							}
							// Each marked group adds one line. One particular decoded string is
							// stored as an empty line instead.
							string line = JoinText(group.children);
							if (StringDecoder2.GetString(1579536273).Equals(line)) {
								line = string.Empty;
							}
							lines.GetLines().Add(line);
							if (IsSelected(group)) {
								// Alignment is the index of the selected line, for example 2 when
								// it was the third line added.
								lines.SetAlignment(lines.GetLines().Count - 1);
							}
						}
						break;
					}
				case PropertyId.PR_ROLE: {
						LabelShape2 label = currentElement as LabelShape2;
						if (label != null) {
							label.SetText(JoinText(group.children));
						}
						break;
					}
				case PropertyId.PR_RETRIEVE_POSITION_WITHIN_TABLE: {
						VisitorAcceptor2 acceptor = currentElement as VisitorAcceptor2;
						if (acceptor != null) {
							acceptor.SetDescription(JoinText(group.children));
						}
						break;
					}
				}
			}
			if (IsSelected(group)) {
				PropertyId kind = currentKind;
				if (kind != PropertyId.PR_RETRIEVE_POSITION) {
					if (kind == PropertyId.PR_RETRIEVE_POSITION_WITHIN_TABLE) {
						VisitorAcceptor2 acceptor = currentElement as VisitorAcceptor2;
						if (acceptor != null) {
							acceptor.SetVisible4(true);
						}
					}
				} else {
					TextLabel label = currentElement as TextLabel;
					if (label != null) {
						label.SetVisible4(true);
					}
				}
			}
			if (group.HasProperty(TypeRegistry5.Slot46)) {
				// Children are processed with the offsets zeroed, so their positions are relative
				// to this group. Afterwards gted advances past the group by its width.
				if ((int)group.GetProperty(TypeRegistry5.Slot46) == 214 || (int)group.GetProperty(TypeRegistry5.Slot46) == 212) {
					if (currentElement != null) {
						BeginPath();
						gtec.gfaf();
						int savedX = gted;
						gted = 0;
						gtec.gfae(0);
						base.__n178ff60e3b859f093f6caceb(group);
						if (currentElement != null) {
							// The container active while the children were processed is given to
							// the element, then removed from the current container after PopState.
							currentElement.SetContainer(CurrentContainer());
						}
						PopState();
						gtec.gfag();
						gted = savedX + group.GetWidth();
						if (currentElement != null) {
							CurrentContainer().RemoveChild(currentElement.GetContainer());
						}
						currentElement = null;
						currentKind = PropertyId.FO_LEADER;
						// Returning here skips the final base call, so the children are not
						// processed twice; the 207 branch does the same.
						return;
					}
				}
			}
			if (group.HasProperty(TypeRegistry5.Slot46) && (int)group.GetProperty(TypeRegistry5.Slot46) == 207) {
				collectingText = true;
				base.__n178ff60e3b859f093f6caceb(group);
				collectingText = false;
				TextBlock block = currentElement as TextBlock;
				if (block != null) {
					// Lines are joined with '\n', so lines "ab" and "cd" give "ab\ncd".
					block.SetText(textBuffer.ToString());
				}
				// Clearing the buffer lets the next 207 group start empty.
				textBuffer.Length = 0;
				currentElement = null;
				currentKind = PropertyId.FO_LEADER;
				return;
			}
			base.__n178ff60e3b859f093f6caceb(group);
		} finally {
			PopGroup();
		}
	}
}
