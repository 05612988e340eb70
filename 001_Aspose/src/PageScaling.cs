/*
 * Holds static page-setup helpers for worksheet printing. They map paper-size enum values to names
 * and to inch dimensions, guess a paper type back from inch dimensions, and work out the zoom
 * percentage that a fit-to-pages setting implies. GetPaperDimensions yields width and height in
 * inches, swapped for landscape. GetPrintableArea subtracts the margin inches and multiplies by
 * 72, and DetectPaperSize reads widths on the same inch scale. CalculateFitZoom starts from the
 * per-axis pair of GetFontScaleFactors, narrows each axis with GetHorizontalFitScale and
 * GetVerticalFitScale, and turns the result into an integer percent no lower than MinimumZoom. The
 * only shared state is the read-only MinimumZoom; each method reads what it needs from the
 * worksheet or its PageSetup on every call.
 */
using System;
using System.Drawing;

internal sealed class PageScaling
{
    /// <summary>
    /// Private, so no instance can be created from outside; the class is used only through its
    /// static members.
    /// </summary>
    private PageScaling() { }

    /// <summary>
    /// Lowest zoom percentage CalculateFitZoom will return, so a computed fit of 7 percent comes
    /// back as 10. Being static readonly rather than const, it is read from this field at run time.
    /// </summary>
    internal static readonly int MinimumZoom = 10;

