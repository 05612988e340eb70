/*
 * Turns one markup construct into laid-out Element3 lines plus two generated shapes. IsMatch
 * accepts only a single string from the table. The parsing method skips five characters, reads an
 * optional leading text with fdx.bsnm and a body with fdx.bsnl, and lays each out through
 * fouh.dpeo. AddShapes then positions both sets of lines and appends an outline and a frame.
 * Finally the method records the result's right edge in annotationCountLimits.dpfr and stores the
 * final offset in foui.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class TextParser : wai
{
    private readonly IShapeFactory _shapeFactory = gjk.cafy().__nea500b139874ab167c27adb1();

    public TextParser(ocb annotation) : base(annotation)
    {
    }

    public override bool IsEnabled
    {
        get => true;
    }

    public override bool IsMatch(string stringToCheck)
    {
        // Equals is called on the table string, so a null stringToCheck returns false instead of
        // throwing.
        var type = StringTable2.eqpa(736019868);
        var flag = type.Equals(stringToCheck);
        return flag;
    }

    public override List<Element3> __n68c5deee2a39d5a79ff78c4b(string markupContent, nci annotation, ocb.occ annotationCountLimits, int contentStartPoint)
    {
        contentStartPoint += 5;

        StringBuilder redactedTextBuilderBefore = new StringBuilder();
        int index = fdx.bsnm(markupContent.Substring(contentStartPoint), redactedTextBuilderBefore, false);
        var redactedText = redactedTextBuilderBefore.ToString();

        // The offset advances only when the leading text is non-empty; otherwise the body is read
        // from the same place.
        if (redactedText.Length != 0)
        {
            contentStartPoint += index;
        }

        List<Element3> splitLines = null;
        nci qArgs;
        if (redactedText.Length != 0)
        {
            // The leading text is laid out with a separate nci built from the annotation, while
            // the body below uses the annotation itself.
            qArgs = new nci(annotation.__nbccc29c74dc285f8a90f39b0(), annotation.__n6b410ef1a03dd0f0f9e31f81(), dhn.bdhf(fouh.dpel()));
            splitLines = fouh.dpeo(redactedText, qArgs, annotationCountLimits, false);
            redactedTextBuilderBefore.Remove(0, redactedTextBuilderBefore.Length);
        }

        index = fdx.bsnl(markupContent.Substring(contentStartPoint), redactedTextBuilderBefore, false);
        // Advances by bsnl's index minus one, and this final value is what foui records.
        contentStartPoint += index - 1;

        redactedText = redactedTextBuilderBefore.ToString();
        List<Element3> allLines = fouh.dpeo(redactedText, annotation, new ocb.occ(annotationCountLimits), fouj);
        redactedTextBuilderBefore.Remove(0, redactedTextBuilderBefore.Length);

        List<Element3> result = AddShapes(allLines, splitLines, annotation.__nb7482160be1c463d45882d89(), annotationCountLimits.dpfr);
        annotationCountLimits.dpfr = eru.bpom(result, eru.erv.Right);
        foui = contentStartPoint;
        return result;
    }

    private List<Element3> AddShapes(List<Element3> allLines, List<Element3> splitLines, float size, float start)
    {
        // Worked example with size 10: answers is 1. A total height of 100 exceeds size, so line
        // is log10(100)/2*10 = 10 and questionTotal is 5. A height of 8 would instead give a line
        // of 5.
        float answers = size / 10f;
        float totalHight = eru.bpoi(allLines, true);
        float extent = eru.bpol(allLines);
        float line = (float)(totalHight <= size ? size / 2f : Math.Log10(totalHight) / 2d * size);
        float questionTotal = line / 2f;
        // In the example this offset is 5*1.5 + 1/1.5, about 8.17, and splitLines get 5/1.5, about
        // 3.33. A size of 0 makes answers 0 and this offset infinite.
        eru.bpow(allLines, (float)(questionTotal * 1.5 + 1d / (1.5 * answers)));
        if (splitLines != null)
        {
            eru.bpow(splitLines, questionTotal / 1.5f);
        }

        float diff = eru.bpom(allLines, eru.erv.Down);
        float bottom = diff - line;
        float lowerEdge = diff - totalHight - 1f;

        Shape3 outline = _shapeFactory.CreateShape(fouh.dpej(), new float[]
        {
            start - answers, diff - line + answers,
            start, bottom,
            start + questionTotal, diff,
            start + 1.5f * questionTotal, lowerEdge,
            start + 1.5f * questionTotal + extent + 1f, lowerEdge,
        });

        Shape3 frame = _shapeFactory.CreateShape(fouh.dpej(), new float[]
        {
            start - 0.4f, diff - line + 0.4f,
            start + questionTotal - 0.4f, diff + 0.4f,
        });

        if (splitLines != null)
        {
            // The leading lines are offset by bottom minus their own lower edge plus answers, then
            // appended after the body lines.
            float heightDif = bottom - eru.bpom(splitLines, eru.erv.Down) + answers;
            eru.bpox(splitLines, heightDif);
            allLines.AddRange(splitLines);
        }

        // Both shapes are wrapped using outline.gbet(), the frame included.
        allLines.Add(qlm.eiua(outline.gbet(), new Element3[] { outline }));
        allLines.Add(qlm.eiua(outline.gbet(), new Element3[] { frame }));

        return allLines;
    }
}
