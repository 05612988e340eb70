/*
 * Converts between paper dimensions and paper-size enum values, and works out how large a
 * worksheet is drawn on a page. ToPaperSize bands a width in inches into a PaperSizeType, using
 * the height too for a few bands. GetBasePageSize goes the other way: it gives the width and
 * height in inches for a PaperSizeType and swaps them for landscape. GetPageSize subtracts the
 * margins from those inches and converts the rest to points at 72 per inch. CalSheetZoom turns
 * page sizes in points, the per-font width and height factors from GetDefaultScale, and the
 * fit-to-pages ratios from CalWidthScaling and CalTallScaling into one percent zoom, never lower
 * than MINI_SHEET_ZOOM.
 */
using System;

namespace Aspose.Cells
{
    /// <summary>
    /// Helps with page calculations.
    /// </summary>
    internal class PageHelper
    {
        /// <summary>
        /// Lowest percent zoom that CalSheetZoom returns when it computes a zoom itself. A computed
        /// zoom of 4, or of 0 when the scaling helpers find nothing to measure, comes back as 10.
        /// The early return of the stored PageSetup zoom is not raised to this value.
        /// </summary>
        internal static readonly int MINI_SHEET_ZOOM = 10;

        /// <summary>
        /// The private constructor keeps the class from being instantiated, since every member is
        /// static and is called through the type name.
        /// </summary>
        private PageHelper()
        {
        }

        /// <summary>
        /// get paper size
        /// </summary>
        /// <param name="width">width in inche</param>
        /// <param name="height">height in inche</param>
        internal static PaperSizeType ToPaperSize(double width, double height)
        {
            //2015-12-4 add some fuzzy match values
            
            if (width < 3.8)
            {
                // Bands are tested from narrowest to widest, each with an exclusive upper limit,
                // so the first limit above the width decides. A width of 3.7 returns this envelope
                // without looking at the height, and so does any zero or negative width.
                return PaperSizeType.PaperEnvelopePersonal;
            }
            else if (width < 3.9) //around 3.875
            {
                // Widths from 3.8 up to but not including 3.9 are shared by two envelopes, so
                // height decides. GetBasePageSize gives Monarch as 3.88 by 7.5 and Envelope9 as
                // 3.88 by 8.88, and the limit of 8 sits between those heights.
                if (height < 8)
                {
                    return PaperSizeType.PaperEnvelopeMonarch;
                }
                else
                {
                    return PaperSizeType.PaperEnvelope9;
                }
            }
            else if (width < 4.0)  //around 3.9375
            {
                // Only widths from 3.9 to just under 4.0 reach this postcard result, and the
                // height is ignored.
                return PaperSizeType.PaperJapanesePostcard;
            }
            else if (width < 4.30) //around 4.125
            {
                // A width of 4.12, which GetBasePageSize gives for Envelope10 after rounding 4.125
                // half to even, lands in this band from 4.0 to just under 4.30.
                return PaperSizeType.PaperEnvelope10;
            }
            else if (width < 4.45)  //around 4.3307087 is A
            {
                // DL and Italy envelopes both have width 4.33 in GetBasePageSize, with heights
                // 8.66 and 9.06, so the height limit of 8.9 splits them.
                if (height < 8.9)
                {
                    return PaperSizeType.PaperEnvelopeDL;
                }
                else
                {
                    return PaperSizeType.PaperEnvelopeItaly;
                }
            }
            else if (width < 4.49)
            {
                // Widths from 4.45 to just under 4.49 are shared by two envelopes of equal width.
                // A height under 7.5 gives PaperEnvelopeC6 and anything taller gives
                // PaperEnvelopeC65.
                if (height < 7.5)
                {
                    return PaperSizeType.PaperEnvelopeC6;
                }
                else
                {
                    return PaperSizeType.PaperEnvelopeC65;
                }
            }
            else if (width < 4.65)
            {
                // An Envelope11 width of 4.5 lands here, between 4.49 and 4.65, whatever the
                // height.
                return PaperSizeType.PaperEnvelope11;
            }
            else if (width < 4.90)
            {
                // An Envelope12 width of 4.75 lands in this band from 4.65 to just under 4.90.
                return PaperSizeType.PaperEnvelope12;
            }
            else if (width < 5.25)
            {
                // Envelope14, which is 5.0 wide in GetBasePageSize, is matched by widths from 4.90
                // to just under 5.25.
                return PaperSizeType.PaperEnvelope14;
            }
            else if (width < 5.7)
            {
                // A statement width of 5.5 falls between 5.25 and 5.7.
                return PaperSizeType.PaperStatement;
            }
            else if (width < 6.00)
            {
                // An A5 width of 5.83 falls between 5.7 and 6.00.
                return PaperSizeType.PaperA5;
            }
            else if (width < 6.80)
            {
                // A C5 envelope width of 6.38 falls between 6.00 and 6.80.
                return PaperSizeType.PaperEnvelopeC5;
            }
            else if (width < 7.2)
            {
                // A B5 width of 7.17 falls in this band. Executive, at 7.25, is past the 7.2 limit
                // and reaches the next branch.
                return PaperSizeType.PaperB5;
            }
            else if (width < 7.9)
            {
                return PaperSizeType.PaperExecutive;
            }
            else if (width < 8.36)
            {
                // An A4 width of 8.27 falls between 7.9 and 8.36, with no height check.
                return PaperSizeType.PaperA4;
            }
            else if (width < 8.48)
            {
                // A Quarto width of 8.46 falls between 8.36 and 8.48, just below the 8.5 widths
                // handled next.
                return PaperSizeType.PaperQuarto;
            }
            else if (width < 8.58) //around 8.5
            {
                // Several 8.5-inch papers share this band, so height picks among them, with cut
                // points halfway between their heights. A height of 11 gives Letter, 12 gives the
                // standard German fanfold and 13 gives Folio.
                if (height < 11.5)
                {
                    return PaperSizeType.PaperLetter;
                }
                else if (height < 12.5)
                {
                    return PaperSizeType.PaperFanfoldStdGerman;
                }
                else if (height < 13.5)
                {
                    return PaperSizeType.PaperFolio;
                }
                // Any height of 13.5 or more in the 8.5-inch band, such as 14, ends here as Legal.
                return PaperSizeType.PaperLegal;
            }
            else if (width < 8.85)
            {
                // Widths from 8.58 to just under 8.85 map to this envelope regardless of height.
                return PaperSizeType.PaperEnvelopeInvite;
            }
            else if (width < 9.01)
            {
                // A width of exactly 9.0 falls between 8.85 and 9.01 and returns Paper9x11.
                return PaperSizeType.Paper9x11;
            }
            else if (width < 9.40) //around 9.25
            {
                // A C4 width of 9.02 is just past the previous 9.01 limit and lands here.
                return PaperSizeType.PaperEnvelopeC4;
            }
            else if (width < 9.9) 
            {
                // Widths from 9.40 to just under 9.9 map to B4 without a height check.
                return PaperSizeType.PaperB4;
            }
            else if (width < 10.5) //around 10
            {
                // Width 10 with height 11 gives Paper10x11. With height 14 the test fails and the
                // branch returns Paper10x14.
                if (height < 12.5)
                {
                    return PaperSizeType.Paper10x11;
                }
                return PaperSizeType.Paper10x14;
            }
            else if (width < 11.4)
            {
                // The width is banded as given, with no orientation swap, so an 11-inch width
                // returns this value whatever the height, as for 11 by 8.5 or 11 by 17.
                return PaperSizeType.Paper11x17;
            }
            else if (width < 12.2) //around 11.692913
            {
                // An A3 width of 11.69 falls between 11.4 and 12.2.
                return PaperSizeType.PaperA3;
            }
            else if (width < 13.7) //around 12.952755
            {
                // A C3 envelope width of 12.76 falls between 12.2 and 13.7.
                return PaperSizeType.PaperEnvelopeC3;
            }
            else if (width < 14.9)
            {
                // A US fanfold width of 14.88 falls between 13.7 and 14.9.
                return PaperSizeType.PaperFanfoldUS;
            }
            else if (width < 16)
            {
                // Widths from 14.9 to just under 16 return this value.
                return PaperSizeType.Paper15x11;
            }
            // Widths of 16 or more reach this A4 fallback, and so does NaN, because every
            // comparison with NaN is false and no branch above is taken.
            return PaperSizeType.PaperA4;
        }

