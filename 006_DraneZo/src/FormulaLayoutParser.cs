/*
 * Converts a matched formula symbol into positioned layout items. Convert reads an optional
 * superscript text and then a base text from the source string, turns each into an item list
 * through the inherited converter, and passes both lists to PositionSymbols. PositionSymbols
 * shifts both lists, builds two outline shapes from the base's measured height and the start x
 * taken from config.bbep, appends these to the base list and returns it. Convert then writes the
 * new right edge back to config.bbep and the end index to depth.
 */
using System.Collections.Generic;

internal sealed class FormulaLayoutParser : ConverterBase
  {
    /// <summary>
    /// This path factory is created once per parser and builds both outline shapes.
    /// </summary>
    private readonly IPdfDrawingFactory _pathFactory = ewa.bejv().__ndfc8c2840a73ec476e186003();

    public FormulaLayoutParser(ecz token)
      : base(token)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]

    public override bool IsReady()
    {
      return true;
    }

    public override bool Accepts(string currentSymbol)
    {
      // Accepts only an exact match between the current symbol and this string-table entry.
      return StringTable.bjbg(390364490).Equals(currentSymbol);
    }

    public override List<aafx> Convert(string s, zlz state, ecz.edb config, int start)
    {
      // Skips five characters before the optional offset text is read.
      start += 5;
      System.Text.StringBuilder offsetBuilder = new System.Text.StringBuilder();

      // parse offset
      int c2 = cfj.arqg(s.Substring(start), offsetBuilder, false);
      string offsetValue = offsetBuilder.ToString();
      // start moves only when offset text was found; otherwise the base is read from the same
      // position.
      if (offsetValue.Length != 0)
        start = start + c2;

      List<aafx> superscriptSymbols = null;
      // only parse offset if it exists
      if (offsetValue.Length != 0)
      {
        // The offset gets its own state, built from the current one plus a value derived from
        // converter.bbdj(), and is converted with config itself.
        zlz offsetState = new zlz(state.__n19fe8af740facbf0393ab47b(), state.GetCanvas(), mpr.dezd(converter.bbdj()));
        superscriptSymbols = converter.bbdm(offsetValue, offsetState, config, false);
        // Clearing the builder lets the same instance collect the base text next.
        offsetBuilder.Remove(0, offsetBuilder.Length);
      }

      c2 = cfj.arqf(s.Substring(start), offsetBuilder, false);

      start += c2 - 1;

      // parse base
      offsetValue = offsetBuilder.ToString();
      // The base is converted with a new ecz.edb built from config rather than with config itself.
      List<aafx> baseSymbols = converter.bbdm(offsetValue, state, new ecz.edb(config), enabled);
      offsetBuilder.Remove(0, offsetBuilder.Length);
      // The depth level sets the size used for all offsets, and config.bbep gives the construct's
      // left x.
      System.Collections.Generic.List<aafx> result = PositionSymbols(baseSymbols, superscriptSymbols, state.GetDepthLevel(), config.bbep);
      // The right edge of the combined result becomes the next left position.
      config.bbep = wnb.flff((System.Collections.Generic.IList<aafx>)result, wnb.wnd.Right);


      // Records the final index in the inherited depth field.
      depth =
          start;

      return result;
    }

    // positions symbols so that superscript symbols appear above base symbols
    private List<aafx> PositionSymbols(System.Collections.Generic.List<aafx> baseSymbols, System.Collections.Generic.List<aafx> superscriptSymbols, float previousSymbolWidth, float left)
    {
      float originalBaseline;

      // One tenth of the size, so 20 gives 2; this serves as a small gap in several coordinates
      // below.
      float xOffset = previousSymbolWidth / 10f;

      // move superscript up
      float baseSymbolsHeight = wnb.flfb(baseSymbols, true);
      float MoveUpBy;

      aamf baseBoundingBox;

      float baseBottom = wnb.flfe((System.Collections.Generic.IList<aafx>)baseSymbols);
      // A base no taller than the size rises by half the size. A taller one rises by log10 of its
      // height, halved, times the size: size 20 and height 100 give 2 / 2 * 20 = 20.
      MoveUpBy = baseSymbolsHeight <= previousSymbolWidth ? previousSymbolWidth / 2f : (float)(System.Math.Log10(baseSymbolsHeight) / 2.0 * previousSymbolWidth);

      // originalBaseline is half of MoveUpBy: 20 gives 10.
      originalBaseline = MoveUpBy / 2f;

      // With originalBaseline 10 and xOffset 2, the base shifts by 15 + 1/3, about 15.33.
      wnb.flfp((System.Collections.Generic.IList<aafx>)baseSymbols, (float)(originalBaseline * 1.5 + 1.0 / (1.5 * xOffset)));

      // The superscript shifts by originalBaseline / 1.5, so 10 gives about 6.67.
      if (superscriptSymbols != null)
        wnb.flfp((System.Collections.Generic.IList<aafx>)superscriptSymbols, originalBaseline / 1.5f);

      // baseline is the base's Down extent after the shift, and every outline point below is
      // measured from it.
      float baseline = wnb.flff((System.Collections.Generic.IList<aafx>)baseSymbols, wnb.wnd.Down);
      float yb = left - xOffset;
      float my = baseline - MoveUpBy + xOffset;
      float bottomx = left;
      float bottomy = baseline - MoveUpBy;
      float rightx2 = left + originalBaseline;
      float righty = baseline;
      float rightx3 = left + 1.5f * originalBaseline;
      float bottomy2 = baseline - baseSymbolsHeight - 1f;
      float topRightx = rightx3 + baseBottom + 1f;
      float topRighty = bottomy2;
      // The ten floats form five x,y points. They end at a top-right corner one unit past
      // baseBottom to the right of rightx3 and one unit beyond the base height from baseline.
      baseBoundingBox = _pathFactory.CreateBrushFromFloats(converter.bbdh(), new[] { yb, my, bottomx, bottomy, rightx2, righty, rightx3, bottomy2, topRightx, topRighty });


      // The second shape takes the first shape's second and third points and moves each by -0.4 in
      // x and +0.4 in y.
      var leftx = left - 0.4f;
      var topy = baseline - MoveUpBy + 0.4f;
      var topRightx2 = left + originalBaseline - 0.4f;
      var righty2 = baseline + 0.4f;
      aamf topRight = _pathFactory.CreateBrushFromFloats(converter.bbdh(), new[] { leftx, topy, topRightx2, righty2 });

      if (superscriptSymbols != null)
      {
        // Aligns the superscript's Down extent with bottomy, plus xOffset: with bottomy 80, a
        // superscript extent of 70 and xOffset 2, the move is 12.
        float moveUp = bottomy - wnb.flff((System.Collections.Generic.IList<aafx>)superscriptSymbols, wnb.wnd.Down) + xOffset;
        wnb.flfq((System.Collections.Generic.IList<aafx>)superscriptSymbols, moveUp);
        // The superscript items are appended to the caller's baseSymbols list, which is the list
        // returned.
        baseSymbols.AddRange((System.Collections.Generic.IEnumerable<aafx>)superscriptSymbols);
      }

      // Both shapes are wrapped using the first shape's grjq() value, the second shape included.
      baseSymbols.Add(diu.axdw(baseBoundingBox.grjq(), new aafx[] { baseBoundingBox }));
      baseSymbols.Add(diu.axdw(baseBoundingBox.grjq(), new aafx[] { topRight }));

      return baseSymbols;
    }
  }
