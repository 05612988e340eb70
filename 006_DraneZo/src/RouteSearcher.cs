/*
 * Parses a band's short summary text into a ScaleNode route and attaches that route to the band's
 * previous node. TryResolveRoute checks the previous node's route against matching routes in
 * staves above and below, or against segment styles; FindNearestAbove and FindNearestBelow reach
 * those staves by walking staff links. AppendRoute and ResolveChild commit a route through
 * LinkNode, which sets the route as the style of the previous node's first segment and then
 * reprocesses that node. ParseRoute walks the summary one character at a time and groups letters
 * and keywords by separator level.
 */
using System;
#nullable disable
internal sealed class RouteSearcher : MemberAccessor
{
  public RouteSearcher() => RouteSearcher.InitializeBase(this);

  protected static void InitializeBase(RouteSearcher searcher)
  {
  }

  /// <summary>
  /// Returns the previous node's parsed route when it can be tied to a neighbour, and null
  /// otherwise. It needs band.PreviousNode, and it considers the route only when CombinedSpanY
  /// stays under the scaled threshold. A route found below takes priority: once one is found, the
  /// above case is never tried, even if neither of the below tests passes.
  /// </summary>
  public static ScaleNode TryResolveRoute(PriceBand band, ElementList3<object> segments)
  {
    if (band.PreviousNode == null)
      return (ScaleNode) null;
    ScaleNode route = RouteSearcher.ParseRoute(band.PreviousNode);
    if (route != null)
    {
      if ((double) band.PreviousNode.CombinedSpanY(band) < (double) band.PreviousNode.__n82ebfe51149e986c07e88cc6() * xbn.fwji)
      {
        ScaleNode below = (ScaleNode) null;
        ScaleNode above = (ScaleNode) null;
        if (above == null)
          above = RouteSearcher.FindNearestAbove(band.PreviousNode, route, band.GetBoundTarget());
        if (below == null)
        {
          below = RouteSearcher.FindNearestBelow(band.PreviousNode, route, band.GetBoundTarget());
          // Fallback: the style of the last segment overlapping the previous node in Y wins,
          // because the loop does not stop at a match.
          if (below == null)
          {
            for (int index = 0; index < segments.eviz; ++index)
            {
              SegmentNode segment = (SegmentNode) segments[index];
              if (segment.IsOverlappingY(band.PreviousNode))
                below = segment.Style;
            }
          }
        }
        bool noBelow = below == null;
        bool noAbove = above == null;
        if (!noBelow)
        {
          route.fesn = false;
          if (route.IsAdjacentTo(below))
          {
            // Offset between the right edges of the band and its previous node, e.g. 250 - 200 =
            // 50.
            route.fesk = band.Right - band.PreviousNode.Right;
            return route;
          }
          if (route.IsChildOf(below) && route.fesv == StringTable5.Lookup(-844736497))
          {
            route.fesk = band.Right - band.PreviousNode.Right;
            return route;
          }
        }
        else if (!noAbove && ((object) route.fest == (object) DescriptionBase.Head || (object) route.fest == (object) DescriptionBase.Tail) && above.IsAdjacentTo(route))
        {
          // The above case needs the route to be of Head or Tail kind and the found route to be
          // adjacent to it; here fesn is set true, whereas the below case sets it false.
          route.fesk = band.Right - band.PreviousNode.Right;
          route.fesn = true;
          return route;
        }
      }
    }
    return (ScaleNode) null;
  }

  /// <summary>
  /// Links a route onto the band's previous node and records segments. When the list starts empty,
  /// a matching sibling band from FindSibling is resolved first, so its segment goes in ahead of
  /// this one. The previous node's first segment is read after LinkNode has run.
  /// </summary>
  public static void AppendRoute(ScaleNode route, PriceBand band, ElementList3<object> segments)
  {
    if (segments.eviz == 0)
    {
      PriceBand sibling = RouteSearcher.FindSibling(route, band);
      if (sibling != null)
      {
        SegmentNode segment = RouteSearcher.ResolveChild(sibling);
        if (segment != null)
          segments.Add((object) segment);
      }
    }
    PriceBand previous = band.PreviousNode;
    route.fess = band.GetBoundTarget().cfoc.__nb8d1b892fdf3849f5214703c().__nbbe98ee39020d5fe9a4d4c04();
    RouteSearcher.LinkNode(band, route);
    segments.Add((object) (SegmentNode) previous.eool[0]);
  }

  /// <summary>
  /// Requires band.PreviousNode to be non-null, since ParseRoute reads its segments. When that node
  /// parses into a route, the route is set up as in the above case of TryResolveRoute and then
  /// linked.
  /// </summary>
  public static SegmentNode ResolveChild(PriceBand band)
  {
    PriceBand previous = band.PreviousNode;
    ScaleNode route = RouteSearcher.ParseRoute(previous);
    if (route != null)
    {
      route.fesk = band.Right - previous.Right;
      route.fesn = true;
      route.fess = previous.GetBoundTarget().cfoc.__nb8d1b892fdf3849f5214703c().__nbbe98ee39020d5fe9a4d4c04();
      RouteSearcher.LinkNode(band, route);
      return (SegmentNode) previous.eool[0];
    }
    return (SegmentNode) null;
  }