        /// <summary>
        /// Returns the factor used to scale drawing of the sheet. It is 1.0 in normal view when not
        /// rendering; otherwise it is taken from the worksheet's own GetDefaultScale result and
        /// narrowed to float.
        /// </summary>
        internal static float GetPageScale(Worksheet sheet, bool isRender)
        {
            // Page layout view is scaled the same way as rendering, even when isRender is false.
            bool isPageLayout = sheet.ViewType == ViewType.PageLayoutView;
            float scale = 1.0f;
            if (isRender || isPageLayout)
            {
                // Only element 0, the width factor, is used, so the height factor from the same
                // call plays no part in this result.
                scale = (float)sheet.GetDefaultScale()[0];
            }

            return scale;
        }

        /// <summary>
        /// Get default unit zoom list,it is only for normal render.
        /// </summary>
        internal static double[] GetDefaultScale(Worksheet worksheet)
        {
            // The factors come from the workbook's default font, not from any cell font. So every
            // sheet of a workbook with the same print quality and standard row height gets the
            // same pair.
            Font font = worksheet.InnerWorkbook.Worksheets.DefaultFont;
            // A value of -1 marks that no table entry was found. The later fallbacks test for a
            // negative value, so every entry in the tables must be positive.
            double defaultFontWidthScale = -1.0;
            double defaultFontHeightScale = -1.0;
            string fontName = font.Name;
            // Font names are matched by exact, case-sensitive string equality. A name with
            // different casing or extra spaces misses every branch and lands in the fallbacks at
            // the end.
            if (fontName == "Calibri")
            {
                // Sizes with no case here, such as 9, leave both factors at -1 for the fallbacks.
                switch (font.Size)
                {
                    case 8:
                        defaultFontWidthScale = 0.90625;
                        defaultFontHeightScale = 0.9601990049751243;
                        break;
                    case 10://from 100DPI,200DPI and 600DPI
                        // For this size the factors depend on the sheet's print quality. The
                        // listed values are exact keys, and any other value, such as 300, takes
                        // the default case.
                        switch (worksheet.InnerPageSetup.PrintQuality)
                        {
                            case 100:
                                defaultFontWidthScale = 0.9600591715976331;
                                defaultFontHeightScale = 1.0163934426229508;
                                break;
                            case 200:
                                defaultFontWidthScale = 0.9600591715976331;
                                defaultFontHeightScale = 1.0449438202247192;
                                break;
                            case 600:
                                defaultFontWidthScale = 0.9614814814814815;
                                defaultFontHeightScale = 1.0276243093922652;
                                break;
                            case 96:
                                defaultFontWidthScale = 1.001543209876543;
                                defaultFontHeightScale = 0.9422492401215805;
                                break;
                            case 120:
                                defaultFontWidthScale = 1.0268987341772151;
                                defaultFontHeightScale = 1.0356347438752784;
                                break;
                            default:
                                defaultFontWidthScale = 0.9614814814814815;
                                defaultFontHeightScale = 1.0367892976588629;
                                break;

                        }
                        break;
                    case 11:
                        switch (worksheet.InnerPageSetup.PrintQuality)
                        {
                            case 100:
                                defaultFontWidthScale = 0.9600591715976331;
                                defaultFontHeightScale = 0.9126594700686947;
                                break;
                            case 200:
                                defaultFontWidthScale = 1.0962837837837838;
                                defaultFontHeightScale = 0.9607438016528925;
                                break;
                            case 600:
                            // Print qualities of 600 and 1200 share one width factor; the height
                            // factor then depends on the sheet's standard row height.
                            case 1200:
                                defaultFontWidthScale = 1.0750361445783132;
                                // The standard height is compared with exact floating equality. So
                                // 12.75 and 12.0 get their own height factors, while any other
                                // height, such as 15, gets the last one.
                                if (worksheet.Cells.StandardHeight == 12.75)
                                {
                                    defaultFontHeightScale = 0.968;
                                }
                                else if (worksheet.Cells.StandardHeight == 12.0)//also 1.0103
                                {
                                    defaultFontHeightScale = 0.9603174603174603; 
                                }
                                else
                                {
                                    defaultFontHeightScale = 0.9692000000000001;
                                }
                                break;
                            case 96:
                                defaultFontWidthScale = 1.001543209876543;
                                defaultFontHeightScale = 0.950920245398773;
                                break;
                            case 120:
                                defaultFontWidthScale = 1.0268987341772151;
                                defaultFontHeightScale = 0.9198813056379822;
                                break;
                            default:
                                defaultFontWidthScale = 1.0518638573743921;
                                defaultFontHeightScale = 0.9607438016528925;
                                break;

                        }

                        break;
                    case 12:
                        defaultFontWidthScale = 1.0190972222222223;
                        defaultFontHeightScale = 0.9917184265010351;
                        break;
                }

            }
            else if (fontName == "Aptos Narrow")
            {
                // Only size 11 has an entry; other sizes of this font fall through to the final
                // fallback.
                if (font.Size == 11)
                {
                    //default font used
                    defaultFontWidthScale = 1.0746527777777777;
                    defaultFontHeightScale = 1.015625;
                }
            }
            else if (fontName == "Arial")
            {
                // This font has entries for sizes 8 through 12; any other size keeps the sentinel.
                switch (font.Size)
                {
                    case 8:
                        defaultFontWidthScale = 0.9853896103896104;
                        defaultFontHeightScale = 0.9061032863849765;
                        break;
                    case 9:
                        // Size 9 is keyed by print quality, with separate pairs for 100, 200, 600,
                        // 96 and 120 and one pair for everything else.
                        switch (worksheet.InnerPageSetup.PrintQuality)
                        {
                            case 100:
                                defaultFontWidthScale = 0.9600591715976331;
                                defaultFontHeightScale = 1.0208562019758507;
                                break;
                            case 200:
                                defaultFontWidthScale = 0.9600591715976331;
                                defaultFontHeightScale = 0.93;
                                break;
                            case 600:
                                defaultFontWidthScale = 0.9609375;
                                defaultFontHeightScale = 0.9298076923076923;
                                break;
                            case 96:
                                defaultFontWidthScale = 1.001543209876543;
                                defaultFontHeightScale = 1.0010764262648009;
                                break;
                            case 120:
                                defaultFontWidthScale = 0.9127988748241913;
                                defaultFontHeightScale = 0.9002904162633107;
                                break;
                            default:
                                defaultFontWidthScale = 0.9614814814814815;
                                defaultFontHeightScale = 0.9607438016528925;
                                break;

                        }

                        break;
                    case 10:
                        // Standard heights of 13.9 and 13.8 share one pair, and every other height
                        // gets a slightly different pair.
                        if (worksheet.Cells.StandardHeight == 13.9 || worksheet.Cells.StandardHeight == 13.8)
                        {
                            defaultFontWidthScale = 1.0520833333333333;
                            defaultFontHeightScale = 0.9672262190247802;
                        }
                        else
                        {
                            defaultFontWidthScale = 1.0521920668058455;
                            defaultFontHeightScale = 0.9690927218344965;
                        }
                        break;
                    case 11:
                        // Size 11 is keyed by print quality again, with the default case using the
                        // same pair as 600.
                        switch (worksheet.InnerPageSetup.PrintQuality)
                        {
                            case 100 :
                                defaultFontWidthScale = 0.9600591715976331;
                                defaultFontHeightScale = 0.9099804305283757;
                                break;
                            case 200: //glyph width and height both is too large
                                defaultFontWidthScale = 1.020440251572327;
                                defaultFontHeightScale = 0.9607438016528925;
                                break;
                            case 600:
                                defaultFontWidthScale = 1.020440251572327;
                                defaultFontHeightScale = 0.9614270941054809;
                                break;
                            case 96:
                                defaultFontWidthScale = 1.001543209876543;
                                defaultFontHeightScale = 0.9480122324159022;
                                break;
                            case 120:
                                defaultFontWidthScale = 1.0;
                                defaultFontHeightScale = 0.96875;
                                break;
                            default:
                                defaultFontWidthScale = 1.020440251572327;
                                defaultFontHeightScale = 0.9614270941054809;
                                break;
                        }

                        break;
                    case 12:
                        defaultFontWidthScale = 0.996875;
                        defaultFontHeightScale = 0.9836734693877551;
                        break;
                  }


            }
            else if (fontName == "宋体")
            {
                // Here the default case covers every size except 9 and 12, so this font always
                // gets a pair and never reaches the fallbacks.
                switch (font.Size)
                {
                    case 9:
                        defaultFontWidthScale = 1.0146103896103895;
                        defaultFontHeightScale = 1.0041666666666667;
                        break;
                    case 12:
                        defaultFontWidthScale = 0.9969135802469136 ;
                        // Size 12 keeps one width factor and picks the height factor by whether
                        // the standard row height is exactly 15.75.
                        if (worksheet.Cells.StandardHeight == 15.75)
                            defaultFontHeightScale = 1.0211640211640212;
                        else
                            defaultFontHeightScale = 1.0273684210526315;
                        break;
                    default:
                        defaultFontWidthScale = 0.9212962962962963;
                        // Standard heights of 9 and 14.25 get their own height factors; any other
                        // height gets the last one.
                        if (worksheet.Cells.StandardHeight==9)
                        {
                            defaultFontHeightScale = 1;
                        } 
                        else if (worksheet.Cells.StandardHeight == 14.25)
                        {
                            defaultFontHeightScale = 1.0035087719298246;
                        }
                        else
                            defaultFontHeightScale = 1.0030864197530864;
                        break;

                }
            }
            else if (font.Name == "等线" || font.Name == "DengXian")
            {
                // Both names in this test share the same size-11 pair; other sizes are left to the
                // fallbacks.
                if (font.Size == 11)
                {
                    defaultFontWidthScale = 0.9598765432098766;
                    defaultFontHeightScale = 0.8762183235867447;
                }
                
            }
            else if (font.Name == "新細明體" || font.Name == "PMingLiU")
            {
                // Only size 12 has a pair for these two names.
                if (font.Size == 12)
                {
                    defaultFontWidthScale = 0.9398148148148148;
                    defaultFontHeightScale = 0.9466403162055336;
                }
            }
            else if (font.Name == "ＭＳ Ｐゴシック")
            {
                // Every size of this font gets a pair. Sizes 9, 11 and 12 have entries, and the
                // default case covers the rest, split into print quality 1200 versus anything
                // else.
                switch (font.Size)
                {
                    case 9:
                        defaultFontWidthScale = 1.0146103896103895;
                        defaultFontHeightScale = 0.9070422535211268;
                        break;
                    case 11:
                        switch (worksheet.InnerPageSetup.PrintQuality)
                        {
                            case 1200:
                                defaultFontWidthScale = 0.9212962962962963;
                                defaultFontHeightScale = 0.9020715630885122;
                                break;
                            default:
                                defaultFontWidthScale = 0.9217129629629629;
                                // With a standard row height of 13.5 the page zoom also matters.
                                // Exactly 100 keeps the width factor set above, while any other
                                // zoom replaces both factors.
                                if (worksheet.Cells.StandardHeight == 13.5)
                                {
                                    if(worksheet.InnerPageSetup.Zoom == 100)
                                        defaultFontHeightScale = 0.908662900188324;
                                    else
                                    {
                                        defaultFontWidthScale = 0.9228395061728395;
                                        defaultFontHeightScale = 0.9058380414312618;
                                    }
                                }
                                else 
                                {
                                    
                                    // Standard heights other than 13.5 keep the width factor
                                    // assigned before the height test.
                                    defaultFontHeightScale = 0.9058380414312618;
                                }
                                break;
                        }

                            // This break ends the size-11 case of the outer switch; the inner
                            // switch has its own breaks.
                            break;
                    case 12:
                        switch (worksheet.InnerPageSetup.PrintQuality)
                        {
                            case 1200:
                                defaultFontWidthScale = 0.9212962962962963;
                                defaultFontHeightScale = 0.9020715630885122;
                                break;
                            default:
                                defaultFontWidthScale = 1.001543209876543;
                                defaultFontHeightScale = 0.9263157894736842;
                                break;
                        }



                        break;
                    default:
                        switch (worksheet.InnerPageSetup.PrintQuality)
                        {
                            case 1200:
                                defaultFontWidthScale = 0.9212962962962963;
                                defaultFontHeightScale = 0.9020715630885122;
                                break;
                            default:
                                defaultFontWidthScale = 0.9212962962962963;
                                defaultFontHeightScale = 0.9058380414312618;
                                break;
                        }

                        break;

                }

            }
            else if (font.Name == "ＭＳ 明朝" || font.Name == "MS Mincho" || font.Name == "明朝")
            {
                // DoubleSize is tested first to match the fractional size 10.5, and the later
                // tests use Size. Sizes other than 10, 10.5 and 11 keep the sentinel and may still
                // get a pair from the prefix block below.
                if (font.DoubleSize == 10.5)
                {
                    defaultFontWidthScale = 1.0046875;
                    defaultFontHeightScale = 0.9222011385199241;
                }
                else if (font.Size == 10)
                {
                    defaultFontWidthScale = 0.959375;
                    defaultFontHeightScale = 0.9307692307692308;
                }
                else if (font.Size == 11)
                {
                    defaultFontWidthScale = 0.9197530864197531;
                    // At size 11 the height factor depends on whether the standard row height is
                    // exactly 12.
                    if (worksheet.Cells.StandardHeight == 12)
                    {
                        defaultFontHeightScale = 0.9001865671641791;
                    } 
                    else
                    {
                        defaultFontHeightScale = 0.9067796610169492;
                    } 
                }
            }
            else if (font.Name == "ＭＳ ゴシック" || font.Name == "MS Gothic")
            {
                // Sizes 11 and 8 have pairs; any other size keeps the sentinel.
                if (font.Size == 11)
                {
                    defaultFontWidthScale = 0.9208333333333333 ;
                    defaultFontHeightScale = 0.9065656565656566;
                }
                else if (font.Size == 8)
                {
                    defaultFontWidthScale = 0.90625;
                    defaultFontHeightScale = 0.879746835443038;
                }
            }
            else if (font.Name == "游ゴシック" || font.Name == "Yu Gothic")
            {
                // Only size 11 is listed for these names.
                if (font.Size == 11)
                {
                    defaultFontWidthScale = 1.0200617283950617 ;
                    defaultFontHeightScale = 0.9882222222222222;
                }
            }
            else if (font.Name == "MS UI Gothic")
            {
                // Only size 11 is listed; other sizes go to the fallbacks.
                if (font.Size == 11)
                {
                    defaultFontWidthScale = 0.9197530864197531;
                    defaultFontHeightScale = 0.9067796610169492;
                }
            }
            else if (font.Name == "HGｺﾞｼｯｸM" || font.Name == "HGGothicM")
            {
                // Only size 10 is listed for these names.
                if (font.Size == 10)
                {
                    defaultFontWidthScale = 0.9602272727272727;
                    defaultFontHeightScale = 0.930327868852459;
                }
            }
            else if (font.Name == "ｺﾞｼｯｸ")
            {
                // This name gets the same pair at every size, with no size or print-quality check.
                defaultFontWidthScale = 0.9197530864197531;
                defaultFontHeightScale = 0.9067796610169492;
            }
            else if (font.Name == "Times New Roman")
            {
                // The default case sets both factors to 1.0, so this font never reaches the
                // fallbacks. Sizes 8 through 12 have their own pairs.
                switch (font.Size)
                {
                    case 8:
                        defaultFontWidthScale = 0.90625;
                        defaultFontHeightScale = 0.9276190476190476;
                        break;
                    case 9:
                        defaultFontWidthScale = 1.0097402597402598;
                        defaultFontHeightScale = 0.9603174603174603;
                        break;
                    case 10:
                        defaultFontWidthScale = 1.1214285714285714;
                        defaultFontHeightScale = 0.9958720330237358;
                        break;
                    case 11:
                        defaultFontWidthScale = 1.0520833333333333;
                        defaultFontHeightScale = 0.9288461538461539;
                        break;
                    case 12:
                        defaultFontWidthScale = 1.0;
                        defaultFontHeightScale = 0.9603174603174603;
                        break;
                    default:
                        defaultFontWidthScale = 1.0;
                        defaultFontHeightScale = 1.0;
                        break;
                }
            }
            else if (font.Name == "Geneva")
            {
                // Only size 9 has a pair here.
                if (font.Size == 9)
                {
                    defaultFontWidthScale = 1.0807600950118765;
                    defaultFontHeightScale = 1.0551470588235294;
                }
            }
            else if (font.Name == "Verdana") 
            {
                // Sizes 10 and 8 have pairs; others go to the fallbacks.
                if (font.Size == 10)
                {
                    defaultFontWidthScale = 1.055363321799308;
                    defaultFontHeightScale = 1.013840830449827;
                }
                else if (font.Size == 8)
                {
                    defaultFontWidthScale = 0.9607201309328969;
                    defaultFontHeightScale = 0.9396551724137931;
                }
            }
            else if (font.Name == "Arial MT")
            {
                // Only size 12 has a pair for this name.
                if (font.Size == 12)
                {
                    defaultFontWidthScale = 0.995850622406639;
                    defaultFontHeightScale = 0.983402489626556;
                }
            }
            else if(font.Name == "Tahoma") 
            {
                // Sizes 10 and 7 have pairs, and at size 7 only the width factor depends on the
                // style.
                if (font.Size == 10)
                {
                    defaultFontWidthScale = 1.0296875;
                    defaultFontHeightScale = 1.013655462184874;
                }
                else if (font.Size == 7)
                {
                    // The style is compared for equality with Bold, so a combined style such as
                    // bold italic does not match and takes the regular width factor.
                    if (font.GetFontStyle() == System.Drawing.FontStyle.Bold)
                    {
                        defaultFontWidthScale = 0.9853896103896104;
                    }
                    else
                    {
                        defaultFontWidthScale = 1.0240384615384615;
                    }
                    defaultFontHeightScale = 1.0395299145299146;
                }
            
            }
            else if (font.Name == "MS Sans Serif" || font.Name == "Microsoft Sans Serif") 
            {
                // Both names share the pairs for sizes 8 and 10.
                if (font.Size == 8)
                {
                    defaultFontWidthScale = 0.9886363636363636 ;
                    defaultFontHeightScale = 0.9603174603174603;
                } 
                else if (font.Size == 10)
                {
                    defaultFontWidthScale = 1.0520833333333333;
                    defaultFontHeightScale = 0.9690927218344965;
                }
            }
            else if (font.Name == "Geneva")
            {
                defaultFontWidthScale = 1.051948051948052;
                defaultFontHeightScale = 0.9682926829268292;
            }
            else if (font.Name == "돋움" || font.Name == "Dotum")
            {
                // Size 11 picks its height factor by whether the standard row height is exactly
                // 15.
                if (font.Size == 11)
                {
                    defaultFontWidthScale = 0.8619102416570771;
                    if (worksheet.Cells.StandardHeight == 15)
                    {
                        defaultFontHeightScale = 1;
                    }
                    else
                    {
                        defaultFontHeightScale = 1.0041152263374487;
                    }
                }
            }
            else if (font.Name == "Microsoft YaHei")
            {
                // Only size 9 has a pair here.
                if (font.Size == 9)
                {
                    defaultFontWidthScale = 1.0058910162002945;
                    defaultFontHeightScale = 0.916015625;
                }
            }
            else if (font.Name == "Comic Sans MS")
            {
                // Only size 10 has a pair here.
                if (font.Size == 10)
                {
                    defaultFontWidthScale = 1.0208333333333333;
                    defaultFontHeightScale = 1.0644444444444445;
                }
            }
            else if (font.Name == "Arial Narrow")
            {
                // Sizes 11 and 10 have different pairs; other sizes go to the fallbacks.
                if (font.Size == 11)
                {
                    defaultFontWidthScale = 0.959375;
                    defaultFontHeightScale = 0.8426573426573427;
                }
                else if (font.Size == 10)
                {
                    defaultFontWidthScale = 1.0129870129870129;
                    defaultFontHeightScale = 0.9969040247678018;
                }
            }
            else if (font.Name == "Arial Cyr")
            {
                if (font.Size == 10)
                {
                    defaultFontWidthScale = 1.0520833333333333;
                    defaultFontHeightScale = 0.9690927218344965;
                }
            }
            else if (font.Name == "Calisto MT")
            {
                // Like the other branches without a size test, this name gets one pair at any
                // size.
                defaultFontWidthScale = 0.959375;
                defaultFontHeightScale = 0.9776876267748479;
            }
            else if (font.Name == "Trebuchet MS") 
            {
                defaultFontWidthScale = 1.0046875;
                defaultFontHeightScale = 0.9037037037037037;

            }
            else if (font.Name == "Rockwell")
            {
                defaultFontWidthScale = 0.9984567901234568;
                defaultFontHeightScale = 0.9339712918660287;
            }
            else if (font.Name == "맑은 고딕" || font.Name == "Malgun Gothic")
            {
                // Both names get the same pair at any size.
                defaultFontWidthScale = 1.0208333333333333 ;
                defaultFontHeightScale = 1.0095137420718816;
            }
            else if (font.Name == "바탕체" || font.Name == "BatangChe" )
            {
                // Only size 11 has a pair for these names.
                if (font.Size == 11)
                {
                    defaultFontWidthScale = 0.9197530864197531;
                    defaultFontHeightScale = 1.0041152263374487;
                }
            }
            else if (font.Name == "Segoe Condensed")
            {
                if (font.Size == 12)
                {
                    defaultFontWidthScale = 0.9875;
                    defaultFontHeightScale = 0.9465500485908649;
                }
            }
            else if (font.Name == "Frutiger LT 45 Light")
            {
                if (font.Size == 11)
                {
                    defaultFontWidthScale = 0.9083333333333333 ;
                    defaultFontHeightScale = 0.9288461538461539;
                }
            }
            else if (font.Name == "Microsoft JhengHei")
            {
                if (font.Size == 10)
                {
                    defaultFontWidthScale = 0.9583333333333334  ;
                    defaultFontHeightScale = 1.0051440329218106;
                }
            }
            else if (font.Name == "Liberation Sans")
            {
                if (font.Size == 11)
                {
                    defaultFontWidthScale = 1.03125 ;
                    defaultFontHeightScale = 0.9512670565302144;
                }

            }
            else if (font.Name == "Swiss")
            {
                if (font.Size == 8)
                {
                    defaultFontWidthScale = 0.9853896103896104;
                    defaultFontHeightScale = 0.9061032863849765;
                }
            }
            else if (font.Name == "Segoe UI")
            {
                // The fractional sizes 6.5 and 8.25 are tested on DoubleSize before the whole
                // sizes 7 to 10 are tested on Size. Any other size keeps the sentinel.
                if (font.DoubleSize == 6.5)
                {
                    defaultFontWidthScale = 0.9270833333333334;
                    defaultFontHeightScale = 1.1203703703703705;
                }
                else if (font.DoubleSize == 8.25)
                {
                    defaultFontWidthScale = 0.9853896103896104;
                    defaultFontHeightScale = 1.1995073891625616;
                }
                else if (font.Size == 7)
                {
                    defaultFontWidthScale = 0.9935897435897436;
                    defaultFontHeightScale = 1.1862745098039216;
                }
                else if (font.Size == 8)
                {
                    defaultFontWidthScale = 0.9598214285714286;
                    defaultFontHeightScale = 1.165859564164649;
                }
                else if (font.Size == 9)
                {
                    defaultFontWidthScale = 1.0665584415584415;
                    defaultFontHeightScale = 1.1403301886792452;
                }
                else if (font.Size == 10)
                {
                    defaultFontWidthScale = 0.9984802431610942;
                    defaultFontHeightScale = 1.0440386680988185;
                }
            }
            else if (font.Name == "Meiryo UI")
            {
                // Sizes 9 and 11 have pairs here.
                if (font.Size == 9)
                { 
                    defaultFontWidthScale = 1.0746527777777777;
                    defaultFontHeightScale = 1.0904017857142858;
                }
                else if (font.Size == 11)
                {
                    defaultFontWidthScale = 1.0140625;
                    defaultFontHeightScale = 0.9989648033126294;
                }
            }

            //common default fonts for ms jp
            if ((defaultFontWidthScale < 0 || defaultFontHeightScale < 0) && fontName.StartsWith("ＭＳ"))
            {
                // Runs only if no pair was set above and the name starts with the full-width
                // prefix tested here; StartsWith with a string argument uses the current culture's
                // comparison. A font whose branch above has no entry for its size, such as size 9
                // for a name that lists only 10, 10.5 and 11, gets its pair here. Sizes outside 9
                // to 12 still keep the sentinel.
                switch (font.Size)
                {
                    case 9:
                        // Each size in this block is keyed by print quality, and the 96 case gives
                        // the same pair for all four sizes.
                        switch (worksheet.InnerPageSetup.PrintQuality)
                        {
                            case 100:
                                defaultFontWidthScale = 1.1151202749140894;
                                defaultFontHeightScale = 1.024229074889868;
                                break;
                            case 200:
                                defaultFontWidthScale = 1.0384;
                                defaultFontHeightScale = 0.9281437125748503;
                                break;
                            case 600:
                                defaultFontWidthScale = 1.0156494522691706;
                                defaultFontHeightScale = 0.908203125;
                                break;
                            case 96:
                                defaultFontWidthScale = 1.001543209876543;
                                defaultFontHeightScale = 1.0010764262648009;
                                break;
                            case 120:
                                defaultFontWidthScale = 1.0709570957095709;
                                defaultFontHeightScale = 0.9597523219814241;
                                break;
                            default:
                                defaultFontWidthScale = 1.0140625;
                                defaultFontHeightScale = 0.9393939393939394;
                                break;

                        }

                        break;
                    case 10:
                        switch (worksheet.InnerPageSetup.PrintQuality)
                        {
                            case 100:
                                defaultFontWidthScale = 0.9600591715976331;
                                defaultFontHeightScale = 1.0208562019758507;
                                break;
                            case 200:
                                defaultFontWidthScale = 0.9600591715976331;
                                defaultFontHeightScale = 0.9607438016528925;
                                break;
                            case 600:
                                defaultFontWidthScale = 0.9614814814814815;
                                defaultFontHeightScale = 0.9309309309309309;
                                break;
                            case 96:
                                defaultFontWidthScale = 1.001543209876543;
                                defaultFontHeightScale = 1.0010764262648009;
                                break;
                            case 120:
                                defaultFontWidthScale = 1.0268987341772151;
                                defaultFontHeightScale = 1;
                                break;
                            default:
                                defaultFontWidthScale = 0.9614814814814815;
                                defaultFontHeightScale = 0.9607438016528925;
                                break;

                        }
                        break;
                    case 11:
                        switch (worksheet.InnerPageSetup.PrintQuality)
                        {
                            case 100:
                                defaultFontWidthScale = 0.9600591715976331;
                                defaultFontHeightScale = 0.9607438016528925;
                                break;
                            case 200:
                                defaultFontWidthScale = 0.9600591715976331;
                                defaultFontHeightScale = 0.9337349397590361;
                                break;
                            case 600:
                                defaultFontWidthScale = 0.9118942731277533;
                                defaultFontHeightScale = 0.90625;
                                break;
                            case 96:
                                defaultFontWidthScale = 1.001543209876543;
                                defaultFontHeightScale = 1.0010764262648009;
                                break;
                            case 120:
                                defaultFontWidthScale = 0.9001386962552012;
                                defaultFontHeightScale = 0.9337349397590361;
                                break;
                            default:
                                defaultFontWidthScale = 0.921875;
                                defaultFontHeightScale = 0.9253731343283582;
                                break;

                        }
                        break;
                    case 12:
                        switch (worksheet.InnerPageSetup.PrintQuality)
                        {
                            case 100:
                                defaultFontWidthScale = 1.0798668885191347;
                                defaultFontHeightScale = 1.0108695652173914;
                                break;
                            case 200:
                                defaultFontWidthScale = 1.020440251572327;
                                defaultFontHeightScale = 0.9346733668341709;
                                break;
                            case 600:
                                defaultFontWidthScale = 1.001543209876543;
                                defaultFontHeightScale = 0.9272183449651047;
                                break;
                            case 96:
                                defaultFontWidthScale = 1.001543209876543;
                                defaultFontHeightScale = 1.0010764262648009;
                                break;
                            case 120:
                                defaultFontWidthScale = 1.0;
                                defaultFontHeightScale = 0.96875;
                                break;
                            default:
                                defaultFontWidthScale = 1.001543209876543;
                                defaultFontHeightScale = 0.9441624365482234;
                                break;

                        }
                        break;

                }
            }

            // Last resort for any font still without a pair, where the factors depend only on
            // print quality. Every assignment in the method sets both factors to positive numbers,
            // so after this block both returned values are positive.
            if (defaultFontWidthScale < 0 || defaultFontHeightScale < 0)
            {
                // A print quality of 300, or any other unlisted value, takes the default case.
                switch (worksheet.InnerPageSetup.PrintQuality)
                {
                    case 100:
                        defaultFontWidthScale = 1.0944350758853287;
                        defaultFontHeightScale = 0.9607438016528925;
                        break;
                    case 200:
                        defaultFontWidthScale = 1.0962837837837838;
                        defaultFontHeightScale = 0.9883103081827843;
                        break;
                    case 600:
                        defaultFontWidthScale = 1.0535714285714286;
                        defaultFontHeightScale = 0.9707724425887265;
                        break;
                    case 96:
                        defaultFontWidthScale = 1.001543209876543;
                        defaultFontHeightScale = 1.0010764262648009;
                        break;
                    case 120:
                        defaultFontWidthScale = 1.0268987341772151;
                        defaultFontHeightScale = 0.9883103081827843;
                        break;
                    default:
                        defaultFontWidthScale = 1.0518638573743921;
                        defaultFontHeightScale = 0.9799789251844047;
                        break;

                }
            }

            // Element 0 is the width factor and element 1 the height factor. A new array is built
            // on each call, so CalSheetZoom can keep it and reassign from it without affecting
            // other callers.
            return new double[]{defaultFontWidthScale, defaultFontHeightScale};
        }
         
