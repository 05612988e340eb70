/// <summary>
/// Picks a font face for a single character or for a run of text. Each entry point gets the face
/// list from the span's face source through its owner's font context and builds a glyph per face at
/// the source font's size and style. The first glyph that supports every requested character wins.
/// For a range, if no face supports any of the characters, a face is looked up by script name and
/// by a family hint chosen from the source kind. Otherwise the face covering the most characters is
/// used.
/// </summary>
internal sealed class FacePicker
{
    /// <summary>
    /// Inclusive code-point ranges, each mapped to a string-table id for a script name.
    /// FindScriptName checks them in this order and stops at the first match, so an earlier entry
    /// wins. Several ranges share one id.
    /// </summary>
    private static readonly (int First, int Last, int NameId)[] ScriptRanges =
    {
        (0x4E00, 0x9FA5, 734677876),
        (0x3041, 0x33DD, 734677863),
        (0x0531, 0x058A, 734677779),
        (0x10D0, 0x10FB, 734677779),
        (0xAC00, 0xD7A3, 734677863),
        (0x0901, 0x097F, 734677813),
        (0x1200, 0x1399, 734677792),
        (0x0981, 0x09FA, 734677804),
        (0x0A81, 0x0AF1, 734677211),
        (0x0C82, 0x0CF2, 734677190),
        (0x0A01, 0x0A74, 734677234),
        (0x0D82, 0x0DF4, 734677246),
        (0x0B82, 0x0BFA, 734677139),
        (0x0C01, 0x0C6F, 734677151),
        (0x0E01, 0x0E4F, 734677133),
        (0x0700, 0x074F, 734677176),
        (0x0F00, 0x0FC5, 734677072),
        (0x0780, 0x07B1, 734677067),
        (0x0E81, 0x0EDD, 734677113),
        (0x0B01, 0x0B71, 734677097),
        (0x1401, 0x1676, 734677000),
        (0x13A0, 0x13F4, 734677049),
        (0x25C0, 0x25C7, 734677986),
        (0x25CF, 0x25CF, 734677453)
    };

    /// <summary>
    /// Builds a glyph for each face in list order and returns the first one whose Supports accepts
    /// ch. With an empty face list, the fallback below indexes faces[0] and throws
    /// IndexOutOfRangeException.
    /// </summary>
    private static Glyph2 PickFace(char ch, FaceRun run, FaceSource source, FaceOptions options)
    {
        FontContext context = run.GetOwner().GetFontContext();
        FaceHandle[] faces = source.GetFaces(context);
        foreach (FaceHandle face in faces)
        {
            Glyph2 glyph = context.CreateGlyph(face, ((FontInfo)source.Font).GetSize(options), source.GetStyle());
            if (glyph.Supports(ch))
            {
                return glyph;
            }
        }

        // No face supports the character, so a glyph for the first face is returned anyway rather
        // than null.
        return context.CreateGlyph(faces[0], ((FontInfo)source.Font).GetSize(options), source.GetStyle());
    }

    public static Glyph2 PickFaceFor(CharSource2 source, FaceOptions options)
    {
        // The source must also be a FaceRun; any other type throws InvalidCastException at this
        // cast.
        return PickFace(source.GetChar(), (FaceRun)source, source.GetFaceSource(), options);
    }

    public static Glyph2 PickFaceForChar(char ch, TextSpan span, FaceOptions options)
    {
        return PickFace(ch, (FaceRun)span, span.GetFaceSource(), options);
    }

    /// <summary>
    /// The range is start inclusive to end exclusive. Faces are tried in order and the first one
    /// supporting all end - start characters is returned at once, so later glyphs are never built.
    /// For example, with three characters, hits of 2 for face 0 and 3 for face 1 return face 1 and
    /// skip face 2.
    /// </summary>
    public static Glyph2 PickFaceForRange(ICharSequence text, int start, int end, TextSpan span, FaceOptions options)
    {
        FontContext context = span.GetOwner().GetFontContext();
        FaceSource source = span.GetFaceSource();
        FaceHandle[] faces = source.GetFaces(context);
        int count = faces.Length;
        var glyphs = new Glyph2[count];
        var hits = new int[count];
        bool anyHit = false;

        for (int i = 0; i < count; i++)
        {
            Glyph2 glyph = context.CreateGlyph(faces[i], ((FontInfo)source.Font).GetSize(options), source.GetStyle());
            glyphs[i] = glyph;
            for (int index = start; index < end; index++)
            {
                if (glyph.Supports(text.CharAt(index)))
                {
                    hits[i]++;
                    anyHit = true;
                }
            }

            // With an empty range, end - start is 0 and hits[0] is 0, so the first face is
            // returned immediately.
            if (hits[i] == end - start)
            {
                return glyph;
            }
        }

        // Script lookup only happens when no face supports even one character. Partial coverage
        // always goes to the best-count choice below.
        if (!anyHit)
        {
            string familyHint;
            // The source kind is read as a PropertyName to choose which string-table family hint
            // to pass. Any kind other than the three listed uses the default hint.
            switch ((PropertyName)source.GetKind())
            {
                case PropertyName.PR_NUMBER_COLUMNS_REPEATED:
                    familyHint = StringTable2.GetString(734828439);
                    break;
                case PropertyName.PR_NUMBER_COLUMNS_SPANNED:
                    familyHint = StringTable2.GetString(734791279);
                    break;
                case PropertyName.PR_NUMBER_ROWS_SPANNED:
                    familyHint = StringTable2.GetString(734915254);
                    break;
                default:
                    familyHint = StringTable2.GetString(734805017);
                    break;
            }

            string scriptName = FindScriptName(text, start, end);
            if (!string.IsNullOrEmpty(scriptName))
            {
                FaceHandle face = context.FindFace(scriptName, familyHint, source.GetWeight(), source.GetStyle(), source.GetStyle());
                return context.CreateGlyph(face, ((FontInfo)source.Font).GetSize(options), source.GetStyle());
            }
        }

        // The strict greater-than keeps the earliest face on ties. For example, hits of {1, 2, 2}
        // choose index 1. With no faces and no script match, glyphs[0] throws.
        Glyph2 best = glyphs[0];
        int bestHits = hits[0];
        for (int i = 1; i < count; i++)
        {
            if (hits[i] > bestHits)
            {
                best = glyphs[i];
                bestHits = hits[i];
            }
        }

        return best;
    }

    /// <summary>
    /// Returns the script name for the first character, scanning from start, that falls in any
    /// ScriptRanges entry. Returns null when none does, including for an empty range.
    /// </summary>
    private static string FindScriptName(ICharSequence text, int start, int end)
    {
        for (int index = start; index < end; index++)
        {
            char ch = text.CharAt(index);
            foreach (var range in ScriptRanges)
            {
                if (ch >= range.First && ch <= range.Last)
                {
                    return StringTable2.GetString(range.NameId);
                }
            }
        }

        return null;
    }
}