  /// <summary>
  /// Searches the voices of the previous node's staff for one whose first band summary equals the
  /// route path, that holds more than one band, and whose span length passes IsWithinPercent with
  /// 10.0 against the previous node's. It returns that band's NextNode. The scan stops at the first
  /// voice whose Top is not greater than binding.Top.
  /// </summary>
  public static PriceBand FindSibling(ScaleNode route, PriceBand band)
  {
    PriceBand previous = band.PreviousNode;
    BindingInfo binding = previous.GetBinding();
    Staff staff = binding.foad;
    string path = route.ToPathString();
    for (int index = 0; index < staff.Voices.eviz; ++index)
    {
      BindingInfo other = (BindingInfo) staff.Voices[index];
      if ((double) other.Top <= (double) binding.Top)
        break;
      if (((PriceBand) other.__n4bbdf3244ffd0d442879a6c8()[0]).GetSummary() == path && other.__n4bbdf3244ffd0d442879a6c8().eviz > 1 && DoubleComparer.IsWithinPercent(previous.GetSpanLength(), ((PriceBand) other.__n4bbdf3244ffd0d442879a6c8()[0]).GetSpanLength(), 10.0))
        return ((PriceBand) other.__n4bbdf3244ffd0d442879a6c8()[0]).NextNode;
    }
    return (PriceBand) null;
  }

  /// <summary>
  /// Finds a route in the staff that duplicates route, taken from bands strictly above (smaller
  /// Top) or below (larger Top) the band that also overlap it in Y. Above returns the first match;
  /// below keeps scanning, so the last match in voice order wins. A null staff gives null.
  /// </summary>
  public static ScaleNode FindCandidate(PriceBand band, ScaleNode route, Staff staff, bool above)
  {
    if (staff == null)
      return (ScaleNode) null;
    ScaleNode result = (ScaleNode) null;
    for (int index1 = 0; index1 < staff.Voices.eviz; ++index1)
    {
      BindingInfo binding = (BindingInfo) staff.Voices[index1];
      for (int index2 = 0; index2 < binding.__n4bbdf3244ffd0d442879a6c8().eviz; ++index2)
      {
        PriceBand candidateBand = (PriceBand) binding.__n4bbdf3244ffd0d442879a6c8()[index2];
        if ((!above || (double) candidateBand.Top < (double) band.Top) && (above || (double) candidateBand.Top > (double) band.Top) && band.IsOverlappingY(candidateBand))
        {
          ScaleNode candidate = RouteSearcher.ParseRoute(candidateBand);
          if (candidate != null && route.IsDuplicateOf(candidate))
          {
            result = candidate;
            if (above)
              break;
          }
        }
      }
      if (above && result != null)
        break;
    }
    return result;
  }

  /// <summary>
  /// Walks the staff chain through Previous, recursing once per staff, until FindCandidate matches
  /// or the chain ends.
  /// </summary>
  public static ScaleNode FindNearestAbove(PriceBand band, ScaleNode route, Staff staff)
  {
    if (staff == null)
      return (ScaleNode) null;
    ScaleNode result = RouteSearcher.FindCandidate(band, route, staff, true);
    return result != null ? result : RouteSearcher.FindNearestAbove(band, route, staff.Previous);
  }

  /// <summary>
  /// Same walk as FindNearestAbove, but it follows cfof.
  /// </summary>
  public static ScaleNode FindNearestBelow(PriceBand band, ScaleNode route, Staff staff)
  {
    if (staff == null)
      return (ScaleNode) null;
    ScaleNode result = RouteSearcher.FindCandidate(band, route, staff, false);
    return result != null ? result : RouteSearcher.FindNearestBelow(band, route, staff.cfof);
  }

  /// <summary>
  /// The route becomes the style of the previous node's first segment before RebuildChildren
  /// changes that node's segment list. After that, StartKind is reset to None2 and the node is
  /// reprocessed with its bound target's cfoc.
  /// </summary>
  public static void LinkNode(PriceBand band, ScaleNode route)
  {
    PriceBand previous = band.PreviousNode;
    ((SegmentNode) previous.eool[0]).Style = route;
    RouteSearcher.RebuildChildren(previous);
    previous.__n835a1ad0123bc1fc89d4fffa(band, new Tolerance<bool>());
    previous.StartKind = Alignment6.None2;
    ChainRules.ReprocessNode(previous, previous.GetBoundTarget().cfoc);
  }