    /// <summary>
    ///  Gets the name of the paper size.
    /// </summary>
    /// <param name="paperSizeType">The paper size type.</param>
    /// <returns></returns>
    public static string GetPaperSizeName(Aspose.Cells.PaperSizeType paperSizeType)
    {
        // Maps each listed enum value to the string StringTable.xjd returns for a fixed integer
        // code, with a distinct code per case. The method does no formatting of its own, so the
        // text callers see is exactly what xjd yields for that code. Every case returns directly,
        // so none falls through to another.
        switch (paperSizeType)
        {
            case Aspose.Cells.PaperSizeType.PaperLetter:
                return StringTable.xjd(-301177329);
            case Aspose.Cells.PaperSizeType.PaperLetterSmall:
                return StringTable.xjd(-301177222);
            case Aspose.Cells.PaperSizeType.PaperTabloid:
                return StringTable.xjd(-301177240);
            case Aspose.Cells.PaperSizeType.PaperLedger:
                return StringTable.xjd(-301177254);
            case Aspose.Cells.PaperSizeType.PaperLegal:
                return StringTable.xjd(-301177259);
            case Aspose.Cells.PaperSizeType.PaperStatement:
                return StringTable.xjd(-301177279);
            case Aspose.Cells.PaperSizeType.PaperExecutive:
                return StringTable.xjd(-301176911);
            case Aspose.Cells.PaperSizeType.PaperA3:
                return StringTable.xjd(-301176927);
            case Aspose.Cells.PaperSizeType.PaperA4:
                return StringTable.xjd(-301176936);
            case Aspose.Cells.PaperSizeType.PaperA4Small:
                return StringTable.xjd(-301176937);
            case Aspose.Cells.PaperSizeType.PaperA5:
                return StringTable.xjd(-301358813);
            case Aspose.Cells.PaperSizeType.PaperB4:
                return StringTable.xjd(-301176959);
            case Aspose.Cells.PaperSizeType.PaperB5:
                return StringTable.xjd(-301176840);
            case Aspose.Cells.PaperSizeType.PaperFolio:
                return StringTable.xjd(-301176841);
            case Aspose.Cells.PaperSizeType.PaperQuarto:
                return StringTable.xjd(-301176861);
            case Aspose.Cells.PaperSizeType.Paper10x14:
                return StringTable.xjd(-301176866);
            case Aspose.Cells.PaperSizeType.Paper11x17:
                return StringTable.xjd(-301176886);
            case Aspose.Cells.PaperSizeType.PaperNote:
                return StringTable.xjd(-301224219);
            case Aspose.Cells.PaperSizeType.PaperEnvelope9:
                return StringTable.xjd(-301176890);
            case Aspose.Cells.PaperSizeType.PaperEnvelope10:
                return StringTable.xjd(-301177034);
            case Aspose.Cells.PaperSizeType.PaperEnvelope11:
                return StringTable.xjd(-301177051);
            case Aspose.Cells.PaperSizeType.PaperEnvelope12:
                return StringTable.xjd(-301177068);
            case Aspose.Cells.PaperSizeType.PaperEnvelope14:
                return StringTable.xjd(-301176965);
            case Aspose.Cells.PaperSizeType.PaperCSheet:
                return StringTable.xjd(-301176982);
            case Aspose.Cells.PaperSizeType.PaperDSheet:
                return StringTable.xjd(-301176987);
            case Aspose.Cells.PaperSizeType.PaperESheet:
                return StringTable.xjd(-301177008);
            case Aspose.Cells.PaperSizeType.PaperEnvelopeDL:
                return StringTable.xjd(-301177021);
            case Aspose.Cells.PaperSizeType.PaperEnvelopeC5:
                return StringTable.xjd(-301177678);
            case Aspose.Cells.PaperSizeType.PaperEnvelopeC3:
                return StringTable.xjd(-301177695);
            case Aspose.Cells.PaperSizeType.PaperEnvelopeC4:
                return StringTable.xjd(-301177712);
            case Aspose.Cells.PaperSizeType.PaperEnvelopeC6:
                return StringTable.xjd(-301177721);
            case Aspose.Cells.PaperSizeType.PaperEnvelopeC65:
                return StringTable.xjd(-301177610);
            case Aspose.Cells.PaperSizeType.PaperEnvelopeB4:
                return StringTable.xjd(-301177628);
            case Aspose.Cells.PaperSizeType.PaperEnvelopeB5:
                return StringTable.xjd(-301177653);
            case Aspose.Cells.PaperSizeType.PaperEnvelopeB6:
                return StringTable.xjd(-301177798);
            case Aspose.Cells.PaperSizeType.PaperEnvelopeItaly:
                return StringTable.xjd(-301177815);
            case Aspose.Cells.PaperSizeType.PaperEnvelopeMonarch:
                return StringTable.xjd(-301177827);
            case Aspose.Cells.PaperSizeType.PaperEnvelopePersonal:
                return StringTable.xjd(-301177849);
            case Aspose.Cells.PaperSizeType.PaperFanfoldUS:
                return StringTable.xjd(-301177752);
            case Aspose.Cells.PaperSizeType.PaperFanfoldStdGerman:
                return StringTable.xjd(-301177768);
            case Aspose.Cells.PaperSizeType.PaperFanfoldLegalGerman:
                return StringTable.xjd(-301177791);
            case Aspose.Cells.PaperSizeType.PaperISOB4:
                return StringTable.xjd(-301177432);
            case Aspose.Cells.PaperSizeType.PaperJapanesePostcard:
                return StringTable.xjd(-301177436);
            case Aspose.Cells.PaperSizeType.Paper9x11:
                return StringTable.xjd(-301177459);
            case Aspose.Cells.PaperSizeType.Paper10x11:
                return StringTable.xjd(-301177350);
            case Aspose.Cells.PaperSizeType.Paper15x11:
                return StringTable.xjd(-301177354);
            case Aspose.Cells.PaperSizeType.PaperEnvelopeInvite:
                return StringTable.xjd(-301177374);
            case Aspose.Cells.PaperSizeType.PaperLetterExtra:
                return StringTable.xjd(-301177387);
            case Aspose.Cells.PaperSizeType.PaperLegalExtra:
                return StringTable.xjd(-301177541);
            case Aspose.Cells.PaperSizeType.PaperTabloidExtra:
                return StringTable.xjd(-301177558);
            case Aspose.Cells.PaperSizeType.PaperA4Extra:
                return StringTable.xjd(-301177569);
            case Aspose.Cells.PaperSizeType.PaperLetterTransverse:
                return StringTable.xjd(-301177591);
            case Aspose.Cells.PaperSizeType.PaperA4Transverse:
                return StringTable.xjd(-301177486);
            case Aspose.Cells.PaperSizeType.PaperLetterExtraTransverse:
                return StringTable.xjd(-301177497);
            case Aspose.Cells.PaperSizeType.PaperSuperA:
                return StringTable.xjd(-301177533);
            case Aspose.Cells.PaperSizeType.PaperSuperB:
                return StringTable.xjd(-301172034);
            case Aspose.Cells.PaperSizeType.PaperLetterPlus:
                return StringTable.xjd(-301172055);
            case Aspose.Cells.PaperSizeType.PaperA4Plus:
                return StringTable.xjd(-301172072);
            case Aspose.Cells.PaperSizeType.PaperA5Transverse:
                return StringTable.xjd(-301172085);
            case Aspose.Cells.PaperSizeType.PaperJISB5Transverse:
                return StringTable.xjd(-301171976);
            case Aspose.Cells.PaperSizeType.PaperA3Extra:
                return StringTable.xjd(-301171998);
            case Aspose.Cells.PaperSizeType.PaperA5Extra:
                return StringTable.xjd(-301172004);
            case Aspose.Cells.PaperSizeType.PaperISOB5Extra:
                return StringTable.xjd(-301172018);
            case Aspose.Cells.PaperSizeType.PaperA2:
                return StringTable.xjd(-301172163);
            case Aspose.Cells.PaperSizeType.PaperA3Transverse:
                return StringTable.xjd(-301172172);
            case Aspose.Cells.PaperSizeType.PaperA3ExtraTransverse:
                return StringTable.xjd(-301172199);
            case Aspose.Cells.PaperSizeType.PaperJapaneseDoublePostcard:
                return StringTable.xjd(-301172223);
            case Aspose.Cells.PaperSizeType.PaperA6:
                return StringTable.xjd(-301172116);
            case Aspose.Cells.PaperSizeType.PaperJapaneseEnvelopeKaku2:
                return StringTable.xjd(-301172133);
            case Aspose.Cells.PaperSizeType.PaperJapaneseEnvelopeKaku3:
                return StringTable.xjd(-301172153);
            case Aspose.Cells.PaperSizeType.PaperJapaneseEnvelopeChou3:
                return StringTable.xjd(-301171805);
            case Aspose.Cells.PaperSizeType.PaperJapaneseEnvelopeChou4:
                return StringTable.xjd(-301171825);
            case Aspose.Cells.PaperSizeType.PaperLetterRotated:
                return StringTable.xjd(-301171733);
            case Aspose.Cells.PaperSizeType.PaperA3Rotated:
                return StringTable.xjd(-301171745);
            case Aspose.Cells.PaperSizeType.PaperA4Rotated:
                return StringTable.xjd(-301171761);
            case Aspose.Cells.PaperSizeType.PaperA5Rotated:
                return StringTable.xjd(-301171905);
            case Aspose.Cells.PaperSizeType.PaperJISB4Rotated:
                return StringTable.xjd(-301171921);
            case Aspose.Cells.PaperSizeType.PaperJISB5Rotated:
                return StringTable.xjd(-301171940);
            case Aspose.Cells.PaperSizeType.PaperJapanesePostcardRotated:
                return StringTable.xjd(-301171967);
            case Aspose.Cells.PaperSizeType.PaperJapaneseDoublePostcardRotated:
                return StringTable.xjd(-301171869);
            case Aspose.Cells.PaperSizeType.PaperA6Rotated:
                return StringTable.xjd(-301171897);
            case Aspose.Cells.PaperSizeType.PaperJapaneseEnvelopeKaku2Rotated:
                return StringTable.xjd(-301172553);
            case Aspose.Cells.PaperSizeType.PaperJapaneseEnvelopeKaku3Rotated:
                return StringTable.xjd(-301172588);
            case Aspose.Cells.PaperSizeType.PaperJapaneseEnvelopeChou3Rotated:
                return StringTable.xjd(-301172503);
            case Aspose.Cells.PaperSizeType.PaperJapaneseEnvelopeChou4Rotated:
                return StringTable.xjd(-301172530);
            case Aspose.Cells.PaperSizeType.PaperJISB6:
                return StringTable.xjd(-301172701);
            case Aspose.Cells.PaperSizeType.PaperJISB6Rotated:
                return StringTable.xjd(-301172705);
            case Aspose.Cells.PaperSizeType.Paper12x11:
                return StringTable.xjd(-301172724);
            case Aspose.Cells.PaperSizeType.PaperJapaneseEnvelopeYou4:
                return StringTable.xjd(-301172616);
            case Aspose.Cells.PaperSizeType.PaperJapaneseEnvelopeYou4Rotated:
                return StringTable.xjd(-301172635);
            case Aspose.Cells.PaperSizeType.PaperPRC16K:
                return StringTable.xjd(-301172293);
            case Aspose.Cells.PaperSizeType.PaperPRC32K:
                return StringTable.xjd(-301172298);
            case Aspose.Cells.PaperSizeType.PaperPRCBig32K:
                return StringTable.xjd(-301172319);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope1:
                return StringTable.xjd(-301172335);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope2:
                return StringTable.xjd(-301172346);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope3:
                return StringTable.xjd(-301172245);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope4:
                return StringTable.xjd(-301172264);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope5:
                return StringTable.xjd(-301172275);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope6:
                return StringTable.xjd(-301172430);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope7:
                return StringTable.xjd(-301172441);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope8:
                return StringTable.xjd(-301172460);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope9:
                return StringTable.xjd(-301172359);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope10:
                return StringTable.xjd(-301172370);
            case Aspose.Cells.PaperSizeType.PaperPRC16KRotated:
                return StringTable.xjd(-301172398);
            case Aspose.Cells.PaperSizeType.PaperPRC32KRotated:
                return StringTable.xjd(-301172410);
            case Aspose.Cells.PaperSizeType.PaperPRCBig32KRotated:
                return StringTable.xjd(-301171030);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope1Rotated:
                return StringTable.xjd(-301171053);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope2Rotated:
                return StringTable.xjd(-301170951);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope3Rotated:
                return StringTable.xjd(-301170969);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope4Rotated:
                return StringTable.xjd(-301170995);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope5Rotated:
                return StringTable.xjd(-301171157);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope6Rotated:
                return StringTable.xjd(-301171183);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope7Rotated:
                return StringTable.xjd(-301171073);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope8Rotated:
                return StringTable.xjd(-301171099);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope9Rotated:
                return StringTable.xjd(-301171133);
            case Aspose.Cells.PaperSizeType.PaperPRCEnvelope10Rotated:
                return StringTable.xjd(-301170775);
            case Aspose.Cells.PaperSizeType.PaperB3:
                return StringTable.xjd(-301170794);
            case Aspose.Cells.PaperSizeType.PaperBusinessCard:
                return StringTable.xjd(-301170803);
            case Aspose.Cells.PaperSizeType.PaperThermal:
                return StringTable.xjd(-301170702);
        }
        // Reached for any value without a case, such as PaperSizeType.Custom or an out-of-range
        // integer cast to the enum, so callers must be ready for a null name.
        return null;
    }