        /// <summary>
        /// Calculate zoom between worksheet and render paper.
        /// </summary>
        /// <returns>percent zoom</returns>
        internal static int CalSheetZoom(Worksheet worksheet, double pageWidth, double pageHeight, int minCol, int maxCol, int rowBorderMin, int rowBorderMax, int printTitleRowsFirst, int printTitleRowsEnd, int printTitleColumnFirst, int printTitleColumnEnd)
        {
            // pageWidth and pageHeight are compared below with column widths and row heights in
            // points, as GetPageSize produces them. The min and max arguments are inclusive index
            // ranges of the printed area, and a negative first print-title index means there are
            // no titles.
            Cells cells = worksheet.Cells;
            // scale[0] tracks the width factor and scale[1] the height factor throughout.
            double[] scale = { 1.0, 1.0 };
            PageSetup pageSetup = worksheet.InnerPageSetup;
            // The default pair is computed before the early return, so it is computed even when
            // the stored zoom is returned.
            double[] defaultScaleList = GetDefaultScale(worksheet);
            double printTitleWidth = 0;
            double printTitleHeight = 0;
            //if fit to width, get wide scaling, if fit to height, get tall scaling
            if (pageSetup.IsPercentScale || (pageSetup.FitToPagesTall == 0 && pageSetup.FitToPagesWide == 0))
            {
                // Percent scaling, or fit-to-pages with both counts at 0, returns the stored zoom
                // as is, without the MINI_SHEET_ZOOM floor.
                return pageSetup.Zoom;
            }
            else
            {
                // Starting from the defaults means a direction whose fit count is 0 keeps its
                // default factor and does not constrain the result.
                scale[0] = defaultScaleList[0];
                scale[1] = defaultScaleList[1];
                if (pageSetup.FitToPagesWide != 0)
                {
                    // Title columns count only when the first index is not negative and the range
                    // is not reversed.
                    if (printTitleColumnFirst >= 0 && printTitleColumnEnd >= printTitleColumnFirst)
                    {
                        // The title width is converted from inches to points so it can be added to
                        // the points of the printed columns in CalWidthScaling.
                        printTitleWidth += cells.ColumnWidthAccessor.GetColumnWidthInch(printTitleColumnFirst, printTitleColumnEnd) * 72;
                    }
                    // A zero return from CalWidthScaling, as when the columns have no width, makes
                    // the final zoom 0 and so yields the floor of 10.
                    scale[0] = CalWidthScaling(worksheet, pageWidth, minCol, maxCol, printTitleWidth);
                    // The fit ratio is capped at the default factor, so fitting to pages can
                    // shrink the sheet but never enlarge it past its default size.
                    if (scale[0] > defaultScaleList[0])
                        scale[0] = defaultScaleList[0];
                }
                // A fit-tall count of 0 leaves the height factor at its default, so only the width
                // limits the page.
                if (pageSetup.FitToPagesTall != 0)
                {
                    // Title rows are counted under the same rule as title columns.
                    if (printTitleRowsFirst >= 0 && printTitleRowsEnd >= printTitleRowsFirst)
                    {
                        // Row heights are already in points, so no conversion is needed here,
                        // unlike the column width above.
                        printTitleHeight += cells.Rows.RowHeightAccessor.GetRowHeightPoint(printTitleRowsFirst, printTitleRowsEnd);
                    }

                    // The rows from rowBorderMin to rowBorderMax, plus repeated title rows, are
                    // measured against the page height.
                    scale[1] = CalTallScaling(worksheet, pageHeight, rowBorderMin, rowBorderMax, printTitleHeight);
                    // Capped like the width factor, so the height factor never exceeds its
                    // default.
                    if (scale[1] > defaultScaleList[1])
                        scale[1] = defaultScaleList[1];
                }
                // The smaller of the two factors is the one that limits the page.
                double temp = Math.Min(scale[0], scale[1]);
                if (temp > Math.Min(defaultScaleList[0], defaultScaleList[1]))
                {
                    scale[0] = defaultScaleList[0];
                    scale[1] = defaultScaleList[1];
                }
                else
                {
                    // A smaller factor above 1 keeps the whole default pair.
                    if (temp > 1)
                    {
                        // This assigns the array returned by GetDefaultScale, so scale and
                        // defaultScaleList are the same array from here on.
                        scale = defaultScaleList;
                    }
                    else
                    {
                        // Otherwise the factors are brought back to the proportion of the default
                        // pair, using whichever factor is tighter. With defaults 1.05 and 0.98 and
                        // fit factors 0.7 and 0.9, the height factor implies a width of 1.05 /
                        // 0.98 * 0.9 ≈ 0.964. That is above 0.7, so the width binds and the height
                        // becomes 0.98 / 1.05 * 0.7 ≈ 0.653.
                        double newWidthScale = (defaultScaleList[0] / defaultScaleList[1]) * scale[1];
                        if (newWidthScale > scale[0])
                        {
                            scale[1] = (defaultScaleList[1] / defaultScaleList[0]) * scale[0];
                        }
                        else
                        {
                            // Here the height binds, so the width is reduced to keep the default
                            // proportion.
                            scale[0] = newWidthScale;
                        }
                    }

                }
                
                // Each factor is divided by its default, giving the size relative to the default
                // rendering. In the example above both ratios come out equal: 0.7 / 1.05 ≈ 0.667
                // and 0.653 / 0.98 ≈ 0.667.
                double chartZoom = Math.Min(scale[0] / defaultScaleList[0], scale[1] / defaultScaleList[1]);
                // The cast truncates, so 0.667 gives 66, not 67.
                int zoom = (int)(chartZoom * 100);
                // Zooms below MINI_SHEET_ZOOM are raised to it.
                return Math.Max(zoom, MINI_SHEET_ZOOM);
            }
        }

