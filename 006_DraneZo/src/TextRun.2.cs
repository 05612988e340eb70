/*
 * Shows a string one character code at a time on a canvas. Execute checks the operands, reads the
 * current point and the font's matrix and type, then feeds each code through ProcessCode into
 * ExecuteOpcode. ExecuteOpcode finds a TextSpan for the code and, for composite fonts, picks a
 * descendant font by one of several code-splitting schemes. RenderGlyph turns a GlyphCode span
 * into an outline on the current path and advances the pen. For font types 1, 3 and 42 lacking a
 * particular entry, Execute instead pushes a fresh TextRun that handles one code per call. State
 * is shared through the fields and through entries written into the font's ConfigSection, such as
 * the chosen descendant and pending bytes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TextRun : ActionRegistry
{
	private bool initialized;
	private string text;
	/// <summary>
	/// Index of the code being handled; -1 before the first step of a stepwise run, so the first
	/// call translates nothing.
	/// </summary>
	private int position;
	private float scaleX;
	private float scaleY;
	private float x;
	private float y;
	/// <summary>
	/// Span found for the latest code; RenderGlyph draws it only when it is a GlyphCode, and
	/// stepwise runs translate by its Start2 and Spacing.
	/// </summary>
	private TextSpan currentSpan;
	/// <summary>
	/// Font section that codes are drawn with: the font itself for types 1, 3 and 42, or the chosen
	/// descendant of a type 0 font.
	/// </summary>
	private ConfigSection currentFont;
	private bool active;
	private CanvasState2 state;
	[NonSerialized]
	private Matrix fontMatrix;
	/// <summary>
	/// -1 outside a direct run; RenderGlyph treats only 0 specially, so -1 takes the same branch as
	/// other types.
	/// </summary>
	private int fontType = -1;

	public TextRun()
	{
		if (!initialized)
		{
			InitializeOperandTypes();
			initialized = true;
		}
	}

	/// <summary>
	/// Stepwise form: text is already set, so each later Execute skips the operand checks.
	/// </summary>
	public TextRun(string text, float scaleX, float scaleY, float x, float y)
	{
		this.text = text;
		position = -1;
		this.scaleX = scaleX;
		this.scaleY = scaleY;
		this.x = x;
		this.y = y;
	}

	public TextRun(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKind()
	{
		return (StringTable5.Lookup(-845032258));
	}

	private void InitializeOperandTypes()
	{
		coxn = new Type[] { typeof(TextSegment6), typeof(BoolValue) };
	}

	/// <summary>
	/// Picks its mode by whether text is set: a direct run handles the whole string in one call and
	/// returns true, while a stepwise run handles one code per call and returns false until the
	/// codes are used up.
	/// </summary>
	public override bool Execute(EvalStack graphTags)
	{
		CanvasState2 sink = graphTags.__n9ceaa4ac80af10b144b7e2f3();
		if (text == null)
		{
			// Operands are checked top-down, a BoolValue on top and a TextSegment6 beneath; either
			// mismatch reports UnsupportedError and returns true without drawing.
			if (!graphTags.MatchesTypes(typeof(BoolValue)))
			{
				DocumentItem.ReportError(graphTags, new UnsupportedError());
				return (true);
			}

			graphTags.PeekAsBoolValue();
			if (!graphTags.MatchesTypes(typeof(TextSegment6)))
			{
				DocumentItem.ReportError(graphTags, new UnsupportedError());
				return (true);
			}

			PointF? stringStart = sink.GetCurrentPoint();
			if (!stringStart.HasValue)
			{
				DocumentItem.ReportError(graphTags, new PlaceholderOperator());
				return (true);
			}

			float startX = stringStart.Value.X;
			float startY = stringStart.Value.Y;
			string strText = graphTags.PeekAsArrayRef().GetString();
			float originY = startY;
			float[] matrixValues = sink.__nfdba9b1932336ea9e0d8addd().__nf0131afcee90bb640127ef83(StringTable5.Lookup(-844877527)).ToFloatArray();
			// Translation comes from the x and y fields, which are zero here because a direct run
			// resets them at its end.
			Matrix matrix = new Matrix(matrixValues[0], matrixValues[1], matrixValues[2], matrixValues[3], x, y);
			// The diagonal entries become the run scale; a matrix [0.012 0 0 0.012 0 0] gives
			// 0.012 for both, which RenderGlyph uses for offsets and advances.
			scaleX = matrixValues[0];
			scaleY = matrixValues[3];
			int type = sink.__nfdba9b1932336ea9e0d8addd().GetInt(StringTable5.Lookup(-844776370));
			// These types are not drawn here when the entry RenderGlyph reads its outline font
			// from is missing; a stepwise TextRun holding the string and start point goes on the
			// execution stack instead.
			if (type == 1 || type == 3 || type == 42)
			{
				if (sink.__nfdba9b1932336ea9e0d8addd().GetEntryByName(StringTable5.Lookup(-845041637)) == null)
				{
					graphTags.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
					((ObjectList) graphTags.__nabea2c66d3e909f4f17241a1()).Push(new TextRun(strText, scaleX, scaleY, startX, startY));
					return (false);
				}
			}

			// state and fontType must be set before the loop because RenderGlyph reads them.
			text = strText;
			position = 0;
			x = startX;
			y = startY;
			active = true;
			state = sink;
			fontType = type;
			fontMatrix = matrix;
			// Each code is resolved and then drawn right away, since the next code overwrites
			// currentSpan.
			for (int i = 0; i < strText.Length; i++)
			{
				ProcessCode(graphTags, strText[i]);
				position++;
				if (currentSpan != null)
				{
					RenderGlyph(graphTags);
				}
			}

			RectangleF bounds = sink.GetCurrentPath().bjxn();
			// The filled area is the path bounds widened by the stroke width on each side: X 10,
			// width 50 and stroke 2 give X 8, width 54, with height unchanged.
			RectangleF window = new RectangleF(bounds.X - (float) sink.GetStrokeWidth(), bounds.Y, bounds.Width + 2f * (float) sink.GetStrokeWidth(), bounds.Height);
			graphTags.__n9ceaa4ac80af10b144b7e2f3().FillTextured(window, graphTags);
			graphTags.__n9ceaa4ac80af10b144b7e2f3().GetCurrentPath().bjxq();
			// Uses the final x after all advances but originY, so vertical advances are dropped
			// here.
			graphTags.__n9ceaa4ac80af10b144b7e2f3().GetCurrentPath().bjxd(x, originY);
			// Clears the chosen descendant and the flag that composite schemes write, so the next
			// string starts with no descendant chosen.
			if (sink.__nfdba9b1932336ea9e0d8addd().GetEntryByName(StringTable5.Lookup(-845032113)) != null)
			{
				sink.__nfdba9b1932336ea9e0d8addd().SetEntryByName(StringTable5.Lookup(-845032113), null);
			}

			if (sink.__nfdba9b1932336ea9e0d8addd().GetEntryByName(StringTable5.Lookup(-845032100)) != null)
			{
				sink.__nfdba9b1932336ea9e0d8addd().SetEntryByName(StringTable5.Lookup(-845032100), null);
			}

			// Fields return to their idle values, so a later direct run on this instance starts
			// from the same state.
			text = null;
			position = -1;
			scaleX = scaleY = 0f;
			x = y = 0f;
			active = false;
			state = null;
			fontType = -1;
			fontMatrix = null;
			return (true);
		}

		// Before moving on, the canvas is translated by the previous code's advance; a span whose
		// text contains either looked-up string gets half its Start2 added, so Start2 6 translates
		// by 9.
		if (position >= 0 && currentSpan != null)
		{
			float baseSpacer = 0f;
			if (currentSpan.GetText().Contains(StringTable5.Lookup(-844883550)) || currentSpan.GetText().Contains(StringTable5.Lookup(-844883703)))
			{
				baseSpacer = currentSpan.Start2 / 2f;
			}

			sink.Translate(currentSpan.Start2 + baseSpacer, currentSpan.Spacing);
		}

		// Trace for "ab": call 1 (position -1) translates nothing, handles 'a' and returns false;
		// call 2 translates by 'a' and handles 'b'; call 3 translates by 'b', reaches position 2
		// and finishes with true.
		position++;
		if (position >= text.Length)
		{
			// Finishing mirrors the direct run, but it passes y and leaves the fields set.
			RectangleF sh = graphTags.__n9ceaa4ac80af10b144b7e2f3().GetCurrentPath().bjxn();
			RectangleF window = new RectangleF(sh.X - (float) sink.GetStrokeWidth(), sh.Y, sh.Width + 2f * (float) sink.GetStrokeWidth(), sh.Height);
			graphTags.__n9ceaa4ac80af10b144b7e2f3().FillTextured(window, graphTags);
			graphTags.__n9ceaa4ac80af10b144b7e2f3().GetCurrentPath().bjxq();
			graphTags.__n9ceaa4ac80af10b144b7e2f3().GetCurrentPath().bjxd(x, y);
			if (sink.__nfdba9b1932336ea9e0d8addd().GetEntryByName(StringTable5.Lookup(-845032113)) != null)
			{
				sink.__nfdba9b1932336ea9e0d8addd().SetEntryByName(StringTable5.Lookup(-845032113), null);
			}

			if (sink.__nfdba9b1932336ea9e0d8addd().GetEntryByName(StringTable5.Lookup(-845032100)) != null)
			{
				sink.__nfdba9b1932336ea9e0d8addd().SetEntryByName(StringTable5.Lookup(-845032100), null);
			}

			return (true);
		}

		char tc;
		tc = text[position];
		ProcessCode(graphTags, tc);
		return (false);
	}

	/// <summary>
	/// Builds the GlyphCode's outline from the font's TransformedFont, appends it to the canvas
	/// path, then advances the pen by Start2 and Spacing scaled both by the run scale and by the
	/// current font's own matrix.
	/// </summary>
	private void RenderGlyph(EvalStack graphTags)
	{
		if (currentSpan is GlyphCode)
		{
			TransformedFont font = ((FontReference2) currentFont.GetEntryByName(StringTable5.Lookup(-845041637))).__nfdba9b1932336ea9e0d8addd();
			GraphicsPath path = null;
			float[] bbox = currentFont.__nf0131afcee90bb640127ef83(StringTable5.Lookup(-844877500)).ToFloatArray();
			// Type 0 applies the run's font matrix and offsets y by the bbox's second entry; other
			// types shift x by the first entry and y by the second, scaled by the font transform's
			// fourth element.
			if (fontType == 0)
			{
				font = font.WithTransform(fontMatrix);
				// bbox[1] -200, scaleY 0.012 and stroke 1 give an offset of -2.4 + 2 = -0.4.
				float offset = -Math.Abs(bbox[1]) * scaleY + 2f * (float) state.GetStrokeWidth();
				path = font.CreateGlyphPath(((GlyphCode) currentSpan).GetDelimiter(), x, y + offset);
			}
			else
			{
				float shiftX = Math.Abs(bbox[0]) * scaleX;
				float shiftY = font.GetTransform().Elements[3] * Math.Abs(bbox[1]) * scaleY + scaleY;
				path = font.CreateGlyphPath(((GlyphCode) currentSpan).GetDelimiter(), x - shiftX, y + shiftY);
			}

			// An empty or missing outline adds nothing, but the pen still advances below.
			if (path != null && path.PointCount != 0)
			{
				state.GetCurrentPath().bjxh(path, false);
			}

			float ascent = font.GetDescriptor().biio();
			float[] matrixValues = currentFont.__nf0131afcee90bb640127ef83(StringTable5.Lookup(-844877527)).ToFloatArray();
			float matrixX = matrixValues[0];
			float matrixY = matrixValues[3];
			// Start2 600, scaleX 12 and matrixX 0.001 move x by 7.2.
			x += currentSpan.Start2 * scaleX * matrixX;
			y += currentSpan.Spacing * scaleY * matrixY;
			graphTags.__n9ceaa4ac80af10b144b7e2f3().GetCurrentPath().bjxd(x, y + ascent * scaleY * matrixY);
		}
	}

	/// <summary>
	/// Replaces the span cache section that ResolveSpan reads with a new empty one and passes the
	/// window to SetResources, so spans resolved afterwards are created afresh.
	/// </summary>
	protected internal void SetStyleFlag(EvalStack graphTags, ConfigSection win, bool universal)
	{
		win.SetEntryByName(StringTable5.Lookup(-845036422), new ConfigSection(universal));
		graphTags.__n9ceaa4ac80af10b144b7e2f3().SetResources(win);
	}

	/// <summary>
	/// Keeps one TextSpan per typeface key in a sub-section of window, creating the sub-section and
	/// a span with '\0' on first use; the same instance comes back on repeat calls and is also
	/// stored under a second key.
	/// </summary>
	protected internal TextSpan ResolveSpan(ConfigSection window, NamedKey typeface, bool universal)
	{
		ConfigSection result = window.GetNode(StringTable5.Lookup(-845036422));
		if (result == null)
		{
			result = new ConfigSection(universal);
			window.SetEntryByName(StringTable5.Lookup(-845036422), result);
		}

		TextSpan saveResult = (TextSpan) result.GetEntry((DocumentItem) typeface);
		if (saveResult == null)
		{
			saveResult = new TextSpan(typeface.Name(), '\0');
			result.SetEntry((DocumentItem) typeface, saveResult);
		}

		window.SetEntryByName(StringTable5.Lookup(-845032086), saveResult);
		return (saveResult);
	}

	/// <summary>
	/// Two-step lookup: tags[i] gives a row and rowTags at that row gives the descendant, so tags
	/// [3 0] with i 1 selects rowTags entry 0. It also resets the stored int to 0 and the flag to
	/// false, which the schemes rely on to start fresh.
	/// </summary>
	private ConfigSection SelectDescendant(int i, ConfigSection window, ValueList3 tags, ValueList3 rowTags)
	{
		int row = tags.GetInt(i);
		ConfigSection psg = rowTags.GetTarget(row);
		window.SetEntryByName(StringTable5.Lookup(-845032113), psg);
		window.SetInt(StringTable5.Lookup(-845032186), 0);
		window.SetBool(StringTable5.Lookup(-845032100), false);
		return (psg);
	}

	protected internal void ProcessCode(EvalStack graphTags, int data)
	{
		this.ProcessCodeWithOperand(graphTags, data, null);
	}

	/// <summary>
	/// Works on the canvas's current font section; recursive calls that target a descendant go to
	/// ExecuteOpcode directly instead.
	/// </summary>
	protected internal void ProcessCodeWithOperand(EvalStack graphTags, int data, NamedKey typeface)
	{
		CanvasState2 sink = graphTags.__n9ceaa4ac80af10b144b7e2f3();
		ConfigSection window = sink.__nfdba9b1932336ea9e0d8addd();
		ExecuteOpcode(graphTags, sink, window, data, typeface);
	}

	/// <summary>
	/// Follows the linked section upward, removing the chosen descendant of each one whose scheme
	/// is 2, 4 to 7 or 9, and stops at the first link with another scheme or with no link; schemes
	/// 3 and 8 keep their choice.
	/// </summary>
	protected void ResolveChain(ConfigSection window)
	{
		DocumentItem rowAndTagsWindow;
		rowAndTagsWindow = window.GetEntryByName(StringTable5.Lookup(-845032172));
		if (rowAndTagsWindow != null)
		{
			window = (ConfigSection) rowAndTagsWindow;
			int wtype = window.GetInt(StringTable5.Lookup(-845032158));
			if (wtype == 2 || (wtype > 3 && wtype < 8) || wtype == 9)
			{
				window.RemoveEntryByName(StringTable5.Lookup(-845032113));
				ResolveChain(window);
			}
		}
	}

	/// <summary>
	/// Resolves one code by font type: 0 picks a descendant and recurses into it, 1 and 42 look the
	/// glyph up directly, 3 schedules the font's procedure, and 2 or any other value reports
	/// NullMarker. Without a typeface, type 0 uses a fixed key and other types take the name at
	/// tags[data].
	/// </summary>
	protected internal void ExecuteOpcode(EvalStack graphTags, CanvasState2 result, ConfigSection window, int data, NamedKey typeface)
	{
		int wtype = window.GetInt(StringTable5.Lookup(-844776370));
		ValueList3 tags = window.__nf0131afcee90bb640127ef83(StringTable5.Lookup(-844877449));
		if (typeface == null)
		{
			if (wtype == 0)
			{
				typeface = new NamedKey(StringTable5.Lookup(-844715107));
			}
			else
			{
				typeface = tags.GetString(data);
			}
		}

		currentSpan = ResolveSpan(window, typeface, graphTags.IsBusy());
		switch (wtype)
		{
			case 0:
				ValueList3 rowTags = window.__nf0131afcee90bb640127ef83(StringTable5.Lookup(-845032141));
				currentFont = window.GetNode(StringTable5.Lookup(-845032113));
				// Cleared so that only a recursive call into a descendant sets a span; codes that
				// only select a descendant leave nothing to draw.
				currentSpan = null;
				switch (window.GetInt(StringTable5.Lookup(-845032158)))
				{
					// Scheme 2 alternates selector and glyph codes: codes 1, 65, 2, 66 draw 65 in
					// the descendant reached through tags[1] and 66 in the one reached through
					// tags[2], since drawing sets the flag and selecting clears it.
					case 2:
					{
						if (currentFont == null || window.__neda409f39db9c15e67974ec2(StringTable5.Lookup(-845032100)))
						{
							currentFont = SelectDescendant(data, window, tags, rowTags);
						}
						else
						{
							ExecuteOpcode(graphTags, result, currentFont, data, null);
							window.SetBool(StringTable5.Lookup(-845032100), true);
						}
					}

					break;
					// Scheme 3 starts in index 0 and switches only after the escape code: with
					// escape value E, codes 65, E, 2, 66 draw 65 in index 0 and 66 in index 2.
					case 3:
					{
						if (currentFont == null)
						{
							currentFont = SelectDescendant(0, window, tags, rowTags);
						}

						if (window.__neda409f39db9c15e67974ec2(StringTable5.Lookup(-845032100)))
						{
							currentFont = SelectDescendant(data, window, tags, rowTags);
							return;
						}

						if (data == window.GetInt(StringTable5.Lookup(-845031998)))
						{
							window.SetBool(StringTable5.Lookup(-845032100), true);
						}
						else
						{
							ExecuteOpcode(graphTags, result, currentFont, data, null);
						}
					}

					break;
					// Bit 7 picks index 0 or 1 and the low seven bits are the code, so 193 (0xC1)
					// selects index 1 and draws 65.
					case 4:
					{
						currentFont = SelectDescendant((data >> 7) & 1, window, tags, rowTags);
						ExecuteOpcode(graphTags, result, currentFont, data & 127, null);
					}

					break;
					// Scheme 5 uses byte pairs: the first is doubled and stored, and the second
					// adds its bit 7 and supplies its low seven bits, so 3 then 133 select index 7
					// and draw 5.
					case 5:
					{
						if (!window.__neda409f39db9c15e67974ec2(StringTable5.Lookup(-845032100)))
						{
							window.SetInt(StringTable5.Lookup(-845032186), data << 1);
							window.SetBool(StringTable5.Lookup(-845032100), true);
						}
						else
						{
							int mts = window.GetInt(StringTable5.Lookup(-845032186));
							mts += (data >> 7) & 1;
							currentFont = SelectDescendant(mts, window, tags, rowTags);
							ExecuteOpcode(graphTags, result, currentFont, data & 127, null);
						}
					}

					break;
					case 6:
					{
						Console.Error.WriteLine(StringTable5.Lookup(-845031980));
					}

					break;
					// Like scheme 3, but a second escape stores 256 as an offset while the flag
					// stays set: with escape E, codes E, 5 select index 5 and E, E, 5 select index
					// 261.
					case 7:
					{
						if (currentFont == null)
						{
							currentFont = SelectDescendant(0, window, tags, rowTags);
						}

						if (window.__neda409f39db9c15e67974ec2(StringTable5.Lookup(-845032100)))
						{
							if (data == window.GetInt(StringTable5.Lookup(-845031998)))
							{
								window.SetInt(StringTable5.Lookup(-845032186), 0x00000100);
							}
							else
							{
								data += window.GetInt(StringTable5.Lookup(-845032186));
								currentFont = SelectDescendant(data, window, tags, rowTags);
							}
						}
						else if (data == window.GetInt(StringTable5.Lookup(-845031998)))
						{
							window.SetBool(StringTable5.Lookup(-845032100), true);
						}
						else
						{
							ExecuteOpcode(graphTags, result, currentFont, data, null);
						}
					}

					break;
					// Starts in index 0, filling in 15 and 14 as the two switch codes when the
					// section lacks them; those codes select index 0 or 1 without drawing, and any
					// other code is drawn.
					case 8:
					{
						if (currentFont == null)
						{
							currentFont = SelectDescendant(0, window, tags, rowTags);
							if (window.GetEntryByName(StringTable5.Lookup(-845032063)) == null)
							{
								window.SetInt(StringTable5.Lookup(-845032063), 15);
							}

							if (window.GetEntryByName(StringTable5.Lookup(-845032045)) == null)
							{
								window.SetInt(StringTable5.Lookup(-845032045), 14);
							}
						}

						if (data == window.GetInt(StringTable5.Lookup(-845032063)))
						{
							currentFont = SelectDescendant(0, window, tags, rowTags);
							return;
						}

						if (data == window.GetInt(StringTable5.Lookup(-845032045)))
						{
							currentFont = SelectDescendant(1, window, tags, rowTags);
						}
						else
						{
							ExecuteOpcode(graphTags, result, currentFont, data, null);
						}
					}

					break;
					// Scheme 9 collects bytes until a range table recognises them; the pending
					// list holds earlier bytes newest first, and the stored index lets unchanged
					// descendants be reused.
					case 9:
					{
						NamedTargetGroup bps = (NamedTargetGroup) window.GetNode(StringTable5.Lookup(-845032028)).GetEntryByName(StringTable5.Lookup(-845032023));
						DocumentItem sr = window.GetEntryByName(StringTable5.Lookup(-845032005));
						DocumentItem cs = window.GetEntryByName(StringTable5.Lookup(-845031849));
						int qd = data;
						int dp = 1;
						if (sr != null)
						{
							ValueList3 ccp = (ValueList3) sr;
							int f = ccp.GetInt(0);
							// A single pending 0 marks a last byte that was only a prefix; the
							// byte is then looked up alone with length 2.
							if (ccp.Length == 1 && f == 0)
							{
								qd = data;
								dp = 2;
							}
							else if (ccp.Length == 1)
							{
								// BitConverter uses host byte order; on little-endian hosts,
								// pending 0x81 followed by 0x40 gives 0x4081.
								qd = BitConverter.ToUInt16(new byte[] { (byte) ccp.GetInt(0), (byte) data }, 0);
								dp = 2;
							}
							else if (ccp.Length == 2)
							{
								// With two pending bytes p0 (newest) and p1, p0 0x12, p1 0x34 and
								// a new byte 0x56 give 0x56341200 on little-endian hosts.
								qd = (int) BitConverter.ToUInt32(new byte[] { 0, (byte) ccp.GetInt(0), (byte) ccp.GetInt(1), (byte) data }, 0);
								dp = 4;
							}
							else
							{
								qd = (int) BitConverter.ToUInt32(new byte[] { (byte) ccp.GetInt(0), (byte) ccp.GetInt(1), (byte) ccp.GetInt(2), (byte) data }, 0);
								dp = 4;
							}

							NamedTargetGroup.zrk at = bps.GetRangeKind(qd, dp);
							int[] initialData = ccp.__n5f7c2faeea700e575abda352();
							int[] vvt = new int[initialData.Length + 1];
							Array.Copy(initialData, 0, vvt, 1, initialData.Length);
							vvt[0] = data;
							// Unmatched bytes fall back to the default glyph once the count
							// including this byte reaches bps.extra; until then they are kept, as
							// partial matches are.
							if (at == NamedTargetGroup.zrk.NoMatch)
							{
								if (ccp.Length + 1 >= bps.extra)
								{
									ResolveDefault(graphTags, result, cs, window, currentFont, tags, rowTags);
								}
								else
								{
									StorePending(vvt, graphTags, window);
								}
							}
							else if (at == NamedTargetGroup.zrk.Partial)
							{
								StorePending(vvt, graphTags, window);
							}
							else
							{
								ResolveMapped(graphTags, result, bps, qd, dp, vvt, cs, window, currentFont, tags, rowTags);
							}
						}
						else
						{
							int[] first = new int[] { data };
							NamedTargetGroup.zrk kind = bps.GetRangeKind(qd, 1);
							if (kind == NamedTargetGroup.zrk.NoMatch)
							{
								if (bps.extra == 1)
								{
									ResolveDefault(graphTags, result, cs, window, currentFont, tags, rowTags);
								}
								else
								{
									StorePending(first, graphTags, window);
								}
							}
							else if (kind == NamedTargetGroup.zrk.Partial)
							{
								// A prefix on the last code can't be completed, so [0] is stored
								// and the same byte is run again through the single-pending-zero
								// path.
								if (position == text.Length - 1)
								{
									first = new int[1];
									StorePending(first, graphTags, window);
									ExecuteOpcode(graphTags, result, window, data, null);
								}
								else
								{
									StorePending(first, graphTags, window);
								}
							}
							else
							{
								ResolveMapped(graphTags, result, bps, qd, dp, first, cs, window, currentFont, tags, rowTags);
							}
						}
					}

					break;
					default:
					{
						Console.Error.WriteLine(StringTable5.Lookup(-845031834) + window.GetInt(StringTable5.Lookup(-845032158)).ToString() + StringTable5.Lookup(-845031923));
					}

					break;
				}
				break;
			// A ready TextSpan is used as is, a ValueList3 procedure is scheduled, and a
			// TextSegment6 is decoded into a span; once a span is set, ResolveChain clears the
			// choices of linked composite fonts.
			case 1:
			case 42:
			{
				currentFont = window;
				DocumentItem textTypeface = window.GetNode(StringTable5.Lookup(-844877348)).GetEntry((DocumentItem) typeface);
				if (textTypeface is TextSpan)
				{
					currentSpan = (TextSpan) textTypeface;
					ResolveChain(window);
					return;
				}

				if (textTypeface is ValueList3)
				{
					// The operand stack receives the session value, the font and the key, and the
					// procedure is pushed above a ContextApplyStep for the same font.
					graphTags.Push(graphTags.GetSessionState().__naac6a482ec35b7d82c32a6ce());
					graphTags.Push((DocumentItem) window);
					graphTags.Push((DocumentItem) typeface);
					((ObjectList) graphTags.__nabea2c66d3e909f4f17241a1()).Push(new ContextApplyStep(window));
					((ObjectList) graphTags.__nabea2c66d3e909f4f17241a1()).Push(textTypeface);
					return;
				}

				if (textTypeface is TextSegment6)
				{
					ConfigSection textOne = window.GetNode(StringTable5.Lookup(-844877577));
					CharStringReader nn = new CharStringReader(graphTags.GetSessionState().__naac6a482ec35b7d82c32a6ce(), graphTags.IsBusy(), textOne, graphTags);
					try
					{
						TextSpan td = nn.Decode((TextSegment6) textTypeface, typeface.Name());
						currentSpan = td;
					}
					catch (IOException)
					{
						Console.Error.WriteLine(StringTable5.Lookup(-845031907) + typeface + StringTable5.Lookup(-845045948));
					}

					ResolveChain(window);
					return;
				}

				Console.Error.WriteLine(StringTable5.Lookup(-845031740) + textTypeface);
			}

				break;
			// Uses one procedure array with the typeface key as operand, or else the other array
			// with the raw code; NullSurrogate is pushed last of the four items.
			case 3:
			{
				currentFont = window;
				ValueList3 tag = window.__nf0131afcee90bb640127ef83(StringTable5.Lookup(-845031728));
				if (tag != null)
				{
					graphTags.Push((DocumentItem) window);
					graphTags.Push((DocumentItem) typeface);
				}
				else
				{
					tag = window.__nf0131afcee90bb640127ef83(StringTable5.Lookup(-845031697));
					graphTags.Push((DocumentItem) window);
					graphTags.Push(data);
				}

				((ObjectList) graphTags.__nabea2c66d3e909f4f17241a1()).Push(new ContextApplyStep(window));
				((ObjectList) graphTags.__nabea2c66d3e909f4f17241a1()).Push(new StepAction());
				((ObjectList) graphTags.__nabea2c66d3e909f4f17241a1()).Push(tag);
				((ObjectList) graphTags.__nabea2c66d3e909f4f17241a1()).Push(new NullSurrogate());
			}

			break;
			case 2:
			default:
				graphTags.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
				DocumentItem.ReportError(graphTags, new NullMarker());
				break;
		}
	}

	/// <summary>
	/// Replaces any pending list the section held; ResolveDefault and ResolveMapped remove it once
	/// a code is resolved.
	/// </summary>
	private void StorePending(int[] poolQueue, EvalStack st, ConfigSection window)
	{
		ValueList3 trans = new ValueList3(poolQueue, st.IsBusy());
		window.SetEntryByName(StringTable5.Lookup(-845032005), trans);
	}

	/// <summary>
	/// Switches to index 0 unless it is already current, runs the fixed default key with code -1,
	/// then drops the pending bytes.
	/// </summary>
	private void ResolveDefault(EvalStack graphTags, CanvasState2 result, DocumentItem choice, ConfigSection window, ConfigSection text, ValueList3 tags, ValueList3 rowTags)
	{
		if (choice == null || ((IntegerValue) choice).GetInt() != 0)
		{
			text = SwitchDescendant(window, 0, tags, rowTags, result);
		}

		ExecuteOpcode(graphTags, result, text, -1, new NamedKey(StringTable5.Lookup(-844715107)));
		window.RemoveEntry(new NamedKey(StringTable5.Lookup(-845032005)));
	}

	/// <summary>
	/// FindMatch yields a descendant index and either a glyph name, passed as the typeface, or a
	/// code, passed as data; the descendant is switched only when it differs from the stored index.
	/// </summary>
	private void ResolveMapped(EvalStack graphTags, CanvasState2 result, NamedTargetGroup bps, int kt, int iv, int[] attrQueue, DocumentItem cs, ConfigSection window, ConfigSection text, ValueList3 tags, ValueList3 rowTags)
	{
		object[] san = bps.FindMatch(kt, iv);
		int sm = (int) san[0];
		if (sm == -1)
		{
			// An unmatched two-byte sequence is retried byte by byte, older first, and the older
			// glyph is rendered at once because the newer lookup overwrites currentSpan.
			if (attrQueue.Length == 2)
			{
				if (bps.GetRangeKind(attrQueue[1], 1) != NamedTargetGroup.zrk.Match)
				{
					ResolveDefault(graphTags, result, cs, window, text, tags, rowTags);
				}
				else
				{
					ResolveMapped(graphTags, result, bps, attrQueue[1], 1, new int[] { attrQueue[1] }, cs, window, text, tags, rowTags);
					RenderGlyph(graphTags);
				}

				if (bps.GetRangeKind(attrQueue[0], 1) != NamedTargetGroup.zrk.Match)
				{
					ResolveDefault(graphTags, result, cs, window, text, tags, rowTags);
				}
				else
				{
					ResolveMapped(graphTags, result, bps, attrQueue[0], 1, new int[] { attrQueue[0] }, cs, window, text, tags, rowTags);
				}
			}
			else
			{
				// Longer unmatched sequences are kept pending rather than split.
				StorePending(attrQueue, graphTags, window);
			}

			return;
		}

		if (cs == null || ((IntegerValue) cs).GetInt() != sm)
		{
			text = SwitchDescendant(window, sm, tags, rowTags, result);
		}

		NamedKey typeface = null;
		int dd = -1;
		if (san[1] is string)
		{
			typeface = new NamedKey((string) san[1]);
		}
		else
		{
			dd = (int) san[1];
		}

		ExecuteOpcode(graphTags, result, text, dd, typeface);
		window.RemoveEntry(new NamedKey(StringTable5.Lookup(-845032005)));
	}

	/// <summary>
	/// Records the index that ResolveDefault and ResolveMapped compare against to skip switching
	/// again.
	/// </summary>
	private ConfigSection SwitchDescendant(ConfigSection window, int i, ValueList3 tags, ValueList3 rowTags, CanvasState2 result)
	{
		ConfigSection text = SelectDescendant(i, window, tags, rowTags);
		ApplyFontMatrix(text, result);
		window.SetEntryByName(StringTable5.Lookup(-845031849), new IntegerValue(i));
		return (text);
	}

	/// <summary>
	/// Only the first four entries are used and the translation is zero, so the canvas is scaled
	/// and skewed but not moved.
	/// </summary>
	private void ApplyFontMatrix(ConfigSection text, CanvasState2 result)
	{
		float[] f1 = text.__nf0131afcee90bb640127ef83(StringTable5.Lookup(-844877527)).ToFloatArray();
		Matrix matrix = new Matrix(f1[0], f1[1], f1[2], f1[3], 0f, 0f);
		result.__n892fece9082bb4022bf7ac5d(matrix);
	}
}
