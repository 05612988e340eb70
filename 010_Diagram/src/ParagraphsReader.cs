/*
 * Fills a ParaCollection with paragraph properties read token by token. ReadParagraphs walks a
 * TokenReader and maps each recognised token name to a handler. The mapping is a table built once
 * and cached in LookupTables.LookupTable072. RegisterParaHandlers binds the same fifteen names,
 * through qgd(), to MethodInvoker entries built from other StringTable strings. The
 * paragraph-start handler selects or creates the Para for an index and stores it in currentPara,
 * and every other handler writes into that Para, so a paragraph-start token must come before any
 * field token. Bullet fonts given as names are resolved against the diagram's font list.
 */
using System;
using System.Collections.Generic;
using Aspose.Diagram;

sealed class ParagraphsReader : TextSheetWriter
{
    /// <summary>
    /// Target collection: existing paragraphs are looked up here by index, and new ones are
    /// appended.
    /// </summary>
    private ParaCollection paragraphs;
    /// <summary>
    /// The Para that field handlers write into. It stays null until BeginParagraph runs, so a field
    /// token arriving before any paragraph start throws NullReferenceException.
    /// </summary>
    private Para currentPara;
    /// <summary>
    /// Used only by WriteBulletFont, to resolve font names.
    /// </summary>
    private Diagram diagram;

    public ParagraphsReader(ParentContext context, ParaCollection paragraphs, Diagram diagram, DisposableBase owner)
        : base(context, owner)
    {
        this.paragraphs = paragraphs;
        this.diagram = diagram;
    }

    protected override void ReadParagraphs()
    {
        TokenReader baseReader = new TokenReader();
        baseReader.ooh(string.Empty);
        // The loop runs while ReaderHelper.dst returns true for this section name. Tokens missing
        // from the table are skipped.
        while (ReaderHelper.dst(baseReader, StringTable.GetString2(-231419257)))
        {
            string a;
            if ((a = baseReader.ooh()) != null)
            {
                // The table is built lazily on first use and kept in a static field, so later
                // calls and other instances reuse it. Its capacity of 15 matches the number of
                // entries.
                if (LookupTables.LookupTable072 == null)
                {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(15);
                    dictionary.Add(StringTable.GetString2(-231419251), 0);
                    dictionary.Add(StringTable.GetString2(-231412013), 1);
                    dictionary.Add(StringTable.GetString2(-231412062), 2);
                    dictionary.Add(StringTable.GetString2(-231412048), 3);
                    dictionary.Add(StringTable.GetString2(-231412089), 4);
                    dictionary.Add(StringTable.GetString2(-231412076), 5);
                    dictionary.Add(StringTable.GetString2(-231412373), 6);
                    dictionary.Add(StringTable.GetString2(-231412359), 7);
                    dictionary.Add(StringTable.GetString2(-231412407), 8);
                    dictionary.Add(StringTable.GetString2(-231412386), 9);
                    dictionary.Add(StringTable.GetString2(-231412434), 10);
                    dictionary.Add(StringTable.GetString2(-231412417), 11);
                    dictionary.Add(StringTable.GetString2(-231412480), 12);
                    dictionary.Add(StringTable.GetString2(-231412243), 13);
                    dictionary.Add(StringTable.GetString2(-231412234), 14);
                    LookupTables.LookupTable072 = dictionary;
                }
                int num;
                // Values 0 through 14 follow the Add order above, so the Add list and the switch
                // must be changed together.
                if (LookupTables.LookupTable072.TryGetValue(a, out num))
                {
                    switch (num)
                    {
                        case 0:
                            this.BeginParagraph();
                            break;
                        case 1:
                            this.WriteIndentFirst();
                            break;
                        case 2:
                            this.WriteIndentLeft();
                            break;
                        case 3:
                            this.WriteIndentRight();
                            break;
                        case 4:
                            this.WriteSpLine();
                            break;
                        case 5:
                            this.WriteSpBefore();
                            break;
                        case 6:
                            this.WriteSpAfter();
                            break;
                        case 7:
                            this.WriteHorzAlign();
                            break;
                        case 8:
                            this.WriteBullet();
                            break;
                        case 9:
                            this.WriteBulletStr();
                            break;
                        case 10:
                            this.WriteBulletFont();
                            break;
                        case 11:
                            this.WriteLocalizeBulletFont();
                            break;
                        case 12:
                            this.WriteBulletFontSize();
                            break;
                        case 13:
                            this.WriteTextPosAfterBullet();
                            break;
                        case 14:
                            this.WriteFlags();
                            break;
                    }
                }
            }
        }
    }