    /// <summary>
    /// Gets the paper size type according to the width and height .
    /// </summary>
    /// <param name="width">The paper width.</param>
    /// <param name="height">The paper height.</param>
    /// <returns></returns>
    internal static Aspose.Cells.PaperSizeType DetectPaperSize(double width, double height)
    {
        // Bands are tested in ascending width order, so each branch only checks its upper bound:
        // the first threshold the width is below decides the type. Height is consulted only in the
        // few bands that hold sizes of similar width. Thresholds are in inches, the scale
        // GetPaperDimensions produces. For example, an A4 width of 210/25.4, rounded to 8.27,
        // passes every test below 7.9 and lands in the band under 8.36. Anything narrower than
        // 3.8, including zero and negative widths, is read as a personal envelope.
        if (width < 3.8)
        {
            return Aspose.Cells.PaperSizeType.PaperEnvelopePersonal;
        }
        else if (width < 3.9)
        {
            // Monarch (3.875 by 7.5) and Envelope 9 (3.875 by 8.875), as GetPaperDimensions gives
            // them, share this width band. Only the 8.0 height cut tells them apart.
            if (height < 8.0) return Aspose.Cells.PaperSizeType.PaperEnvelopeMonarch;
            else return Aspose.Cells.PaperSizeType.PaperEnvelope9;
        }
        else if (width < 4.0)
        {
            // Between 3.9 and 4.0 the height is ignored, so any sheet of this width reads as a
            // Japanese postcard.
            return Aspose.Cells.PaperSizeType.PaperJapanesePostcard;
        }
        else if (width < 4.3)
        {
            // Envelope 10's 4.125-inch width, rounded to two decimals, sits in this band whatever
            // its height.
            return Aspose.Cells.PaperSizeType.PaperEnvelope10;
        }
        else if (width < 4.45)
        {
            // DL and Italy envelopes are both 110 mm wide (4.33 inches). Their heights, 220 mm
            // (8.66) and 230 mm (9.06), fall on either side of the 8.9 cut.
            if (height < 8.9) return Aspose.Cells.PaperSizeType.PaperEnvelopeDL;
            else return Aspose.Cells.PaperSizeType.PaperEnvelopeItaly;
        }
        else if (width < 4.49)
        {
            // A height below 7.5 picks the C6 envelope; anything taller picks the C65 one.
            if (height < 7.5) return Aspose.Cells.PaperSizeType.PaperEnvelopeC6;
            else return Aspose.Cells.PaperSizeType.PaperEnvelopeC65;
        }
        else if (width < 4.65)
        {
            // From here up to 5.25, each band maps to one envelope number by width alone: under
            // 4.65 is Envelope 11, under 4.9 Envelope 12, under 5.25 Envelope 14.
            return Aspose.Cells.PaperSizeType.PaperEnvelope11;
        }
        else if (width < 4.9)
        {
            return Aspose.Cells.PaperSizeType.PaperEnvelope12;
        }
        else if (width < 5.25)
        {
            return Aspose.Cells.PaperSizeType.PaperEnvelope14;
        }
        else if (width < 5.70)
        {
            // Statement paper, 5.5 inches wide per GetPaperDimensions, falls in this band.
            return Aspose.Cells.PaperSizeType.PaperStatement;
        }
        else if (width < 6.0)
        {
            // A5's 148 mm width becomes 5.83 inches, inside the 5.70 to 6.0 band.
            return Aspose.Cells.PaperSizeType.PaperA5;
        }
        else if (width < 6.8)
        {
            // The C5 envelope, 162 mm or 6.38 inches wide, lands here.
            return Aspose.Cells.PaperSizeType.PaperEnvelopeC5;
        }
        else if (width < 7.2)
        {
            // B5 at 182 mm is 7.17 inches, just under the 7.2 cut.
            return Aspose.Cells.PaperSizeType.PaperB5;
        }
        else if (width < 7.9)
        {
            // Executive paper, 7.25 inches wide, is the size expected in this band.
            return Aspose.Cells.PaperSizeType.PaperExecutive;
        }
        else if (width < 8.36)
        {
            return Aspose.Cells.PaperSizeType.PaperA4;
        }
        else if (width < 8.48)
        {
            // Quarto at 215 mm is 8.46 inches, inside the narrow 8.36 to 8.48 band.
            return Aspose.Cells.PaperSizeType.PaperQuarto;
        }
        else if (width < 8.58)
        {
            // All four sizes here are 8.5 inches wide, so height alone separates them. A height of
            // 11 gives Letter, 12 the standard German fanfold, 13 Folio and 14 Legal, each landing
            // between the half-inch cuts.
            if (height < 11.5) return Aspose.Cells.PaperSizeType.PaperLetter;
            else if (height < 12.5) return Aspose.Cells.PaperSizeType.PaperFanfoldStdGerman;
            else if (height < 13.5) return Aspose.Cells.PaperSizeType.PaperFolio;
            else return Aspose.Cells.PaperSizeType.PaperLegal;
        }
        else if (width < 8.850)
        {
            // Widths from 8.58 up to 8.85 map to the invitation envelope regardless of height.
            return Aspose.Cells.PaperSizeType.PaperEnvelopeInvite;
        }
        else if (width < 9.01)
        {
            return Aspose.Cells.PaperSizeType.Paper9x11;
        }
        else if (width < 9.40)
        {
            // C4 at 229 mm is 9.02 inches, just past the 9.01 lower edge of this band.
            return Aspose.Cells.PaperSizeType.PaperEnvelopeC4;
        }
        else if (width < 9.9)
        {
            return Aspose.Cells.PaperSizeType.PaperB4;
        }
        else if (width < 10.5)
        {
            // 10x11 and 10x14 share a width, and a 12.5-inch height cut splits them, so 10 by 14
            // as GetPaperDimensions gives it returns Paper10x14.
            if (height < 12.5) return Aspose.Cells.PaperSizeType.Paper10x11;
            else return Aspose.Cells.PaperSizeType.Paper10x14;
        }
        else if (width < 11.4)
        {
            // Paper11x17 and Tabloid are both 11 inches wide, so either one read back here returns
            // Paper11x17.
            return Aspose.Cells.PaperSizeType.Paper11x17;
        }
        else if (width < 12.2)
        {
            // A3 at 297 mm is 11.69 inches, between 11.4 and 12.2.
            return Aspose.Cells.PaperSizeType.PaperA3;
        }
        else if (width < 13.7)
        {
            // The C3 envelope, 324 mm or 12.76 inches wide, lands in this band.
            return Aspose.Cells.PaperSizeType.PaperEnvelopeC3;
        }
        else if (width < 14.9)
        {
            // US fanfold's 14.875 width rounds to 14.88, just under the 14.9 cut.
            return Aspose.Cells.PaperSizeType.PaperFanfoldUS;
        }
        else if (width < 16.0)
        {
            return Aspose.Cells.PaperSizeType.Paper15x11;
        }

        // Widths of 16 inches or more, and a NaN width, which fails every less-than test, fall
        // through to A4.
        return Aspose.Cells.PaperSizeType.PaperA4;
    }

    /// <summary>
    /// Returns the first value of the array from worksheet.cjbe(), narrowed to float, when the
    /// caller forces it through flag or the sheet is shown in page layout view. In every other case
    /// the scale is 1.
    /// </summary>
    internal static float GetPageLayoutScale(Aspose.Cells.Worksheet worksheet, bool flag)
    {
        bool flag2 = worksheet.ViewType == Aspose.Cells.ViewType.PageLayoutView;
        float num = 1f;
        if (flag || flag2)
        {
            // cjbe is called only inside this branch, so a normal-view sheet with flag false never
            // triggers it; only index 0 of its result is used.
            double[] array = worksheet.cjbe();
            num = (float)array[0];
        }
        return num;
    }