        private static double CalcFitToPageScale(double pageWidth, int minCol, int maxCol, double[] columnPointWidths)
        {
            double currentWidth = 0;
            for (int i = minCol; i <= maxCol; i++)
                currentWidth += columnPointWidths[i];

            for (int i = maxCol + 1; i < 255; i++)
            {
                if (pageWidth > currentWidth + columnPointWidths[i])
                    currentWidth += columnPointWidths[i];
                else
                {
                    break;
                }
            }

            return currentWidth;
        }

        /// <summary>
        /// Calculate the percentage of the zoom.
        /// </summary>
        internal static double CalWidthScaling(Worksheet worksheet, double cellAreasWidth, int rowColumnMin, int rowColumnMax, double printTitleWidth)
        {
            // W2 stays 0 when the sheet uses percent scaling or the columns measure nothing, and
            // CalSheetZoom then ends at its minimum zoom.
            double W2 = 0;
            double W1 = 0;
            PageSetup pageSetup = worksheet.InnerPageSetup;
            if (!pageSetup.IsPercentScale)
            {
                // The width of the inclusive column range, converted from inches to points.
                W1 += worksheet.Cells.ColumnWidthAccessor.GetColumnWidthInch(rowColumnMin, rowColumnMax) * 72;
                // Title columns repeat on every page after the first, so FitToPagesWide - 1 extra
                // copies are added. With one page wide, nothing is added.
                W1 += printTitleWidth * (pageSetup.FitToPagesWide - 1);
                if (W1 != 0)
                {
                    // Example: a 540-point page width, FitToPagesWide of 2, columns of 1500 points
                    // and titles of 60 points give W1 = 1560 and W2 = 2 * 540 / 1560 ≈ 0.692.
                    W2 = pageSetup.FitToPagesWide * cellAreasWidth / W1;
                }
            }
            return W2;
        }

