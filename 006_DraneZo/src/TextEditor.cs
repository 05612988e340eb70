/*
 * Edits the text of a text-showing operator, ekyw.akgl, whose operands are read and replaced
 * throughout. ReplaceText finds a font that can show the new text, rewrites the operator's
 * operands and reapplies decorations; SyncCurrentText reads the operand text back into elaz().
 * AdjustPositions splits the text at spaces into separately positioned show operators.
 * MeasureWidth sums the per-character glyph and spacing widths that PrepareMeasurement sets up. A
 * SetSpacingMoveToNextLineShowText operator keeps two leading operands before its text, so
 * ReplaceText and ShowTextSegment copy entries 0 and 1 ahead of the new segment.
 */
using System;
using System.Collections.Generic;

internal sealed class TextEditor : rbb
{
    /// <summary>
    /// Delegates to the two-argument overload with default language transformation options.
    /// </summary>
    public override void ReplaceText(iaf text)
    {
        TextEditor editor = this;
        iaf newText = text;
        DraneZo.Text.TextEditOptions options = new DraneZo.Text.TextEditOptions(DraneZo.Text.TextEditOptions.LanguageTransformation.Default);
        editor.ReplaceText(newText, options);
    }

    /// <summary>
    /// A null options argument is replaced by the defaults, so the rest of the method can read
    /// options freely. When ToAttemptGetUnderlineFromSource is set, the first and last decorations
    /// are captured before the operands change and are reapplied afterwards. The first decoration
    /// is skipped when elfu() is true.
    /// </summary>
    public override void ReplaceText(iaf text, DraneZo.Text.TextEditOptions options)
    {
        if (options == null)
        {
            options = new DraneZo.Text.TextEditOptions(DraneZo.Text.TextEditOptions.LanguageTransformation.Default);
        }

        kss firstDecoration = null;
        kss lastDecoration = null;
        List<kss> decorations = null;
        if (options.ToAttemptGetUnderlineFromSource)
        {
            decorations = elfj(ekzb.akds(), false);
            if (!elfu())
            {
                firstDecoration = elfg(decorations);
            }
            lastDecoration = elfi(decorations);
            elaj = true;
        }
        // The transformer rewrites the text according to the language behavior. With None, cijn
        // puts back the untransformed text, and cijk() then yields the string that is shown.
        ivz transformer = new ivz();
        transformer.cijl(text.cein, options.LanguageTransformationBehavior);
        if (options.LanguageTransformationBehavior == DraneZo.Text.TextEditOptions.LanguageTransformation.None)
        {
            transformer.cijn(text.cein);
        }
        nih segment = null;
        // If the current-font test on the left is true, elds is never called and segment stays
        // null until one of the font lookups below sets it. Otherwise the lookups run only when
        // elds cannot build a segment with the current font.
        if (ekzf.feun().__n60e0bb47786dd0fb4ec12483() && !ekzf.feun().__n08fa067c799d781cff7f3916() || !elds(new iaf(transformer.cijk(), text.ceip), (yvl)DraneZo.Text.TextEditOptions.NoCharacterAction.UseStandardFont, out segment))
        {
            lrt font = null;
            string fontResourceName = string.Empty;
            eph currentFont = (object)ekzf.feun() as eph;
            // A substitute font from rce.elkl is tried only when the current font is an eph,
            // biaw() holds, and rce.elkk rejects the original text.
            if (currentFont != null && currentFont.biaw() && !rce.elkk((object)currentFont.__n471dde31e2d92bbddb2b850e() as biv, text.cein))
            {
                DraneZo.Text.Font substituteFont = rce.elkl(transformer.cijk());
                if (substituteFont != null)
                {
                    qqx.eiwv(new vbx[]
                    {
                        new oij(substituteFont.FontName)
                    }, transformer.cijk(), ekzc, (yvl)DraneZo.Text.TextEditOptions.NoCharacterAction.UseStandardFont, true, true, out segment, out font, out fontResourceName);
                }
                else
                {
                    qqx.eiww(__n52fae9b2e11d685b585db92a(), transformer.cijk(), ekzc, (yvl)DraneZo.Text.TextEditOptions.NoCharacterAction.UseStandardFont, true, true, new rss(true), out segment, out font, out fontResourceName);
                }
            }
            // The last lookup uses the caller's NoCharacterBehavior, whereas the earlier lookups
            // always use UseStandardFont.
            if (font == null)
            {
                yvl noCharacterBehavior = (options != null) ? ((yvl)options.NoCharacterBehavior) : ((yvl)DraneZo.Text.TextEditOptions.NoCharacterAction.UseStandardFont);

                qqx.eiwv(__n52fae9b2e11d685b585db92a(), transformer.cijk(), ekzc, noCharacterBehavior, true, true, out segment, out font, out fontResourceName);
            }
            // With ThrowException, the edit stops before any operand changes if the resolved
            // font's __nd78a707e0bfe4a645301b489 value differs from the current font's.
            if (options.NoCharacterBehavior == DraneZo.Text.TextEditOptions.NoCharacterAction.ThrowException && ekzf.feun().__nd78a707e0bfe4a645301b489() != font.__nd78a707e0bfe4a645301b489())
            {
                throw new InvalidOperationException(elgg(ekzf.feun(), font, text.cein));
            }
            // The comparison is by reference, so elbk switches fonts only when the lookup returned
            // a different object.
            if ((object)ekzf.feun() != font)
            {
                elbk(font, fontResourceName, false);
            }
        }
        // The spacing operator's first two operands are kept ahead of the new segment. The new
        // text replaces only the text operand.
        if (ekyw.akgl is DraneZo.Operators.SetSpacingMoveToNextLineShowText)
        {
            eldp(new List<hzc>
            {
                ekyw.akgl.__n1211729288325a8845a2ca40()[0].__na922606879a6086607c19822(),
                ekyw.akgl.__n1211729288325a8845a2ca40()[1].__na922606879a6086607c19822(),
                segment
            }, 0.0);
        }
        else
        {
            eldp(new List<hzc>
            {
            segment
            }, 0.0);
        }
        // The decorations are reapplied after the new operands are in place, and the first
        // decoration also calls elci(true). The last decoration is moved to the position taken
        // from cxln().coqg().feut().
        if (elaj)
        {
            if (firstDecoration != null)
            {
                elff(firstDecoration);
                elfl(firstDecoration);
                elci(true);
                firstDecoration = null;
            }
            if (lastDecoration != null)
            {
                elcv(lastDecoration.cxln().coqg().feut(), true);
                elfl(lastDecoration);
                lastDecoration = null;
            }
        }
        // elee() runs last, after the operands, font and decorations have all been updated.
        elee();
    }