    /// <summary>
    /// Returns a two-element array {x, y} of horizontal and vertical correction factors chosen from
    /// hard-coded tables. The key is a single font: its name is compared with strings from
    /// StringTable.xjd, then its size. For some entries the page PrintQuality, the sheet's
    /// StandardHeight, the page Zoom or the font style also count. Three passes run in order (exact
    /// name, then name prefix, then a PrintQuality-only fallback), and each later pass runs only
    /// while a factor is still negative.
    /// </summary>
    internal static double[] GetFontScaleFactors(Aspose.Cells.Worksheet worksheet)
    {

        double x, y;

        // Only this one font, reached through worksheet.cizr().Worksheets.cjgf(), is consulted; no
        // cell font takes part in choosing the factors.
        var font = worksheet.cizr().Worksheets.cjgf();

        // -1 marks "no match yet". Every table value is positive and every branch sets x and y
        // together, so the later negative checks reliably show whether an earlier pass assigned
        // anything.
        x = -1.0;
        y = -1.0;


        // For this name, sizes 8, 10, 11 and 12 get values here. Any other size keeps the -1
        // markers and moves on to the prefix and fallback passes. This test sits outside the large
        // else below, so a name match here skips every other full-name comparison.
        if (StringTable.xjd(-301378377) == font.Name)
        {
            switch (font.Size)
            {
                case 8:
                    x = 0.90625;
                    y = 0.9601990049751243;
                    break;
                case 10:
                    // For this font and size, PrintQuality values 100, 200, 600, 96 and 120 each
                    // have their own pair. Any other value, 300 for example, takes the default
                    // pair.
                    switch (worksheet.cjaf().PrintQuality)
                    {
                        case 100:
                            x = 0.9600591715976331;
                            y = 1.0163934426229508;
                            break;

                        case 200:
                            x = 0.9600591715976331;
                            y = 1.0449438202247192;
                            break;

                        case 600:
                            x = 0.9614814814814815;
                            y = 1.0276243093922652;
                            break;

                        case 96:
                            x = 1.001543209876543;
                            y = 0.9422492401215805;
                            break;

                        case 120:
                            x = 1.0268987341772151;
                            y = 1.0356347438752784;
                            break;

                        default:
                            x = 0.9614814814814815;
                            y = 1.0367892976588629;
                            break;
                    }
                    break;
                case 11:
                    switch (worksheet.cjaf().PrintQuality)
                    {
                        case 100:
                            x = 0.9600591715976331;
                            y = 0.9126594700686947;
                            break;

                        case 200:
                            x = 1.0962837837837838;
                            y = 0.9607438016528925;
                            break;

                        case 600:
                        // 600 and 1200 share one x value, and y is then picked by StandardHeight.
                        case 1200:
                            x = 1.0750361445783132;

                            // StandardHeight is compared by exact equality, so only 12.75 and 12
                            // choose their own y. Every other height, 13 for instance, takes the
                            // last branch's value.
                            if (worksheet.Cells.StandardHeight == 12.75)
                            {
                                y = 0.968;
                            }
                            else if (worksheet.Cells.StandardHeight == 12)
                            {
                                y = 0.96031746031746031746031746031746d;
                            }
                            else//14.5
                            {
                                y = 0.9692000000000001;
                            }

                            break;

                        case 96:
                            x = 1.001543209876543;
                            y = 0.950920245398773;
                            break;

                        case 120:
                            x = 1.0268987341772151;
                            y = 0.9198813056379822;
                            break;

                        default:
                            x = 1.0518638573743921;
                            y = 0.9607438016528925;
                            break;
                    }
                    break;
                case 12:
                    x = 1.0190972222222223;
                    y = 0.9917184265010351;
                    break;
            }
        }
        else if (StringTable.xjd(-301170708) == font.Name && 11 == font.Size)
        {
            x = 0.9398148148148148;
            y = 0.9680000000000000;
        }
        else if (StringTable.xjd(-301415620) == font.Name)
        {
            // Only sizes 11 and 10 are covered under this name; other sizes keep the -1 markers.
            if (11 == font.Size)
            {
                x = 1.0746527777777777;
                y = 1.015625;
            }
            else if (10 == font.Size)
            {
                x = 0.9671875;
                y = 1.0309829059829059;
            }
        }
        else
        {
            // The remaining names are tested one after another and the first condition that holds
            // wins, so when two branches could match the same font, the earlier one decides.
            if (StringTable.xjd(-301358822) == font.Name)
            {
                switch (font.Size)
                {
                    case 8:
                        x = 0.9853896103896104;
                        y = 0.9061032863849765;
                        break;

                    case 9:
                        // Size 9 of this font is refined by the same five explicit PrintQuality
                        // values as the other tables; any other quality uses the default pair.
                        switch (worksheet.cjaf().PrintQuality)
                        {
                            case 100:
                                x = 0.9600591715976331;
                                y = 1.0208562019758507;
                                break;

                            case 200:
                                x = 0.9600591715976331;
                                y = 0.93;
                                break;

                            case 600:
                                x = 0.9609375;
                                y = 0.9298076923076923;
                                break;

                            case 96:
                                x = 1.001543209876543;
                                y = 1.0010764262648009;
                                break;

                            case 120:
                                x = 0.9127988748241913;
                                y = 0.9002904162633107;
                                break;

                            default:
                                x = 0.9614814814814815;
                                y = 0.9607438016528925;
                                break;
                        }
                        break;

                    case 10:
                        // Only a StandardHeight of exactly 13.9 or 13.8 selects the first pair;
                        // any other height uses the second.
                        if (13.9 == worksheet.Cells.StandardHeight || 13.8 == worksheet.Cells.StandardHeight)
                        {
                            x = 1.0520833333333333;

                            y = 0.9672262190247802;
                        }
                        else
                        {
                            x = 1.0521920668058455;
                            y = 0.9690927218344965;
                        }
                        break;

                    case 11:
                        switch (worksheet.cjaf().PrintQuality)
                        {
                            case 100:
                                x = 0.9600591715976331;
                                y = 0.9099804305283757;
                                break;

                            case 200:
                                x = 1.020440251572327;
                                y = 0.9607438016528925;
                                break;

                            case 600:
                                x = 1.020440251572327;
                                y = 0.9614270941054809;
                                break;

                            case 96:
                                x = 1.001543209876543;
                                y = 0.9480122324159022;
                                break;

                            case 120:
                                x = 1.0d;
                                y = 0.96875000000000000000000000000000d;
                                break;

                            default:
                                x = 1.020440251572327;
                                y = 0.9614270941054809;
                                break;
                        }
                        break;

                    case 12:
                        x = 0.996875;
                        y = 0.9836734693877551;
                        break;
                }
            }
            else if (StringTable.xjd(-301412881) == font.Name)
            {
                switch (font.Size)
                {
                    case 9:
                        x = 1.0146103896103895;
                        y = 1.0041666666666667;
                        break;


                    case 12:
                        x = 0.9969135802469136;

                        // A StandardHeight of exactly 15.75 selects the first y and any other
                        // height the second, while x is the same for both.
                        if (15.75 == worksheet.Cells.StandardHeight)
                        {
                            y = 1.0211640211640212;
                        }
                        else
                        {
                            y = 1.0273684210526315;
                        }

                        break;

                    // Every size other than 9 and 12 lands here, so for this name the -1 markers
                    // never survive and the later passes never run.
                    default:
                        {
                            x = 0.9212962962962963;
                            if (worksheet.Cells.StandardHeight == 9)
                            {
                                y = 1.0;
                            }
                            else if (worksheet.Cells.StandardHeight == 14.25)
                            {
                                y = 1.0035087719298246;
                            }
                            else
                            {
                                y = 1.0030864197530864;
                            }

                            break;
                        }
                }
            }
            else if ((StringTable.xjd(-301415540) == font.Name) || (StringTable.xjd(-301431102) == font.Name))
            {
                if (11 == font.Size)
                {
                    x = 0.9598765432098766;
                    y = 0.8762183235867447;
                }
            }
            else if ((StringTable.xjd(-301415469) == font.Name) || (StringTable.xjd(-301238422) == font.Name))
            {
                if (12 == font.Size)
                {
                    x = 0.9398148148148148;
                    y = 0.9466403162055336;
                }
            }
            else if (((StringTable.xjd(-301299300) == font.Name) || (StringTable.xjd(-301299325) == font.Name)) && 12 == font.Size)
            {
                x = 1.0321428571428573;
                y = 1.0137566137566139;
            }
            else if ((StringTable.xjd(-301415431) == font.Name) || (StringTable.xjd(-301431106) == font.Name))
            {
                switch (font.Size)
                {
                    case 8:
                        x = 0.90625;
                        y = 0.879746835443038;
                        break;

                    case 9:
                        x = 1.0146103896103895;
                        y = 0.9070422535211268;
                        break;


                    case 10:
                        x = 0.9609375;
                        y = 0.9298076923076923;
                        break;

                    case 11:

                        // For sizes 11, 12 and any size outside 8 to 12, a PrintQuality of 1200
                        // yields one shared pair. Sizes 8, 9 and 10 ignore PrintQuality under this
                        // name.
                        if (1200 == worksheet.cjaf().PrintQuality)
                        {
                            x = 0.9212962962962963;
                            y = 0.9020715630885122;
                        }
                        else
                        {
                            x = 0.9197530864197531;

                            // With StandardHeight exactly 13.5, the page Zoom also matters. At 100
                            // only y is set, while any other zoom also replaces the x assigned
                            // just above, so that reassignment must stay after it.
                            if (13.5 == worksheet.Cells.StandardHeight)
                            {
                                if (100 == worksheet.cjaf().Zoom)
                                {
                                    y = 0.908662900188324;
                                }
                                else
                                {
                                    x = 0.9228395061728395;
                                    y = 0.9058380414312618;
                                }
                            }
                            else
                            {
                                y = 0.9058380414312618;
                            }
                        }
                        break;


                    case 12:

                        if (1200 == worksheet.cjaf().PrintQuality)
                        {
                            x = 0.9212962962962963;
                            y = 0.9020715630885122;
                        }
                        else
                        {
                            x = 1.001543209876543;
                            y = 0.9263157894736842;
                        }

                        break;


                    default:
                        if (1200 == worksheet.cjaf().PrintQuality)
                        {
                            x = 0.9212962962962963;
                            y = 0.9020715630885122;
                        }
                        else
                        {
                            x = 0.9212962962962963;
                            y = 0.9058380414312618;
                        }
                        break;
                }
            }
            else if ((StringTable.xjd(-301239160) == font.Name) || (StringTable.xjd(-301239112) == font.Name) || (StringTable.xjd(-301170736) == font.Name))
            {
                // DoubleSize is tested before Size, so a 10.5 font is decided by its fractional
                // size first and never reaches the integer size tests below.
                if (10.5 == font.DoubleSize)
                {
                    x = 1.0046875;
                    y = 0.9222011385199241;
                }
                else if (10 == font.Size)
                {
                    x = 0.95937500000000000000000000000000d;
                    y = 0.9307692307692308;
                }
                else if (11 == font.Size)
                {
                    x = 0.9197530864197531;

                    // A StandardHeight of exactly 12 picks the first y and every other height the
                    // second; x is shared.
                    if (12 == worksheet.Cells.StandardHeight)
                    {
                        y = 0.9001865671641791;
                    }
                    else
                    {
                        y = 0.9067796610169492;
                    }
                }
            }
            else if ((StringTable.xjd(-301238443) == font.Name) || (StringTable.xjd(-301432498) == font.Name))
            {
                if (11 == font.Size)
                {
                    x = 0.9208333333333333;
                    y = 0.9065656565656566;
                }
                else if (8 == font.Size)
                {
                    x = 0.9062500000000000;
                    y = 0.879746835443038;
                }
            }
            else if ((StringTable.xjd(-301413071) == font.Name) || (StringTable.xjd(-301239144) == font.Name))
            {
                if (11 == font.Size)
                {
                    x = 1.021604938271605;
                    if (12 == worksheet.Cells.StandardHeight)
                    {
                        y = 0.9806034482758621;
                    }
                    else
                    {
                        y = 0.9882222222222222;
                    }
                }
            }
            else if ((StringTable.xjd(-301239062) == font.Name))
            {
                if (11 == font.Size)
                {
                    x = 0.9197530864197531;
                    y = 0.9067796610169492;
                }
            }
            else if ((StringTable.xjd(-301170739) == font.Name) || (StringTable.xjd(-301170890) == font.Name))
            {
                if (10 == font.Size)
                {
                    x = 0.9602272727272727;
                    y = 0.9303278688524590;
                }
            }
            else if (StringTable.xjd(-301170906) == font.Name)
            {
                // This name gets the same pair at every size, so the prefix and fallback passes
                // never run for it.
                x = 0.9197530864197531;
                y = 0.9067796610169492;
            }
            else if (StringTable.xjd(-301431080) == font.Name)
            {
                // Sizes 8 to 12 have their own pairs, and any other size gets 1.0 on both axes, so
                // this name never reaches the later passes either.
                switch (font.Size)
                {
                    case 8:
                        x = 0.90625;
                        y = 0.9276190476190476;
                        break;

                    case 9:
                        x = 1.0097402597402598;
                        y = 0.96031746031746031746031746031746d;
                        break;

                    case 10:
                        x = 1.1214285714285714;
                        y = 0.9958720330237358;
                        break;

                    case 11:
                        x = 1.0520833333333333;
                        y = 0.9288461538461539;
                        break;

                    case 12:
                        x = 1.0d;
                        y = 0.9603174603174603;
                        break;

                    default:
                        x = 1.0d;
                        y = 1.0d;
                        break;
                }
            }
            else if ((StringTable.xjd(-301170923) == font.Name) && 9 == font.Size)
            {
                x = 1.0807600950118765;
                y = 1.0551470588235294;
            }
            else if (StringTable.xjd(-301170944) == font.Name)
            {
                if (10 == font.Size)
                {
                    x = 1.055363321799308;
                    y = 1.013840830449827;
                }
                else if (8 == font.Size)
                {
                    x = 0.9607201309328969;
                    y = 0.9396551724137931;
                }
            }
            else if ((StringTable.xjd(-301170830) == font.Name))
            {
                if (12 == font.Size)
                {
                    x = 0.995850622406639;
                    y = 0.9834024896265560;
                }
            }
            else if (StringTable.xjd(-301429151) == font.Name)
            {
                if (10 == font.Size)
                {
                    x = 1.0296875;
                    y = 1.013655462184874;
                }
                else if (7 == font.Size)
                {
                    // font.cffa() is compared with FontStyle.Bold by exact equality. FontStyle is
                    // a flags enum, so a bold italic font is not equal to Bold and takes the other
                    // x. Only x depends on this; y is shared.
                    if (FontStyle.Bold == font.cffa())
                    {
                        x = 0.9853896103896104;
                    }
                    else
                    {
                        x = 1.0240384615384615;
                    }
                    y = 1.0395299145299146;
                }
            }
            else if ((StringTable.xjd(-301379464) == font.Name) || (StringTable.xjd(-301239284) == font.Name))
            {
                if (8 == font.Size)
                {
                    x = 0.9886363636363636;
                    y = 0.9603174603174603;
                }
                else if (10 == font.Size)
                {
                    x = 1.0520833333333333;
                    y = 0.9690927218344965;
                }
            }
            else if (StringTable.xjd(-301170923) == font.Name)
            {
                // Reached for this code only at sizes other than 9, since the earlier branch for
                // the same code caught size 9.
                x = 1.0519480519480519;
                y = 0.9682926829268292;
            }
            else if ((StringTable.xjd(-301298498) == font.Name) || (StringTable.xjd(-301298517) == font.Name))
            {
                if (11 == font.Size)
                {
                    x = 0.8619102416570771;

                    if (15 == worksheet.Cells.StandardHeight)
                    {
                        y = 1.0d;
                    }
                    else
                    {
                        y = 1.0041152263374487;
                    }
                }
            }
            else if (StringTable.xjd(-301431050) == font.Name)
            {
                if (9 == font.Size)
                {
                    x = 1.0058910162002945;
                    y = 0.916015625;
                }
            }
            else if (StringTable.xjd(-301170845) == font.Name)
            {
                if (10 == font.Size)
                {
                    x = 1.0208333333333333;
                    y = 1.0644444444444445;
                }
            }
            else if (StringTable.xjd(-301191288) == font.Name)
            {
                if (11 == font.Size)
                {
                    x = 0.959375;
                    y = 0.8426573426573427;
                }
                else if (10 == font.Size)
                {
                    x = 1.0129870129870129;
                    y = 0.9969040247678018;
                }
            }
            else if (StringTable.xjd(-301170857) == font.Name)
            {
                if (10 == font.Size)
                {
                    x = 1.0520833333333333;
                    y = 0.9690927218344965;
                }
            }
            else if (StringTable.xjd(-301170873) == font.Name)
            {
                x = 0.959375;
                y = 0.9776876267748479;
            }
            else if (StringTable.xjd(-301171530) == font.Name)
            {
                x = 1.0046875;
                y = 0.9037037037037037;
            }
            else if (StringTable.xjd(-301171557) == font.Name)
            {
                x = 0.9984567901234568;
                y = 0.93397129186602870;
            }
            else if ((StringTable.xjd(-301297964) == font.Name) || (StringTable.xjd(-301298117) == font.Name))
            {
                x = 1.0208333333333333;
                y = 1.0095137420718816;
            }
            else if ((StringTable.xjd(-301299565) == font.Name) || (StringTable.xjd(-301299570) == font.Name))
            {
                if (11 == font.Size)
                {
                    x = 0.9197530864197531;
                    y = 1.0041152263374487;
                }
            }
            else if (StringTable.xjd(-301171564) == font.Name)
            {
                if (12 == font.Size)
                {
                    x = 0.9875;
                    y = 0.94655004859086490;
                }
            }
            else if (StringTable.xjd(-301171458) == font.Name)
            {
                if (11 == font.Size)
                {
                    x = 0.9083333333333333;
                    y = 0.9288461538461539;
                }
            }
            else if (StringTable.xjd(-301299325) == font.Name)
            {
                // Only size 10 is handled here; size 12 under this code was already caught by the
                // combined branch earlier.
                if (10 == font.Size)
                {
                    x = 0.9583333333333334;
                    y = 1.0051440329218106;
                }
            }
            else if (StringTable.xjd(-301171493) == font.Name)
            {
                if (11 == font.Size)
                {
                    x = 1.03125;
                    y = 0.95126705653021440;
                }
            }
            else if (StringTable.xjd(-301171507) == font.Name)
            {
                if (8 == font.Size)
                {
                    x = 0.9853896103896104;
                    y = 0.9061032863849765;
                }
            }
            else if (StringTable.xjd(-301415454) == font.Name)
            {
                // Fractional sizes 6.5 and 8.25 are checked through DoubleSize before the integer
                // Size tests. Sizes outside the listed ones keep the -1 markers.
                if (6.5 == font.DoubleSize)
                {
                    x = 0.9270833333333334;
                    y = 1.1203703703703705;
                }
                else if (8.25 == font.DoubleSize)
                {
                    x = 0.9853896103896104;
                    y = 1.1995073891625616;
                }
                else if (7 == font.Size)
                {
                    x = 0.9935897435897436;
                    y = 1.1862745098039216;
                }
                else if (8 == font.Size)
                {
                    x = 0.9598214285714286;
                    y = 1.165859564164649;
                }
                else if (9 == font.Size)
                {
                    x = 1.0665584415584415;
                    y = 1.1403301886792452;
                }
                else if (10 == font.Size)
                {
                    x = 0.9984802431610942;
                    y = 1.0440386680988185;
                }
            }
            else if (StringTable.xjd(-301415476) == font.Name)
            {
                if (9 == font.Size)
                {
                    x = 1.0746527777777777;
                    y = 1.0904017857142858;
                }
                else if (11 == font.Size)
                {
                    x = 1.0140625;
                    y = 0.9989648033126294;
                }
            }
            else if (StringTable.xjd(-301171655) == font.Name)
            {
                if (14 == font.Size)
                {
                    x = 0.9828125;
                    y = 0.9379310344827586;
                }
            }
        }

        // Second pass, run only while a factor is still the -1 marker. It matches by name prefix
        // instead of full name, so a font name beginning with the string from this code is covered
        // even when no exact-name branch fired.
        if (0.0 > x || 0.0 > y)
        {

            // string.StartsWith with a single string argument compares using the current culture.
            if (font.Name.StartsWith(StringTable.xjd(-301171672)))
            {
                // Only sizes 9 to 12 are covered, each refined by the same five PrintQuality
                // values plus a default. Other sizes leave the markers for the fallback.
                switch (font.Size)
                {

                    case 9:
                        switch (worksheet.cjaf().PrintQuality)
                        {
                            case 100:
                                x = 1.1151202749140894;
                                y = 1.024229074889868;
                                break;

                            case 200:
                                x = 1.0384;
                                y = 0.9281437125748503;
                                break;

                            case 600:
                                x = 1.0156494522691706;
                                y = 0.908203125;
                                break;

                            case 96:
                                x = 1.001543209876543;
                                y = 1.0010764262648009;
                                break;

                            case 120:
                                x = 1.0709570957095709;
                                y = 0.9597523219814241;
                                break;

                            default:
                                x = 1.0140625;
                                y = 0.9393939393939394;
                                break;
                        }
                        break;

                    case 10:
                        switch (worksheet.cjaf().PrintQuality)
                        {
                            case 100:
                                x = 0.9600591715976331;
                                y = 1.0208562019758507;
                                break;

                            case 200:
                                x = 0.9600591715976331;
                                y = 0.9607438016528925;
                                break;

                            case 600:
                                x = 0.9614814814814815;
                                y = 0.9309309309309309;
                                break;

                            case 96:
                                x = 1.001543209876543;
                                y = 1.0010764262648009;
                                break;

                            case 120:
                                x = 1.0268987341772151;
                                y = 1.0d;
                                break;

                            default:
                                x = 0.9614814814814815;
                                y = 0.9607438016528925;
                                break;
                        }
                        break;

                    case 11:
                        switch (worksheet.cjaf().PrintQuality)
                        {
                            case 100:
                                x = 0.9600591715976331;
                                y = 0.9607438016528925;
                                break;

                            case 200:
                                x = 0.9600591715976331;
                                y = 0.9337349397590361;
                                break;

                            case 600:
                                x = 0.9118942731277533;
                                y = 0.90625;
                                break;

                            case 96:
                                x = 1.001543209876543;
                                y = 1.0010764262648009;
                                break;

                            case 120:
                                x = 0.9001386962552012;
                                y = 0.9337349397590361;
                                break;

                            default:
                                x = 0.921875;
                                y = 0.9253731343283582;
                                break;
                        }
                        break;

                    case 12:
                        switch (worksheet.cjaf().PrintQuality)
                        {
                            case 100:
                                x = 1.0798668885191347;
                                y = 1.0108695652173914;
                                break;

                            case 200:
                                x = 1.020440251572327;
                                y = 0.9346733668341709;
                                break;

                            case 600:
                                x = 1.001543209876543;
                                y = 0.9272183449651047;
                                break;

                            case 96:
                                x = 1.001543209876543;
                                y = 1.0010764262648009;
                                break;

                            case 120:
                                x = 1.0d;
                                y = 0.96875000000000000000000000000000d;
                                break;

                            default:
                                x = 1.001543209876543;
                                y = 0.9441624365482234;
                                break;
                        }
                        break;
                }
            }
        }
        // Last pass, keyed by PrintQuality alone. Every path through it assigns positive x and y,
        // so from here neither factor is negative or zero, and the divisions by them in
        // CalculateFitZoom always have nonzero divisors.
        if (0.0 > x || 0.0 > y)
        {
            switch (worksheet.cjaf().PrintQuality)
            {
                case 100:
                    x = 1.0944350758853287;
                    y = 0.9607438016528925;
                    break;

                case 200:
                    x = 1.0962837837837838;
                    y = 0.9883103081827843;
                    break;

                case 600:
                    x = 1.0535714285714286;
                    y = 0.9707724425887265;
                    break;

                case 96:
                    x = 1.001543209876543;
                    y = 1.0010764262648009;
                    break;

                case 120:
                    x = 1.0268987341772151;
                    y = 0.9883103081827843;
                    break;

                default:
                    x = 1.0518638573743921;
                    y = 0.9799789251844047;
                    break;
            }
        }

        // Index 0 is the horizontal factor and index 1 the vertical one; CalculateFitZoom relies
        // on that order.
        return new double[] { x, y };
    }

