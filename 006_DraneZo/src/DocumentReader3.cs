/*
 * Builds a Descriptor from a token reader. Read first checks that the current token name matches
 * the expected root name, then stores the reader and a new Descriptor and calls ReadEntries.
 * ReadEntries reads two numeric attributes, a boolean and the paper kind. It then loops over child
 * elements and dispatches each one by name, through a lazily built static dictionary, to a reader
 * whose result is added to the descriptor. Child readers walk their own nested elements and
 * collect NamedValue2 pairs, and every name that is not recognised goes to ejnv. The reader and
 * descriptor fields carry state between these calls, so one instance serves one Read at a time.
 */
using System;
using System.Collections.Generic;

internal sealed class DocumentReader3
{
    /// <summary>
    /// Replaced on every successful Read and filled by ReadEntries and its helpers.
    /// </summary>
    private Descriptor descriptor;
    private TokenReader3 reader;

    private void ReadEntries()
    {
        string name;
        this.descriptor.hazm(this.reader.ejnz(StringTable5.Lookup(-844726521), -1d));
        this.descriptor.hazk(this.reader.ejnz(StringTable5.Lookup(-844726934), -1d));
        this.descriptor.hazo(this.reader.ejoa(StringTable5.Lookup(-844994138), true));
        this.descriptor.hazq(this.ReadKind());
        // Runs while ejnt, given the root name, returns true; each pass looks at one child's name.
        while (this.reader.ejnt(StringTable5.Lookup(-844994159)))
        {
            name = this.reader.ejok();
            if (name != null)
            {
                // Built once and kept in a static that all readers share. It maps the six child
                // names to case numbers 0–5, and those cases pick the matching reader below.
                if (CharMapTables.CharMapTable19 == null)
                    CharMapTables.CharMapTable19 = new Dictionary<string, int>(6)
                    {
                        { StringTable5.Lookup(-844424345), 0 },
                        { StringTable5.Lookup(-844397880), 1 },
                        { StringTable5.Lookup(-844993577), 2 },
                        { StringTable5.Lookup(-844991406), 3 },
                        { StringTable5.Lookup(-844397859), 4 },
                        { StringTable5.Lookup(-844397844), 5 }
                    };
                int index;
                if (CharMapTables.CharMapTable19.TryGetValue(name, out index))
                {
                    switch (index)
                    {
                        case 0:
                            {
                                this.descriptor.hazd(CreateEmpty());
                                // Each continue skips the ejnv call at the bottom of the loop, so
                                // ejnv runs only for null or unlisted names.
                                continue;
                            }
                        case 1:
                            {
                                this.descriptor.hazd(this.ReadList());
                                continue;
                            }
                        case 2:
                            {
                                this.descriptor.hazd(this.ReadSingle());
                                continue;
                            }
                        case 3:
                            {
                                this.descriptor.hazd(this.ReadGroup());
                                continue;
                            }
                        case 4:
                            {
                                this.descriptor.hazd(this.ReadTriple());
                                continue;
                            }
                        case 5:
                            {
                                this.descriptor.hazd(this.ReadPair());
                                continue;
                            }
                    }
                }

            }
            this.reader.ejnv();
        }
    }

    /// <summary>
    /// Reads an attribute with an empty fallback and matches it against six names. A null value, an
    /// empty value or any unlisted value gives PaperKind2.COLOR, the same result as case 4.
    /// </summary>
    private PaperKind2 ReadKind()
    {
        string kind = this.reader.ejnx(StringTable5.Lookup(-844722672), string.Empty);
        if (kind != null)
        {
            if (CharMapTables.CharMapTable20 == null)
                CharMapTables.CharMapTable20 = new Dictionary<string, int>(6)
                {
                    { StringTable5.Lookup(-844915040), 0 },
                    { StringTable5.Lookup(-844397828), 1 },
                    { StringTable5.Lookup(-844915021), 2 },
                    { StringTable5.Lookup(-844397941), 3 },
                    { StringTable5.Lookup(-844397927), 4 },
                    { StringTable5.Lookup(-844747028), 5 }
                };
            int index;
            if (CharMapTables.CharMapTable20.TryGetValue(kind, out index))
            {
                switch (index)
                {
                    case 0:
                        return PaperKind2.MONOCHROME;
                    case 1:
                        return PaperKind2.GRAYSCALE;
                    case 2:
                        return PaperKind2.SEPIA;
                    case 3:
                        return PaperKind2.COLOR_MULTIPLY;
                    case 4:
                        return PaperKind2.COLOR;
                    case 5:
                        return PaperKind2.COLOR_CMYK;
                }
            }

        }
        return PaperKind2.COLOR;
    }