	/// <summary>
	/// Uses the same operand rewrite as ReplaceText but does no font resolution. AdjustPositions
	/// uses it to put the first space-separated piece back into the current operator.
	/// </summary>
	public override void ShowTextSegment(nih segment)
	{
		if (ekyw.akgl is DraneZo.Operators.SetSpacingMoveToNextLineShowText)
		{
			eldp(new List<hzc>
			{
				ekyw.akgl.__n1211729288325a8845a2ca40()[0].__na922606879a6086607c19822(),
				ekyw.akgl.__n1211729288325a8845a2ca40()[1].__na922606879a6086607c19822(),
				segment
			}, 0.0);
			return;
		}
		eldp(new List<hzc>
		{
			segment
		}, 0.0);
	}

    /// <summary>
    /// The text operand is at index 2 for the spacing operator and at index 0 otherwise. An empty
    /// operand list, or a null operand, leaves the text empty.
    /// </summary>
    protected override void SyncCurrentText()
    {
        string text = string.Empty;
        if (ekyw.akgl.__n1211729288325a8845a2ca40().__n296c3a59b00e62a2dc41d5ba() > 0)
        {
            hzc operand = (ekyw.akgl is DraneZo.Operators.SetSpacingMoveToNextLineShowText) 
                ? ekyw.akgl.__n1211729288325a8845a2ca40()[2].__na922606879a6086607c19822() 
                : ekyw.akgl.__n1211729288325a8845a2ca40()[0].__na922606879a6086607c19822();

            if (operand != null)
            {
                // Segment operands are decoded through eldq, while any other operand is converted
                // with ToString on its ehm form.
                if (operand.__n0203590f3f1d96b7ed38c5bd())
                {
                    text = eldq(operand.__nd0791b0024931ba6b3c88ba4());
                }
                else
                {
                    text = ((ehm)ekyw.akgl.__n1211729288325a8845a2ca40()[(ekyw.akgl is DraneZo.Operators.SetSpacingMoveToNextLineShowText) ? 2 : 0]).ToString();
                }
            }
        }
        // A changed text is stored into elaz() and the method returns. Only an unchanged text
        // reaches eler.
        if (ekzv != text)
        {
            elaz().cijn(text);
            return;
        }
        eler(ekzv, text);
    }