    /// <summary>
    /// Returns the zoom percent for a sheet. num2 and num3 are passed as the per-page size to
    /// GetHorizontalFitScale and GetVerticalFitScale. num4..num5 and num6..num7 are the column and
    /// row ranges being fitted, and num10..num11 and num8..num9 are further column and row ranges
    /// whose size is charged once per extra page. Outside the early return, the result is an
    /// integer from MinimumZoom to 100.
    /// </summary>
    internal static int CalculateFitZoom(Aspose.Cells.Worksheet worksheet, double num2, double num3, int num4, int num5, int num6, int num7, int num8, int num9, int num10, int num11)
    {
        double[] array = new double[2] { 1.0, 1.0 };
        Aspose.Cells.PageSetup pageSetup = worksheet.cjaf();
        // The font factors are computed before the early-return check, so GetFontScaleFactors runs
        // on every call.
        double[] array2 = GetFontScaleFactors(worksheet);
        double num12 = 0.0;
        double num13 = 0.0;
        // With a percent scale, or with neither FitToPagesTall nor FitToPagesWide set, there is
        // nothing to fit, and the stored Zoom is returned as-is.
        if (pageSetup.IsPercentScale || (pageSetup.FitToPagesTall == 0 && pageSetup.FitToPagesWide == 0))
        {
            return pageSetup.Zoom;
        }
        // Starting both axes at the font factors means an axis whose fit count is zero keeps a
        // ratio of exactly 1 and never limits the final zoom.
        array[0] = array2[0];
        array[1] = array2[1];
        Aspose.Cells.Cells cells = worksheet.Cells;
        if (pageSetup.FitToPagesWide != 0)
        {
            // The extra column range counts only when num10 is non-negative and num11 is not
            // before it; otherwise num12 stays 0 and no per-page extra is charged. The * 72
            // matches how GetHorizontalFitScale measures the fitted columns.
            if (num10 >= 0 && num11 >= num10)
            {
                num12 += cells.cbmh.qja(num10, num11) * 72.0;
            }
            array[0] = GetHorizontalFitScale(worksheet, num2, num4, num5, num12);
            // Capping at the font factor keeps array[0] / array2[0] at most 1, so fitting can
            // lower the zoom but never raise it above 100.
            if (array[0] > array2[0])
            {
                array[0] = array2[0];
            }

        }
        if (pageSetup.FitToPagesTall != 0)
        {

            if (num8 >= 0 && num9 >= num8)
            {
                // Unlike the column width, the row span from Rows.chon.aida is used without a * 72
                // factor, which matches how GetVerticalFitScale measures the fitted rows.
                num13 += cells.Rows.chon.aida(num8, num9);
            }
            array[1] = GetVerticalFitScale(worksheet, num3, num6, num7, num13);
            if (array[1] > array2[1])
            {
                array[1] = array2[1];
            }

        }
        // Reconciles the two axes. If even the smaller fit exceeds the smaller font factor, or
        // exceeds 1, both axes go back to the font factors and the zoom becomes 100. Otherwise the
        // axes are rescaled to keep the font factors' x:y proportion.
        double num14 = Math.Min(array[0], array[1]);
        if (num14 > Math.Min(array2[0], array2[1]))
        {
            array[0] = array2[0];
            array[1] = array2[1];
        }
        else if (num14 > 1.0)
        {
            // array now refers to the same array object as array2, so the final division gives 1
            // on both axes.
            array = array2;
        }
        else
        {
            // num15 is the x that would keep the font proportion for the current y, and whichever
            // axis is tighter wins. Example: with factors 1.05 and 0.98 and fits 0.7 and 0.9,
            // num15 = 1.05 / 0.98 * 0.9 ≈ 0.964. That is above 0.7, so y becomes 0.98 / 1.05 * 0.7
            // ≈ 0.653, and both ratios to their factors equal 0.667.
            double num15 = array2[0] / array2[1] * array[1];
            if (num15 > array[0])
            {
                array[1] = array2[1] / array2[0] * array[0];
            }
            else
            {
                array[0] = num15;
            }
        }
        // Takes each axis's ratio to its font factor, keeps the smaller one, multiplies by 100,
        // truncates toward zero with the int cast, and raises the result to MinimumZoom if below.
        // In the example, 66.7 becomes 66. A zero or negative fit scale gives at most 0 and thus
        // 10.
        return Math.Max((int)(Math.Min(array[0] / array2[0], array[1] / array2[1]) * 100.0), MinimumZoom);
    }