        /// <summary>
        /// Calculate the percentage of the hight zoom.
        /// </summary>
        internal static double CalTallScaling(Worksheet worksheet, double cellAreasHeight, int rowBorderMin, int rowBorderMax, double printTitleHeight)
        {
            // H2 stays 0 for percent scaling or for a row range with no height.
            double H2 = 0;
            double H1 = 0;
            PageSetup pageSetup = worksheet.InnerPageSetup;
            if (!pageSetup.IsPercentScale)
            {
                // The height of the inclusive row range, already in points.
                H1 += worksheet.Cells.Rows.RowHeightAccessor.GetRowHeightPoint(rowBorderMin, rowBorderMax);
                // Title rows repeat on every page after the first, so FitToPagesTall - 1 extra
                // copies are added.
                H1 += printTitleHeight * (pageSetup.FitToPagesTall - 1);
                // Example: a 648-point page height, FitToPagesTall of 1 and rows of 1296 points
                // give H1 = 1296 and H2 = 648 / 1296 = 0.5.
                if (H1 != 0) H2 = pageSetup.FitToPagesTall *cellAreasHeight/ H1;
            }
            return H2;
        }

        /// <summary>
        /// Calculate the size of the base page.
        /// </summary>
        internal static void GetBasePageSize(PageSetup pageSetup, out double pageWidthBase, out double pageHeightBase)
        {
            // Sizes are in inches. Every case, including the default, assigns both values again
            // before the orientation swap.
            pageWidthBase = Math.Round(8.267716535433072 , 2);
            pageHeightBase = Math.Round(16.535433070866144 , 2);
            double convert;
            PaperSizeType type = pageSetup.PaperSize;
            switch (type)
            {
                // A Custom size takes the stored width and height as they are, without rounding.
                case PaperSizeType.Custom:
                    pageHeightBase = pageSetup._Height;
                    pageWidthBase = pageSetup._Width;
                    break;
                case PaperSizeType.Paper10x14:
                    pageWidthBase = 10.0;
                    pageHeightBase = 14.0;
                    break;
                case PaperSizeType.Paper11x17:
                    pageWidthBase = 11.0;
                    pageHeightBase = 17.0;
                    break;
                case PaperSizeType.PaperA2:
                    // The values are rounded to two places, giving 16.54 by 23.39.
                    pageWidthBase = Math.Round(16.535433070866144 , 2);
                    pageHeightBase = Math.Round(23.385826771653544 , 2);
                    break;
                case PaperSizeType.PaperA3:
                    pageWidthBase = Math.Round(11.692913385826772 , 2);
                    pageHeightBase = Math.Round(16.535433070866144 , 2);
                    break;
                case PaperSizeType.PaperA4:
                    // A4 becomes 8.27 by 11.69, the same as A4Small and the default case.
                    pageWidthBase = Math.Round(8.267716535433072 , 2);
                    pageHeightBase = Math.Round(11.692913385826772 , 2);
                    break;
                case PaperSizeType.PaperA4Small:
                    pageWidthBase = Math.Round(8.267716535433072 , 2);
                    pageHeightBase = Math.Round(11.692913385826772 , 2);
                    break;
                case PaperSizeType.PaperA5:
                    pageWidthBase = Math.Round(5.826771653543307 , 2);
                    pageHeightBase = Math.Round(8.267716535433072 , 2);
                    break;
                case PaperSizeType.PaperA6:
                    pageWidthBase = Math.Round(4.133858267716536 , 2);
                    pageHeightBase = Math.Round(5.826771653543307 , 2);
                    break;
                case PaperSizeType.PaperB4:
                    pageWidthBase = Math.Round(10.118110236220472 , 2);
                    pageHeightBase = Math.Round(14.330708661417324 , 2);
                    break;
                case PaperSizeType.PaperB5:
                    pageWidthBase = Math.Round(7.165354330708662 , 2);
                    pageHeightBase = Math.Round(10.118110236220472 , 2);
                    break;
                case PaperSizeType.PaperCSheet:
                    pageWidthBase = Math.Round(17.0 , 2);
                    pageHeightBase = Math.Round(22.0 , 2);
                    break;
                case PaperSizeType.PaperDSheet:
                    pageWidthBase = Math.Round(22.0 , 2);
                    pageHeightBase = Math.Round(34.0 , 2);
                    break;
                case PaperSizeType.PaperEnvelope10:
                    convert = 4.125;
                    // Math.Round's default rounds a half to the nearest even digit, so 4.125
                    // becomes 4.12 here, while 9.5 stays 9.5.
                    pageWidthBase = Math.Round(convert , 2);
                    convert = 9.5;
                    pageHeightBase = Math.Round(convert , 2);
                    break;
                case PaperSizeType.PaperEnvelope11:
                    convert = 4.5;
                    pageWidthBase = Math.Round(convert , 2);
                    convert = 10.375;
                    pageHeightBase = Math.Round(convert , 2);
                    break;
                case PaperSizeType.PaperEnvelope12:
                    convert = 4.75;
                    pageWidthBase = Math.Round(convert , 2);
                    pageHeightBase = 11.0;
                    break;
                case PaperSizeType.PaperEnvelope14:
                    pageWidthBase = 5.0;
                    convert = 11.5;
                    pageHeightBase = Math.Round(convert , 2);
                    break;
                case PaperSizeType.PaperEnvelope9:
                    convert = 3.875;
                    // Rounding half to even turns 3.875 into 3.88 and 8.875 into 8.88.
                    pageWidthBase = Math.Round(convert , 2);
                    convert = 8.875;
                    pageHeightBase = Math.Round(convert , 2);
                    break;
                case PaperSizeType.PaperEnvelopeB4:
                    pageWidthBase = Math.Round(9.84251968503937 , 2);
                    pageHeightBase = Math.Round(13.89763779527559 , 2);
                    break;
                case PaperSizeType.PaperEnvelopeB5:
                    pageWidthBase = Math.Round(6.929133858267717 , 2);
                    pageHeightBase = Math.Round(9.84251968503937 , 2);
                    break;
                case PaperSizeType.PaperEnvelopeB6:
                    pageWidthBase = Math.Round(6.929133858267717 , 2);
                    pageHeightBase = Math.Round(4.921259842519685 , 2);
                    break;
                case PaperSizeType.PaperEnvelopeC3:
                    pageWidthBase = Math.Round(12.755905511811024 , 2);
                    pageHeightBase = Math.Round(18.031496062992126 , 2);
                    break;
                case PaperSizeType.PaperEnvelopeC4:
                    pageWidthBase = Math.Round(9.015748031496063 , 2);
                    pageHeightBase = Math.Round(12.755905511811024 , 2);
                    break;
                case PaperSizeType.PaperEnvelopeC5:
                    pageWidthBase = Math.Round(6.377952755905512 , 2);
                    pageHeightBase = Math.Round(9.015748031496063 , 2);
                    break;
                case PaperSizeType.PaperEnvelopeC6:
                    pageWidthBase = Math.Round(4.488188976377953 , 2);
                    pageHeightBase = Math.Round(6.377952755905512 , 2);
                    break;
                case PaperSizeType.PaperEnvelopeC65:
                    pageWidthBase = Math.Round(4.488188976377953 , 2);
                    pageHeightBase = Math.Round(9.015748031496063 , 2);
                    break;
                case PaperSizeType.PaperEnvelopeDL:
                    pageWidthBase = Math.Round(4.330708661417323 , 2);
                    pageHeightBase = Math.Round(8.661417322834646 , 2);
                    break;
                case PaperSizeType.PaperEnvelopeItaly:
                    pageWidthBase = Math.Round(4.330708661417323 , 2);
                    pageHeightBase = Math.Round(9.05511811023622 , 2);
                    break;
                case PaperSizeType.PaperEnvelopeMonarch:
                    convert = 3.875;
                    pageWidthBase = Math.Round(convert , 2);
                    convert = 7.5;
                    pageHeightBase = Math.Round(convert , 2);
                    break;
                case PaperSizeType.PaperEnvelopePersonal:
                    convert = 3.625;
                    // Rounding half to even turns 3.625 into 3.62, while 6.5 is unchanged.
                    pageWidthBase = Math.Round(convert , 2);
                    convert = 6.5;
                    pageHeightBase = Math.Round(convert , 2);
                    break;
                case PaperSizeType.PaperESheet:
                    pageWidthBase = Math.Round(34.0 , 2);
                    pageHeightBase = Math.Round(44.0 , 2);
                    break;
                case PaperSizeType.PaperExecutive:
                    convert = 7.25;
                    pageWidthBase = Math.Round(convert , 2);
                    convert = 10.5;
                    pageHeightBase = Math.Round(convert , 2);
                    break;
                case PaperSizeType.PaperFanfoldLegalGerman:
                    convert = 8.5;
                    pageWidthBase = Math.Round(convert , 2);
                    pageHeightBase = 13.0;
                    break;
                case PaperSizeType.PaperFanfoldStdGerman:
                    convert = 8.5;
                    pageWidthBase = Math.Round(convert , 2);
                    pageHeightBase = 12.0;
                    break;
                case PaperSizeType.PaperFanfoldUS:
                    convert = 14.875;
                    pageWidthBase = Math.Round(convert , 2);
                    pageHeightBase = 11.0;
                    break;
                case PaperSizeType.PaperFolio:
                    convert = 8.5;
                    pageWidthBase = Math.Round(convert , 2);
                    pageHeightBase = 13.0;
                    break;
                case PaperSizeType.PaperLedger:
                    pageWidthBase = 17.0;
                    pageHeightBase = 11.0;
                    break;
                case PaperSizeType.PaperLegal:
                    convert = 8.5;
                    pageWidthBase = Math.Round(convert , 2);
                    pageHeightBase = 14.0;
                    break;
                case PaperSizeType.PaperLetter:
                    convert = 8.5;
                    pageWidthBase = Math.Round(convert , 2);
                    pageHeightBase = 11.0;
                    break;
                case PaperSizeType.PaperLetterRotated:
                    convert = 8.5;
                    // The rotated letter size is stored already landscape, 11 by 8.5, so a
                    // landscape orientation swaps it back to 8.5 by 11.
                    pageWidthBase = 11.0;
                    pageHeightBase = Math.Round(convert , 2);
                    break;
                case PaperSizeType.PaperLetterSmall:
                    convert = 8.5;
                    pageWidthBase = Math.Round(convert , 2);
                    pageHeightBase = 11.0;
                    break;
                case PaperSizeType.PaperNote:
                    convert = 8.5;
                    pageWidthBase = Math.Round(convert , 2);
                    pageHeightBase = 11.0;
                    break;
                case PaperSizeType.PaperQuarto:
                    pageWidthBase = Math.Round(8.46456692913386 , 2);
                    pageHeightBase = Math.Round(10.826771653543307 , 2);
                    break;
                case PaperSizeType.PaperStatement:
                    pageWidthBase = 5.5;
                    pageHeightBase = 8.5;
                    break;
                case PaperSizeType.PaperTabloid:
                    pageWidthBase = 11.0;
                    pageHeightBase = 17.0;
                    break;
                case PaperSizeType.PaperB3:
                    // B3 values are assigned directly, without rounding.
                    pageWidthBase = 13.9;
                    pageHeightBase = 19.7;
                    break;
                case PaperSizeType.PaperBusinessCard:
                    pageWidthBase = Math.Round(3.5433070866141736 , 2);
                    pageHeightBase = Math.Round(2.1653543307086616 , 2);
                    break;
                case PaperSizeType.PaperThermal:
                    pageWidthBase = 3.0;
                    pageHeightBase = 11.0;
                    break;
                case PaperSizeType.PaperJISB6:
                    pageWidthBase = Math.Round(5.039370078740157 , 2);
                    pageHeightBase = Math.Round(7.165354330708662 , 2);
                    break;
                case PaperSizeType.PaperJISB6Rotated:
                    pageWidthBase = Math.Round(7.165354330708662 , 2);
                    pageHeightBase = Math.Round(5.039370078740157 , 2);
                    break;
                default :
                    // Any paper type without a case here, such as Paper9x11, gets A4 dimensions.
                    pageWidthBase = Math.Round(8.267716535433072 , 2);
                    pageHeightBase = Math.Round(11.692913385826772 , 2);
                    break;
            }
            // The swap runs after every case, including Custom, so any landscape page has its
            // width and height exchanged.
            if (pageSetup.Orientation == PageOrientationType.Landscape)
            {
                double swap = pageWidthBase;
                pageWidthBase = pageHeightBase;
                pageHeightBase = swap;
            }
        }