	/// <summary>
	/// The end index is inclusive and is turned into a length. For start 2 and end 5 the length is
	/// 4, covering characters 2 to 5. When end is less than start the length is 0, so both
	/// substrings are empty. The same range is cut from cijk() and from ciji(), so both strings
	/// must reach end.
	/// </summary>
	protected override List<hzc> GetTextRuns(int start, int end)
	{
		if (end < start)
		{
			end = 0;
		}
		else
		{
			end = end - start + 1;
		}
		iaf part = new iaf(elaz().cijk().Substring(start, end));
		part.ceio = this.elaz().ciji().Substring(start, end);
		List<hzc> result = GetTextRuns(part);
		return result;
	}

    /// <summary>
    /// Always returns a one-element list holding the run that eldr builds for the whole text.
    /// </summary>
    protected override List<hzc> GetTextRuns(iaf text)
    {
        hzc[] array = new hzc[1];
        hzc[] array2 = array;

        int index = 0;

        iaf source = text;
        array2[index] = eldr(source);
        List<hzc> result = new List<hzc>(array);
        return result;
    }

    protected override DraneZo.Operator CreateOperator()
    {
        return DraneZo.Operator.gubd(-1, new veu());
    }

	/// <summary>
	/// Does nothing when |fevj()| is below 0.01. akeh sits in the finally block, so it balances
	/// akeg even on an early return or an exception.
	/// </summary>
	internal override void AdjustPositions()
	{
		if (Math.Abs(ekzf.fevj()) < 0.01)
		{
			return;
		}
		string text = elaz().ciji();
		List<KeyValuePair<double, string>> list = null;
		int i;
		double offset;
		hzc previous;
		ekzb.akeg();
		try
		{
			list = SplitAtSeparator(text, ' ');
			// Text without a space gives an empty list, and text ending in its only space gives a
			// single piece. In both cases the operators are left unchanged.
			if (list.Count < 2)
			{
				return;
			}
			int position = ekyw.akgo();
			ShowTextSegment(eldr(list[0].Value));
			// Each later piece becomes a move operator (vmu) followed by a show operator (veu),
			// both inserted at increasing positions after the current operator. For keys 0, 30 and
			// 55 the raw offsets are 30 and 25, before elea adjusts them.
			for (i = 1; i < list.Count; i++)
			{
				offset = list[i].Key - list[i - 1].Key;
				offset = elea(offset);
				previous = (ekyw.akgl.__n5f03db24e839a9598e9cf7ea()[0].__na922606879a6086607c19822() as nih);
				// fevj() is added back when eled accepts the first entry of the current operator's
				// __n5f03db24e839a9598e9cf7ea list.
				if (previous != null && eled(previous as uyf))
				{
					offset += ekzf.fevj();
				}
				ekzb.akel(position, DraneZo.Operator.gubd(new vmu(offset, 0.0)));
				position++;
				ekzb.akel(position, DraneZo.Operator.gubd(new veu(eldr(list[i].Value))));
				position++;
			}
		}
		finally
		{
			ekzb.akeh();
		}
	}

	internal override bool __nac7635bb175d387b20ddfa53(out List<int> indices)
	{
		indices = null;
		return false;
	}

	internal override rbb GetChild(int index)
	{
		return null;
	}