    /// <summary>
    /// Returns how far the column span must scale to fit FitToPagesWide pages. It divides pages
    /// times contentWidth by the columns' width (cbmh.qja over startCol..endCol, times 72) plus hs
    /// for each page after the first. Example: 2 pages of 540, columns totalling 1200 and hs 36
    /// give 1080 / 1236 ≈ 0.874. The result is 0 when IsPercentScale is set.
    /// </summary>
    internal static double GetHorizontalFitScale(Aspose.Cells.Worksheet worksheet, double contentWidth, int startCol, int endCol, double hs)
    {
        double left = 0.0;
        double right = 0.0;
        Aspose.Cells.PageSetup pageSetup = worksheet.cjaf();
        if (!pageSetup.IsPercentScale)
        {
            right += worksheet.Cells.cbmh.qja(startCol, endCol) * 72.0;
            // hs is charged FitToPagesWide - 1 times, once per page beyond the first, so with one
            // page it adds nothing.
            right += hs * (double)(pageSetup.FitToPagesWide - 1);
            // Guards the division. A zero total leaves the result at 0, which CalculateFitZoom
            // turns into MinimumZoom.
            if (right != 0.0)
            {
                left = (double)pageSetup.FitToPagesWide * contentWidth / right;
            }
        }
        return left;
    }

