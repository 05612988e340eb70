/*
 * Turns a matched command and its arguments into positioned layout items. BuildItems reads an
 * optional leading group and a required token, lays each out through the owning engine, and
 * Compose arranges them with two polylines. Afterwards the cursor's offsetX and currentDepth are
 * moved past the result and past the consumed text.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class AxisLabelBuilder : ContentProcessor4
{

    private readonly ElementFactory elementFactory = SharedState.GetInstance().GetProvider();

    public AxisLabelBuilder(TextLayoutEngine renderingParameters) : base(renderingParameters) {
    }

    public override bool __n5591abeb6e3a0bf1cee72ce0() {
        return true;
    }

    public override bool IsMatch(string tag) {
        return StringDecoder2.GetString(1579458954).Equals(tag);
    }

    public override List<ParseResult> BuildItems(string tokenText, FontDescriptor glyphRenderingParameters, TextLayoutEngine.LayoutCursor layoutContext, int tokenIndex) {
      tokenIndex += 5;
      StringBuilder contentString = new StringBuilder();
      int offset = RtfParser.SkipLeadingGroup(tokenText.Substring(tokenIndex),
          contentString, false);
      string optionalParametersString = contentString.ToString();
      // The optional group consumes text only when it is non-empty; otherwise the required token
      // is read from the same index.
      if (optionalParametersString.Length != 0) {
          tokenIndex += offset;
      }

      List<ParseResult> optionalParameters = null;
      if (optionalParametersString.Length != 0) {
          FontDescriptor paramsRenderingParameters = new FontDescriptor(glyphRenderingParameters.GetFontName(), glyphRenderingParameters.GetFontStyle(), SizeTier.ClassifyTier(owner.GetFontSize()));
          optionalParameters = owner.ParseText(optionalParametersString, paramsRenderingParameters, layoutContext, false);
          contentString.Remove(0, contentString.Length);
      }

      offset = RtfParser.ReadToken(tokenText.Substring(tokenIndex), contentString,
          false);
      tokenIndex += offset - 1;
      optionalParametersString = contentString.ToString();
      // The required content is laid out with a new cursor built from layoutContext, not with
      // layoutContext itself; the caller's offsetX is set only after Compose.
      List<ParseResult> divisor = owner.ParseText(optionalParametersString, glyphRenderingParameters,
          new TextLayoutEngine.LayoutCursor(layoutContext), isEnabled);
      contentString.Remove(0, contentString.Length);

      List<ParseResult> elementList = Compose(divisor, optionalParameters,
          glyphRenderingParameters.GetFontSize(), layoutContext.offsetX);

      layoutContext.offsetX = LayoutUtils.GetBoundary(elementList, LayoutUtils.BoundaryKind.Right);

      this.currentDepth = tokenIndex;
      return elementList;
    }

    private List<ParseResult> Compose(List<ParseResult> divisor, List<ParseResult> optionalParameters, float techResult, float yLocation) {

      // Sizes scale with the font size. For size 12, lineWeight is 1.2; if the content's vertical
      // gap is at most 12, maxGlyphAscent is 6 and baseLineToLine is 3, while a gap of 20 gives
      // log10(20) / 2 * 12, about 7.81.
      float lineWeight = techResult / 10.0f;

      float maxGlyphAscent;
      float y1 = LayoutUtils.GetLogicalVerticalGap(divisor, true);
      float divisorWidth = LayoutUtils.GetHorizontalSpan(divisor);
      if (y1 <= techResult) {
        maxGlyphAscent = techResult / 2;
      }     else {
        maxGlyphAscent = 
            (float)(System.Math.Log10(y1) / 2 * techResult);
      }

      float baseLineToLine = maxGlyphAscent / 2;

      // With size 12 and short content, the required items shift right by 4.5 + 1 / 1.8, about
      // 5.06, and the optional items shift right by 3 / 1.5 = 2.
      LayoutUtils.MoveRight(divisor, (float)(1.5 * baseLineToLine + (1.0 / (1.5 * lineWeight))));
      if (optionalParameters != null)
      {
          LayoutUtils.MoveRight(optionalParameters, baseLineToLine / 1.5f);
      }

      float x1 = LayoutUtils.GetBoundary(divisor, LayoutUtils.BoundaryKind.Down);
      // The ten values are read as x then y. They run from just left of yLocation, the horizontal
      // start despite its name, through x1 - maxGlyphAscent and the Down boundary x1, to x1 - y1 -
      // 1, then across the content width plus one.
      float lineXStart = yLocation - lineWeight;
      float p_1 = x1 - maxGlyphAscent + lineWeight;
      float num = yLocation;
      float determinateVertYStart = x1 - maxGlyphAscent;
      float num2 = yLocation + baseLineToLine;
      float num3 = x1;
      float num4 = yLocation + 1.5f * baseLineToLine;
      float y2 = x1 - y1 - 1;
      float num5 = yLocation + 1.5f * baseLineToLine + divisorWidth + 1;
      float determinateHorizYStart = y2;
      PolylineShape divisionLine = this.elementFactory.CreatePolylineFromValues(owner.GetCurrentTemplate(),
          new float[] { lineXStart, p_1, num,
              determinateVertYStart, num2, num3, num4, y2, num5,
              determinateHorizYStart });

      float x3 = yLocation - 0.4f;
      float y4 = x1 - maxGlyphAscent + 0.4f;
      float y5 = yLocation + baseLineToLine - 0.4f;
      float y6 = x1 + 0.4f;
      PolylineShape dot = this.elementFactory.CreatePolylineFromValues(owner.GetCurrentTemplate(),
          new float[] { x3, y4, y5, y6 });

      if (optionalParameters != null) {
        // Shifting by this amount puts the optional items' Down boundary at x1 - maxGlyphAscent +
        // lineWeight, the y of the polyline's first point.
        float y7 = determinateVertYStart - LayoutUtils.GetBoundary(optionalParameters, LayoutUtils.BoundaryKind.Down) + lineWeight;
        LayoutUtils.MoveDown(optionalParameters, y7);
        divisor.AddRange(optionalParameters);
      }
      
      // The divisor list passed in is extended in place and returned, so the caller's list ends up
      // holding the optional items and both wrapped shapes.
      divisor.Add(ShapeOps.CombineWithOperator(divisionLine.GetOwner(), new ParseResult[] { divisionLine }));
      divisor.Add(ShapeOps.CombineWithOperator(divisionLine.GetOwner(), new ParseResult[] { dot }));

      return divisor;
    }
}