        /// <summary>
        /// Each piece keeps its trailing separator. A piece's key is eldt(0, i, true) taken at the
        /// separator that ends the previous piece, and the first piece's key is 0. For "ab cd" this
        /// gives ("ab ", 0) and ("cd", eldt(0, 2, true)). A trailing empty remainder is dropped.
        /// </summary>
        private List<KeyValuePair<double, string>> SplitAtSeparator(string text, char separator)
        {
            List<KeyValuePair<double, string>> list = new List<KeyValuePair<double, string>>();
            if (text.IndexOf(separator) < 0)
            {
                return list;
            }
            double offset = 0.0;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char myChar = text[i];
                stringBuilder.Append(myChar);
                if (myChar == separator)
                {
                    KeyValuePair<double, string> item = new KeyValuePair<double, string>(offset, stringBuilder.ToString());
                    list.Add(item);
                    offset = eldt(0, i, true);
                    stringBuilder = new System.Text.StringBuilder();
                }
            }
            if (!string.IsNullOrEmpty(stringBuilder.ToString()))
            {
                KeyValuePair<double, string> item2 = new KeyValuePair<double, string>(offset, stringBuilder.ToString());
                list.Add(item2);
            }
            return list;
        }

        /// <summary>
        /// Loads the text and font into the eldv(includeLast) measurer before reading indices. A
        /// negative start is clamped to 0, and an end of int.MaxValue means the last character.
        /// Operands are walked only when fuqh reports that the range still needs work.
        /// </summary>
        private void PrepareMeasurement(int start, int end, bool includeLast, out int first, out int last)
        {
            eldv(includeLast).fuqe(elaz().ciji(), elbc().feun(), elbc().feup());
            first = start;
            last = end;
            if (first < 0)
            {
                first = 0;
            }
            if (last == int.MaxValue)
            {
                last = elaz().ciji().Length - 1;
            }
            if (!eldv(includeLast).fuqh(first, last))
            {
                int position = 0;
                for (int i = 0; i < ekyw.akgl.__n1211729288325a8845a2ca40().__n296c3a59b00e62a2dc41d5ba(); i++)
                {
                    hzc operand = ekyw.akgl.__n1211729288325a8845a2ca40()[i].__na922606879a6086607c19822();
                    // Segments receive the current font's __nd4f541e349f585b43757bd93 value and
                    // advance position through eldu. Numeric operands at index 0 or 1 are passed
                    // to fevk or feue only when their magnitude is at least 0.001.
                    if (operand.__n0203590f3f1d96b7ed38c5bd())
                    {
                        nih segment = operand.__nd0791b0024931ba6b3c88ba4();
                        segment.__n42ff302389b879c30c79076b(ekzf.feun().__nd4f541e349f585b43757bd93());
                        eldu(segment, ref position, first, last, includeLast);
                    }
                    else if (operand.__n0ab3307b5c509ce2ff7d8b0b())
                    {
                        double spacing = operand.__nb3d0ad809f51faa3340e216c().__n76940b10ebde8c1f235d6d81();
                        if (Math.Abs(spacing) >= 0.001)
                        {
                            if (i == 0)
                            {
                                ekzf.fevk((float)spacing);
                            }
                            else if (i == 1)
                            {
                                ekzf.feue((float)spacing);
                            }
                        }
                    }
                }
            }
        }

        internal override double MeasureWidth(int start, int end, bool includeLast)
        {
            // Empty text returns 0 before any measurer setup.
            if (elaz().ciji().Length == 0)
            {
                return 0.0;
            }
            PrepareMeasurement(start, end, includeLast, out int first, out int last);
            double glyphWidth = 0.0;
            double spacingWidth = 0.0;
            for (int i = first; i <= last; i++)
            {
                wnp.wnq metrics = eldv(includeLast).fuqf(i);
                glyphWidth += metrics.fuqk;
                // The spacing after index end is left out unless includeLast is set. The test uses
                // the caller's end, not the clamped last, so with end int.MaxValue every spacing
                // counts. For indices 0 to 2 with glyph width 5, spacing 1 and includeLast false,
                // the result is 15 + 2 = 17.
                if (i != end || includeLast)
                {
                    spacingWidth += metrics.fuql;
                }
            }
            return glyphWidth + spacingWidth;
        }

        /// <summary>
        /// Works like the three-argument overload but also reports the two sums separately and
        /// counts the spacings greater than zero. The out values are zeroed first, so empty text
        /// returns all zeros.
        /// </summary>
        internal override double MeasureWidth(int start, int end, bool includeLast, out double glyphsWidth, out double spacingsWidth, out int spacingCount)
        {
            glyphsWidth = 0.0;
            spacingsWidth = 0.0;
            spacingCount = 0;
            if (elaz().ciji().Length == 0)
            {
                return 0.0;
            }
            PrepareMeasurement(start, end, includeLast, out int first, out int last);
            double glyphWidth = 0.0;
            double spacingWidth = 0.0;
            for (int i = first; i <= last; i++)
            {
                wnp.wnq metrics = eldv(includeLast).fuqf(i);
                glyphWidth += metrics.fuqk;
                if (i != end || includeLast)
                {
                    spacingWidth += metrics.fuql;
                    if (metrics.fuql > 0.0)
                    {
                        spacingCount++;
                    }
                }
            }
            double result = glyphWidth + spacingWidth;
            glyphsWidth = glyphWidth;
            spacingsWidth = spacingWidth;
            return result;
        }

}