    /// <summary>
    /// Fills a fixed array of two. Only the first two matching children are read, and extra or
    /// differently named children go to ejnv. Slots left unfilled stay null; for example, one
    /// matching child gives [value, null].
    /// </summary>
    private IRenderVisitor ReadPair()
    {
        NamedValue2[] values = new NamedValue2[2];
        int count = 0;
        while (this.reader.ejnt(StringTable5.Lookup(-844397844)))
        {
            string name = this.reader.ejok();
            if (name != null && name == StringTable5.Lookup(-844752525))
            {
                if (count < values.Length)
                {
                    values[count] = this.ReadNamedValue();
                    count++;
                }
                else
                    this.reader.ejnv();
            }
            else
                this.reader.ejnv();
        }
        return new ValueArray2(values);
    }
    /// <summary>
    /// Same scheme as ReadPair but with three slots, and the result is wrapped as a TriangleShape.
    /// </summary>
    private IRenderVisitor ReadTriple()
    {
        NamedValue2[] values = new NamedValue2[3];
        int count = 0;
        while (this.reader.ejnt(StringTable5.Lookup(-844397859)))
        {
            string name = this.reader.ejok();
            if (name != null && name == StringTable5.Lookup(-844752525))
            {
                if (count < values.Length)
                {
                    values[count] = this.ReadNamedValue();
                    count++;
                }
                else
                    this.reader.ejnv();
            }
            else
                this.reader.ejnv();
        }
        return new TriangleShape(values);
    }
    /// <summary>
    /// Reads four attributes of the current element, each with an empty fallback. The first two
    /// become LiteralValue and the last two ValueText. No child elements are read.
    /// </summary>
    private IRenderVisitor ReadGroup()
    {
        ValueGroup group = new ValueGroup();
        group.cdda(new LiteralValue(this.reader.ejnx(StringTable5.Lookup(-844397906), string.Empty)));
        group.cddc(new LiteralValue(this.reader.ejnx(StringTable5.Lookup(-844397899), string.Empty)));
        group.cdde(new ValueText(this.reader.ejnx(StringTable5.Lookup(-844397892), string.Empty)));
        group.cddg(new ValueText(this.reader.ejnx(StringTable5.Lookup(-844397760), string.Empty)));
        return group;
    }
    private static IRenderVisitor CreateEmpty()
    {
        return new EmptyValue();
    }
    /// <summary>
    /// Unlike ReadPair and ReadTriple, keeps every matching child with no limit.
    /// </summary>
    private IRenderVisitor ReadList()
    {
        ValueList5 list = new ValueList5();
        while (this.reader.ejnt(StringTable5.Lookup(-844397880)))
        {
            string name = this.reader.ejok();
            if (name != null && name == StringTable5.Lookup(-844752525))
            {
                list.gmsr(this.ReadNamedValue());
                continue;
            }
            this.reader.ejnv();
        }
        return list;
    }
    /// <summary>
    /// Throws InvalidOperationException when not on the expected child name; every caller checks
    /// that name first. It then reads the two attributes into a NamedValue2.
    /// </summary>
    private NamedValue2 ReadNamedValue()
    {
        if (this.reader.ejok() != StringTable5.Lookup(-844752525))
            throw new InvalidOperationException(StringTable5.Lookup(-844397740));
        string first = this.reader.ejnx(StringTable5.Lookup(-844726322), string.Empty);
        string second = this.reader.ejnx(StringTable5.Lookup(-844726311), string.Empty);
        return new NamedValue2(first, second);
    }
    /// <summary>
    /// Keeps only the first matching entry and skips the rest of the block.
    /// </summary>
    private IRenderVisitor ReadSingle()
    {
        SingleValueSet set = new SingleValueSet();
        bool found = false;
        while (this.reader.ejnt(StringTable5.Lookup(-844993577)))
        {
            string name = this.reader.ejok();
            if (name != null && name == StringTable5.Lookup(-844752525) && !found)
            {
                set.ebox(this.ReadNamedValue());
                found = true;
            }
            else
                this.reader.ejnv();
        }
        return set;
    }

    /// <summary>
    /// Returns null and leaves the fields untouched when the source is not on the root name.
    /// Otherwise each call builds and returns a new Descriptor.
    /// </summary>
    internal Descriptor Read(TokenReader3 source)
    {
        if (source.ejok() != StringTable5.Lookup(-844994159))
            return null;
        this.reader = source;
        this.descriptor = new Descriptor();
        this.ReadEntries();
        return this.descriptor;
    }
}