    protected void RegisterParaHandlers()
    {
        // Names and their order match the lookup table in ReadParagraphs. Adding a paragraph
        // property means updating the table, the switch and this list.
        this.qgd().Register(StringTable.GetString2(-231419251), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395816)) });
        this.qgd().Register(StringTable.GetString2(-231412013), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395238)) });
        this.qgd().Register(StringTable.GetString2(-231412062), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395280)) });
        this.qgd().Register(StringTable.GetString2(-231412048), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395092)) });
        this.qgd().Register(StringTable.GetString2(-231412089), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395126)) });
        this.qgd().Register(StringTable.GetString2(-231412076), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395164)) });
        this.qgd().Register(StringTable.GetString2(-231412373), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395198)) });
        this.qgd().Register(StringTable.GetString2(-231412359), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395458)) });
        this.qgd().Register(StringTable.GetString2(-231412407), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395498)) });
        this.qgd().Register(StringTable.GetString2(-231412386), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395536)) });
        this.qgd().Register(StringTable.GetString2(-231412434), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395352)) });
        this.qgd().Register(StringTable.GetString2(-231412417), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395390)) });
        this.qgd().Register(StringTable.GetString2(-231412480), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395452)) });
        this.qgd().Register(StringTable.GetString2(-231412243), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395722)) });
        this.qgd().Register(StringTable.GetString2(-231412234), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395784)) });
    }

    public void BeginParagraph()
    {
        // The index attribute is read with int.MinValue as dsr's second argument.
        int num = this.qgf().dsr(StringTable.GetString2(-231419198), int.MinValue);
        // When acxw accepts num, the Para already stored at that index is reused. A repeated index
        // therefore updates one entry instead of adding a duplicate.
        if (this.paragraphs.acxw(num))
        {
            this.currentPara = this.paragraphs[num];
            return;
        }
        // Otherwise a new Para is built from qge(), tagged with IX = num, and appended.
        // currentPara keeps pointing at it for the field tokens that follow.
        this.currentPara = new Para(this.qge());
        this.currentPara.IX = num;
        this.paragraphs.Add(this.currentPara);
    }

    public void WriteIndentFirst()
    {
        // Each plain field handler gives one field object of the current Para to qgd.
        this.qgd(this.currentPara.IndFirst);
    }

    public void WriteIndentLeft()
    {
        this.qgd(this.currentPara.IndLeft);
    }

    public void WriteIndentRight()
    {
        this.qgd(this.currentPara.IndRight);
    }

    public void WriteSpLine()
    {
        this.qgd(this.currentPara.SpLine);
    }

    public void WriteSpBefore()
    {
        this.qgd(this.currentPara.SpBefore);
    }

    public void WriteSpAfter()
    {
        this.qgd(this.currentPara.SpAfter);
    }

    public void WriteHorzAlign()
    {
        // For enumerated properties, qgd receives the Ufe part, and Value is then set separately.
        // The int returned by dsr is cast to the enum without a range check, so any number becomes
        // an enum value.
        this.qgd(this.currentPara.HorzAlign.Ufe);
        this.currentPara.HorzAlign.Value = (HorzAlignValue)this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
    }

    public void WriteBullet()
    {
        this.qgd(this.currentPara.Bullet.Ufe);
        // Follows the same pattern as WriteHorzAlign, for BulletValue.
        this.currentPara.Bullet.Value = (BulletValue)this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
    }

    public void WriteBulletStr()
    {
        this.qgd(this.currentPara.BulletStr);
    }

    public void WriteBulletFont()
    {
        this.qgd(this.currentPara.BulletFont.Ufe);
        // The font text is read into a temporary StrValue. If ValueChecks.xdc accepts it,
        // int.Parse stores it directly as the font value.
        StrValue fontValue = new StrValue(string.Empty);
        this.qgd(fontValue);
        if (ValueChecks.xdc(fontValue.Value))
        {
            this.currentPara.BulletFont.Value = int.Parse(fontValue.Value);
            return;
        }
        Font font = null;
        // Empty text skips the lookup, so font stays null.
        if (fontValue.Value.Length > 0)
        {
            font = this.diagram.Fonts.adth(fontValue.Value);
        }
        // A name that adth cannot find, or empty text, leaves the existing BulletFont value
        // unchanged. For example, an earlier ID survives an unknown name.
        this.currentPara.BulletFont.Value = ((font != null) ? font.ID : this.currentPara.BulletFont.Value);
    }

    public void WriteLocalizeBulletFont()
    {
        this.qgd(this.currentPara.LocalizeBulletFont.Ufe);
        // Follows the same pattern as WriteHorzAlign, for LocalizeFontValue.
        this.currentPara.LocalizeBulletFont.Value = (LocalizeFontValue)this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
    }

    public void WriteBulletFontSize()
    {
        this.qgd(this.currentPara.BulletFontSize);
    }

    public void WriteTextPosAfterBullet()
    {
        this.qgd(this.currentPara.TextPosAfterBullet);
    }

    public void WriteFlags()
    {
        this.qgd(this.currentPara.Flags);
    }
}