  /// <summary>
  /// Calls SetRange with start 1 and a count one less than the list size; for example, 4 segments
  /// give SetRange(1, 3).
  /// </summary>
  public static void RebuildChildren(PriceBand band)
  {
    PriceBand node = band;
    node.eool.SetRange(1, band.eool.eviz - 1);
  }

  /// <summary>
  /// Accepts a character only when the trimmed summary is at most two characters long and the
  /// character is a keyword. For a two-character summary, the second character must also equal the
  /// separator string that ParseRoute counts levels with.
  /// </summary>
  public static bool IsValidSegment(string character, string text, int length)
  {
    if (length > 2)
      return false;
    if (!TextScriptClassifier.ContainsKeyword(character))
      return false;
    if (length == 2)
    {
      if (TextHelper.Substring(text, 1, new Tolerance<int>(1, true)) != StringTable5.Lookup(-844757322) || TextHelper.Substring(text, 1, new Tolerance<int>(1, true)) == StringTable5.Lookup(-844758521))
        return false;
    }
    return true;
  }

  /// <summary>
  /// Builds a route from the band's summary. It returns null when the trimmed summary is longer
  /// than six characters, when it holds an unexpected character, or when it ends without a
  /// separator and without the special whole-summary match. The first segment's eoor and Right seed
  /// the node.
  /// </summary>
  public static ScaleNode ParseRoute(PriceBand band)
  {
    ScaleNode pointList = new ScaleNode();
    pointList.fesu = string.Empty;
    ValueConverter2.cpze(pointList.fesr, StringTable5.Lookup(-844749415), 1247572323, (object) new ColorSpec((string) null, new Tolerance<int>(((SegmentNode) band.eool[0]).eoor, true)));
    pointList.fesl = ((SegmentNode) band.eool[0]).Right;
    int level = 0;
    // Only trailing characters are removed, so indexes into the untrimmed summary still line up
    // with the trimmed length.
    string trimmed = band.GetSummary().TrimEnd();
    pointList.Id = 0;
    bool hasSeparator = false;
    if (trimmed.Length > 6)
      return (ScaleNode) null;
    int position = 0;
    int length = trimmed.Length;
    while (position < length)
    {
      int index = position++;
      string character = TextHelper.Substring(band.GetSummary(), index, new Tolerance<int>(1, true));
      if (TextScriptClassifier.IsAlphabetic(character))
      {
        if (index == 0)
          pointList.fest = DescriptionBase.Head;
        // Id lags behind level after a separator, so a letter seen then starts a new group: the
        // previous group's text is formatted into fesw and collection restarts. With no separator,
        // Id and level both stay 0 and letters concatenate into fesv.
        if (pointList.Id != level)
        {
          if (character == StringTable5.Lookup(-844755877))
            return (ScaleNode) null;
          pointList.fesw.Add((object) ObjectFormatter.ggpw(pointList.fesv).ctdp);
          pointList.Id = level;
          pointList.fesv = character;
          pointList.fesm = true;
          pointList.fesu = string.Empty;
        }
        else
          pointList.fesv = ValueConverter2.cqab(pointList.fesv, character);
      }
      else if (RouteSearcher.IsValidSegment(character, band.GetSummary(), length))
      {
        pointList.fest = DescriptionBase.Tail;
        pointList.fesv = character;
        if (pointList.Id != level)
        {
          // fesv was just set to character, so the index stored is that of the current keyword.
          pointList.fesw.Add((object) TextScriptClassifier.IndexOfKeyword(pointList.fesv));
          pointList.Id = level;
          pointList.fesv = character;
          pointList.fesm = true;
          pointList.fesu = string.Empty;
        }
      }
      else if (character == StringTable5.Lookup(-844757322))
      {
        // Each separator raises level by one; only the first separator sets fesu.
        if (!hasSeparator)
        {
          hasSeparator = true;
          pointList.fesu = StringTable5.Lookup(-844757322);
        }
        ++level;
      }
      else
      {
        // Any other character is allowed only as one specific final character of the trimmed
        // summary.
        if (!(character == StringTable5.Lookup(-844758521)) || index != trimmed.Length - 1)
          return (ScaleNode) null;
      }
    }
    // The node is returned only when a separator was seen or the whole summary equals the string
    // that TryResolveRoute compares fesv with.
    if (hasSeparator || trimmed == StringTable5.Lookup(-844736497))
    {
      ValueConverter2.cpzf(pointList.fesr, StringTable5.Lookup(-844729154), 1280549057, ((SegmentNode) band.eool[0]).__n075407b7edde781406566adf());
      // Truncates through int, so a value of 3.7 is stored as 3.0.
      ValueConverter2.cpzf(pointList.fesr, StringTable5.Lookup(-844747323), 69051697, (double) (int) Convert.ToDouble(ValueConverter2.cpzd(((SegmentNode) band.eool[0]).EnsureValue(), StringTable5.Lookup(-844747323), 69051697, true)));
      return pointList;
    }
    return (ScaleNode) null;
  }
}
