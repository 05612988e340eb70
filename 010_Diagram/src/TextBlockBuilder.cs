/*
 * Rebuilds a shape's text value from a raw Text section. It decodes the section bytes into a
 * string, then interleaves plain text slices with character, paragraph, tab and field markers
 * placed where each run starts. Missing Chars, Paras, TabsCollection and Fields collections are
 * created first so the run walkers can iterate them. The decoding chosen depends on the diagram's
 * Version string: four versions use byte-oriented decodings, and every other version reads a
 * Unicode string. Run starts of all kinds are merged into one SortedList keyed by character
 * position, which AppendText walks in ascending order.
 */
using System.Collections;
using System.Text;
using Aspose.Diagram;

internal sealed class TextBlockBuilder : ExecutableStep
{
    private Shape shape;
    private ShapeList4 sections;

    public TextBlockBuilder(Shape shape, ShapeList4 stream) : base(shape.Text.afxx())
    {
        this.shape = shape;
        this.sections = stream;
    }

    protected override void Execute2()
    {
        string text;
        var ms = sections;
        var segment = ms.FindShapeOfKind(VisioSectionType.Text);
        // Without a Text section the shape is left unchanged and no collections are created.
        if (segment == null)
        {
            return;
        }

        if (shape.Chars == null)
        {
            shape.afob(new CharCollection(shape.afny()));
        }

        if (shape.Paras == null)
        {
            shape.afob(new ParaCollection(shape.afny()));
        }

        if (shape.TabsCollection == null)
        {
            shape.afob(new TabsCollection(shape.afny()));
        }

        if (shape.Fields == null)
        {
            shape.afob(new FieldCollection(shape.afny()));
        }

        text = string.Empty;


        // All four listed versions decode from offset 8 of the section data; every other version
        // reads a Unicode string from offset 8.
        if (((shape.Diagram.Version == StringTable.GetString2(-231422036)) || (shape.Diagram.Version == StringTable.GetString2(-231446390))) || ((shape.Diagram.Version == StringTable.GetString2(-231429528)) || (shape.Diagram.Version == StringTable.GetString2(-231448718))))
        {
            if (shape.Diagram.Version == StringTable.GetString2(-231422036))
            {
                var inheritChars = shape.InheritChars;
                if (inheritChars.Count > 0)
                {
                    var firstChar = inheritChars[0];
                    var langId = firstChar.LangID.Value;

                    // For the first version the choice follows the first inherited character
                    // format: a font name containing a given substring selects code page 932, and
                    // listed language IDs (or LangID 0 with LocalizeFont of 50 or more) select a
                    // named encoding. Anything else gets a null-terminated read. Fixed-span
                    // decodes cover Length - 9 bytes, so for 20 bytes of data they read indexes 8
                    // to 18 and skip the last byte.
                    if (firstChar.FontName.Value.IndexOf(StringTable.GetString2(-231281469)) != -1)
                    {
                        text = System.Text.Encoding.GetEncoding(932).GetString(segment.GetData(), 8, (segment.GetData().Length - 9));
                    }
                    else if (langId == 25 || langId == 1049 || langId == 97 || langId == -16400 || (langId == 0 && (int)firstChar.LocalizeFont.Value >= 50))
                    {
                        // Character 14 in the decoded text becomes a newline.
                        text = System.Text.Encoding.GetEncoding(StringTable.GetString2(-231466710)).GetString(segment.GetData(), 8, (segment.GetData().Length - 9)).Replace((char)14, '\n');
                    }
                    else
                    {
                        text = BinaryConverter.ReadNullTerminatedString(segment.GetData(), 8);
                    }
                }
                else
                {
                    text = BinaryConverter.ReadNullTerminatedString(segment.GetData(), 8);
                }
            }
            else if ((segment.GetData()[8] & 0x30) == 0)
            {
                // For the other three versions byte 8 is tested: with both 0x30 bits clear and
                // 0x80 set, code page 932 (0x3a4) decodes the same fixed span. Every other
                // combination reads a null-terminated string.
                if ((segment.GetData()[8] & 0x80) != 0)
                {
                    text = System.Text.Encoding.GetEncoding(0x3a4).GetString(segment.GetData(), 8, (segment.GetData().Length - 9));
                }
                else
                {
                    text = BinaryConverter.ReadNullTerminatedString(segment.GetData(), 8).Replace((char)14, '\n');
                    if (((shape.Diagram.Version == StringTable.GetString2(-231422036)) && ((text.Length + 8) == (segment.GetData().Length - 1))) && (segment.GetData()[text.Length + 8] == 0))
                    {
                        text = text + StringTable.GetString2(-231431227);
                    }
                }
            }
            else
            {
                text = BinaryConverter.ReadNullTerminatedString(segment.GetData(), 8).Replace((char)14, '\n');
            }
        }
        else
        {
            text = BinaryConverter.ReadUnicodeStringFrom(segment.GetData(), 8);
            // Only the first match is replaced, and only one character is dropped at its index.
            int ind = text.IndexOf(StringTable.GetString2(-231281494));
            if (ind != -1)
            {
                text = text.Substring(0, ind) + StringTable.GetString2(-231469282) + text.Substring(ind + 1);
            }
        }

        // Keys are character positions; runs of different kinds that start at the same position
        // share one FormatTxtCollection, added in char, paragraph, tab, field order.
        var swapText = new SortedList();
        AddCharRuns(swapText);
        AddParaRuns(swapText);
        AddTabRuns(swapText);

        AddFieldRuns(swapText, text);
        AppendText(swapText, text);
        shape.afob(true);
    }