    /// <summary>
    /// Same computation on rows: FitToPagesTall times num2, divided by the Rows.chon.aida span for
    /// rows num3..num4 plus hs per extra page, with no * 72 on the row span. It returns 0 under
    /// IsPercentScale or a zero total. Example: 3 pages of 700 over rows spanning 2500 with hs 20
    /// give 2100 / 2540 ≈ 0.827.
    /// </summary>
    internal static double GetVerticalFitScale(Aspose.Cells.Worksheet worksheet, double num2, int num3, int num4, double hs)
    {
        double left = 0.0;
        double right = 0.0;
        Aspose.Cells.PageSetup pageSetup = worksheet.cjaf();
        if (!pageSetup.IsPercentScale)
        {
            right += worksheet.Cells.Rows.chon.aida(num3, num4);
            right += hs * (double)(pageSetup.FitToPagesTall - 1);
            if (right != 0.0)
            {
                left = (double)pageSetup.FitToPagesTall * num2 / right;
            }
        }
        return left;
    }

    /// <summary>
    /// Gives the size of pageSetup.PaperSize in inches, width first, then swaps the two for
    /// landscape. Metric sizes are converted from millimetres by dividing by 25.4 and rounding to
    /// two decimals, while inch-based sizes are written directly. Every switch path, default
    /// included, assigns both outputs.
    /// </summary>
    internal static void GetPaperDimensions(Aspose.Cells.PageSetup pageSetup, out double width, out double height)
    {
        width = Math.Round((double)210 / 25.4, 2);
        height = Math.Round((double)420 / 25.4, 2);
        Aspose.Cells.PaperSizeType paperSize = pageSetup.PaperSize;
        switch (paperSize)
        {
            // Custom takes the stored values as they are, cgdr as height and cgdq as width, with
            // no rounding.
            case Aspose.Cells.PaperSizeType.Custom:
                height = pageSetup.cgdr;
                width = pageSetup.cgdq;
                break;
            case Aspose.Cells.PaperSizeType.Paper10x14:
                width = 10.0;
                height = 14.0;
                break;
            case Aspose.Cells.PaperSizeType.Paper11x17:
                width = 11.0;
                height = 17.0;
                break;
            case Aspose.Cells.PaperSizeType.PaperA2:
                width = Math.Round((double)420 / 25.4, 2);
                // The A2 height comes from 59.4 cm over 2.54, the same as 594 mm over 25.4, giving
                // 23.39.
                height = Math.Round(59.4 / 2.54, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperA3:
                width = Math.Round((double)297 / 25.4, 2);
                height = Math.Round((double)420 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperA4:
                // 210 / 25.4 = 8.2677 rounds to 8.27 and 297 / 25.4 = 11.6929 to 11.69; A4Small
                // shares these numbers.
                width = Math.Round((double)210 / 25.4, 2);
                height = Math.Round((double)297 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperA4Small:
                width = Math.Round((double)210 / 25.4, 2);
                height = Math.Round((double)297 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperA5:
                width = Math.Round((double)148 / 25.4, 2);
                height = Math.Round((double)210 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperA6:
                width = Math.Round((double)105 / 25.4, 2);
                height = Math.Round((double)148 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperB4:
                width = Math.Round((double)257 / 25.4, 2);
                height = Math.Round((double)364 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperB5:
                width = Math.Round((double)182 / 25.4, 2);
                height = Math.Round((double)257 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperCSheet:
                width = Math.Round(17.0, 2);
                height = Math.Round(22.0, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperDSheet:
                width = Math.Round(22.0, 2);
                height = Math.Round(34.0, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelope10:
                // Math.Round rounds exact midpoints to even by default, so 4.125 becomes 4.12
                // rather than 4.13, and 3.875 becomes 3.88.
                width = Math.Round((double)4.125, 2);
                height = Math.Round((double)9.500, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelope11:
                width = Math.Round((double)4.500, 2);
                height = Math.Round(  (double)10.375, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelope12:
                width = Math.Round(  (double)4.750, 2);
                height = Math.Round(11.0, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelope14:
                width = Math.Round(  5.0, 2);
                height = Math.Round(  (double)11.500, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelope9:
                width = Math.Round(  (double)3.875, 2);
                height = Math.Round(  (double)8.875, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelopeB4:
                width = Math.Round((double)250 / 25.4, 2);
                height = Math.Round((double)353 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelopeB5:
                width = Math.Round((double)176 / 25.4, 2);
                height = Math.Round((double)250 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelopeB6:
                width = Math.Round((double)176 / 25.4, 2);
                height = Math.Round((double)125 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelopeC3:
                width = Math.Round((double)324 / 25.4, 2);
                height = Math.Round((double)458 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelopeC4:
                width = Math.Round((double)229 / 25.4, 2);
                height = Math.Round((double)324 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelopeC5:
                width = Math.Round((double)162 / 25.4, 2);
                height = Math.Round((double)229 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelopeC6:
                width = Math.Round((double)114 / 25.4, 2);
                height = Math.Round((double)162 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelopeC65:
                width = Math.Round((double)114 / 25.4, 2);
                height = Math.Round((double)229 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelopeDL:
                width = Math.Round((double)110 / 25.4, 2);
                height = Math.Round((double)220 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelopeItaly:
                width = Math.Round((double)110 / 25.4, 2);
                height = Math.Round((double)230 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelopeMonarch:
                width = Math.Round((double)3.875, 2);
                height = Math.Round((double)7.5, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperEnvelopePersonal:
                width = Math.Round((double)92 / 25.4, 2);
                height = Math.Round((double)165 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperESheet:
                width = Math.Round(34.0, 2);
                height = Math.Round(44.0, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperExecutive:
                width = Math.Round(  7.25, 2);
                height = Math.Round(10.5, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperFanfoldLegalGerman:
                width = Math.Round(8.5, 2);
                height = Math.Round(13.0, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperFanfoldStdGerman:
                width = Math.Round(8.5, 2);
                height = Math.Round(12.0, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperFanfoldUS:
                width = Math.Round((double)14.875, 2);
                height = Math.Round(11.0, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperFolio:
                width = Math.Round(  8.50, 2);
                height = Math.Round(  13.00, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperLedger:
                // Ledger is given wider than tall, 17 by 11, without rounding; a Landscape
                // orientation then turns it into 11 by 17.
                width = (double)17;
                height = (double)11;
                break;
            case Aspose.Cells.PaperSizeType.PaperLegal:
                width = Math.Round(8.5, 2);
                height = Math.Round(14.0, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperLetter:
                width = Math.Round(  (double)8.5, 2);
                height = Math.Round(  11.00, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperLetterRotated:
                // LetterRotated is likewise wider than tall, 11 by 8.5, so the landscape swap
                // below gives 8.5 by 11.
                width = ( 11.00);
                height = Math.Round((double)8.5, 2);
                 break;
            case Aspose.Cells.PaperSizeType.PaperLetterSmall:
                width = Math.Round(  8.5, 2);
                height = Math.Round(  11.0, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperNote:
                width = Math.Round(  8.5, 2);
                height = Math.Round(  11.0, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperQuarto:
                width = Math.Round(  (double)215 / 25.4, 2);
                height = Math.Round(  (double)275 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperStatement:
                width = 5.5;
                height = 8.5;
                break;
            case Aspose.Cells.PaperSizeType.PaperTabloid:
                width = 11;
                height = 17;
                break;
            case Aspose.Cells.PaperSizeType.PaperB3:
                // B3 is written directly in inches, 13.9 by 19.7, rather than derived from
                // millimetres.
                width = 13.9;
                height = 19.7;
                break;
            case Aspose.Cells.PaperSizeType.PaperBusinessCard:
                // 90 by 55 mm becomes 3.54 by 2.17 inches, so this size is wider than tall before
                // any orientation swap.
                width = Math.Round((double)90 / 25.4, 2);
                height = Math.Round((double)55 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperThermal: //Ticket size
                width = 3;
                height = 11;
                break;
            case Aspose.Cells.PaperSizeType.PaperJISB6:
                width = Math.Round((double)128 / 25.4, 2); 
                height = Math.Round((double)182 / 25.4, 2);
                break;
            case Aspose.Cells.PaperSizeType.PaperJISB6Rotated:
                width = Math.Round((double)182 / 25.4, 2); 
                height = Math.Round((double)128 / 25.4, 2);
                break;
            default:
                // These literals equal 210 / 25.4 and 297 / 25.4, so every unlisted type gets A4's
                // 8.27 by 11.69.
                width = Math.Round(8.267716535433072, 2);
                height = Math.Round(11.692913385826772, 2);
                break;
        }
        // The swap comes after the switch, so every type, Custom included, follows the
        // orientation; A4 in landscape comes back as 11.69 by 8.27.
        if (Aspose.Cells.PageOrientationType.Landscape == pageSetup.Orientation)
        {
            double num3 = width;
            width = height;
            height = num3;
        }
    }

    /// <summary>
    /// Subtracts the left and right margin inches from widthMeters and the top and bottom margin
    /// inches from heightMeters, then multiplies each by 72. Example: 8.27 with 0.7 on both sides
    /// gives (8.27 - 1.4) * 72 = 494.64. The result is not clamped, so margins wider than the page
    /// give a negative width.
    /// </summary>
    internal static void GetPrintableArea(Aspose.Cells.Worksheet worksheet, out double width, out double height, double widthMeters, double heightMeters)
    {
        Aspose.Cells.PageSetup pageSetup = worksheet.cjaf();
        width = (widthMeters - (pageSetup.LeftMarginInch + pageSetup.RightMarginInch)) * 72.0;
        height = (heightMeters - (pageSetup.TopMarginInch + pageSetup.BottomMarginInch)) * 72.0;
    }

    /// <summary>
    /// Multiplies num by num2, scales by 100, and rounds that whole number to the nearest multiple
    /// of 12, so the float result is a multiple of 0.12. Example: 1.0 * 1.5 gives 150, and 150 % 12
    /// = 6, which is not below 6, so it rounds up to 156 and returns 1.56.
    /// </summary>
    internal static float RoundToTwelfths(double num, float num2)
    {
        // The int cast truncates toward zero before rounding, so 1.559 becomes 155 here, whose
        // remainder 11 rounds up to 156.
        int num3 = (int)(num * (double)num2 * 100.0);
        // C# % keeps the sign of the dividend, so for a negative product the remainder is zero or
        // negative, always below 6, and the value moves to the multiple of 12 nearer zero: -7
        // becomes 0 and -13 becomes -12.
        int num4 = num3 % 12;
        if (num4 < 6)
        {
            return (float)(num3 - num4) / 100f;
        }
        return (float)(num3 + 12 - num4) / 100f;
    }

    /// <summary>
    /// Plain product of num and num2, computed in double and only then narrowed to float; unlike
    /// RoundToTwelfths it applies no rounding step.
    /// </summary>
    internal static float  ScaleToFloat(double num, float num2)
    {
        return (float)(num * (double)num2);
    }
}