        /// <summary>
        /// Calculate the size of the actual layout.
        /// </summary>
        internal static void GetPageSize(Worksheet worksheet, out double cellAreasWidth, out double cellAreasHeight, double pageWidthBase, double pageHeightBase)
        {
            PageSetup pageSetup = worksheet.InnerPageSetup;
            // Printable width in points is the base width minus the left and right margins in
            // inches, times 72. Letter at 8.5 inches with 0.7-inch margins gives (8.5 - 1.4) * 72
            // = 511.2.
            cellAreasWidth = (pageWidthBase - (pageSetup.LeftMarginInch + pageSetup.RightMarginInch)) * 72;
            // Height follows the same rule, and only the top and bottom margins are subtracted.
            cellAreasHeight = (pageHeightBase - (pageSetup.TopMarginInch + pageSetup.BottomMarginInch)) * 72;

        }
        

        /// <summary>
        /// Adjust each sheet font
        /// </summary>
        internal static float CalculatePrintViewFontSize(double size, float fontScale)
        {
            // The scaled size is turned into whole hundredths of a point by truncation, so 11 *
            // 0.75 = 8.25 becomes 825.
            int newSize = (int)(size * fontScale * 100);

            // Sizes are snapped to multiples of 12 hundredths, that is 0.12 point. exc is how far
            // the value sits above the multiple below it.
            int exc = newSize % 12;

            // A remainder under 6 rounds down. For 825, 825 % 12 = 9, so it rounds up instead.
            if (exc < 6)
            {
                // Rounding down, for example 1058 % 12 = 2 gives 1056 and returns 10.56.
                return (newSize - exc) / 100.0f;
            }
            // Remainders of 6 or more round up: 825 + 12 - 9 = 828 returns 8.28. A tie such as
            // 750, from 10 * 0.75, also rounds up to 756, or 7.56.
            return (newSize + 12 - exc) / 100.0f;
        }

        internal static float CalculateNormalViewFontSize(double size, float fontScale)
        {
            // Normal view uses the plain product narrowed to float, with no snapping, so 11 * 0.75
            // returns 8.25.
            return (float)(size * fontScale);
        }
    }
}