    private void AddCharRuns(SortedList swapText)
    {
        // Deleted chars are skipped and do not move the position. Each kept run starts where the
        // previous one ended, advanced by acxm(): if the first two runs give 3 and 4, they start
        // at 0 and 3, and a third starts at 7.
        int counter = 0;
        foreach (Char c in shape.Chars)
        {
            if (c.Del != BOOL.True)
            {
                Cp cp = new Cp(c.IX);

                if (swapText.ContainsKey(counter))
                {
                    ((FormatTxtCollection)swapText[counter]).Add(cp);
                }
                else
                {
                    FormatTxtCollection fclt = new FormatTxtCollection();
                    fclt.Add(cp);
                    swapText.Add(counter, fclt);
                }

                counter += c.acxm();
            }//end of if
        }//end of foreach loop
    }//end of method

    private void AddParaRuns(SortedList swapText)
    {
        // Paragraph starts add up from aetv() in the same way, with no deletion check.
        int counter = 0;
        foreach (Para p in shape.Paras)
        {
            Pp pp = new Pp(p.IX);

            if (swapText.ContainsKey(counter))
            {
                ((FormatTxtCollection)swapText[counter]).Add(pp);
            }
            else
            {
                FormatTxtCollection fclt = new FormatTxtCollection();
                fclt.Add(pp);
                swapText.Add(counter, fclt);
            }

            counter += p.aetv();
        }
    }

    private void AddTabRuns(SortedList swapText)
    {
        // Tab runs add up from afxq() in the same way.
        int counter = 0;
        foreach (TabCollection tabs in shape.TabsCollection)
        {
            IndexTxt tp = new IndexTxt(tabs.IX);

            if (swapText.ContainsKey(counter))
            {
                ((FormatTxtCollection)swapText[counter]).Add(tp);
            }
            else
            {
                FormatTxtCollection fclt = new FormatTxtCollection();
                fclt.Add(tp);
                swapText.Add(counter, fclt);
            }

            counter += tabs.afxq();
        }


    }

    /// <summary>
    /// Fields are matched in order to successive U+FFFC placeholders, each search starting after
    /// the previous match, and a field with no remaining placeholder gets no marker; placeholders
    /// at 4 and 10 key fields 0 and 1 at those positions.
    /// </summary>
    private void AddFieldRuns(SortedList swapText, string text)
    {
        int ind;
        int last = 0;
        char SEP_FIELD = '\uFFFC';//the sign for the indicating object
        for (int i = 0; i < shape.Fields.Count; i++)
        {
            ind = text.IndexOf(SEP_FIELD, last);

            if (ind != -1)
            {
                last = ind + 1;

                Fld fld = new Fld(i, shape);

                if (swapText.ContainsKey(ind))
                {
                    ((FormatTxtCollection)swapText[ind]).Add(fld);
                }
                else
                {
                    FormatTxtCollection fclt = new FormatTxtCollection();
                    fclt.Add(fld);
                    swapText.Add(ind, fclt);
                }
            }
        }
    }

    /// <summary>
    /// For each position, the text since the previous position is emitted before that position's
    /// markers, and the remaining tail after the last key. With text length 10 and keys 0, 4 and
    /// 12, the steps are: nothing, then chars 0-3, then chars 4-9, and the tail step is skipped
    /// because start becomes 12.
    /// </summary>
    private void AppendText(SortedList swapText, string text)
    {
        int start = 0;
        foreach (int i in swapText.Keys)
        {
            // Position 0 emits no text, so markers at 0 come first; a key past the end flushes the
            // rest once, and later keys past the end find start beyond the text and add nothing.
            if (i <= text.Length && i > 0)
            {
                string str = text.Substring(start, i - start);

                AddTxt(str);
            }
            else if (text.Length > 0 && i > text.Length && start <= text.Length)
            {
                string str = text.Substring(start, text.Length - start);
                AddTxt(str);
            }

            foreach (FormatTxt ft in (FormatTxtCollection)swapText[i])
            {
                shape.Text.Value.Add(ft);
            }

            start = i;
        }

        if (start <= text.Length)
        {
            string str = text.Substring(start, (text.Length - start));
            AddTxt(str);
        }
    }

    /// <summary>
    /// Removes every U+FFFC placeholder from the slice and adds a Txt only if something remains, so
    /// a slice made only of placeholders adds nothing.
    /// </summary>
    private void AddTxt(string txt)
    {
        char ch = (char)0xFFFC;

        int index = txt.IndexOf(ch);

        while (index != -1)
        {
            txt = txt.Remove(index, 1);
            index = txt.IndexOf(ch);
        }

        if (txt != string.Empty)//Empty
        {
            shape.Text.Value.Add(new Txt(txt));
        }
    }
}
