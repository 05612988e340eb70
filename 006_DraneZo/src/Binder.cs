using System;
using System.Collections.Generic;
using System.IO;

internal class Binder : ProcessorBase2 {
  private ExpressionParser4 host;
  private ScriptDecompiler output;
  /// <summary>
  /// Held in a one-element array because the PageWriter is built from this array rather than from
  /// the root itself.
  /// </summary>
  private GraphicsElement2[] roots = new GraphicsElement2[1];
  private PageWriter writer;
  private int maxWidth = 6553600;
  private int maxHeight = 6553600;
  private int offsetX = 0;
  private int offsetY = 0;
  /// <summary>
  /// Counts the pages written so far. It is zero until the first page finishes, and several steps
  /// check for zero to run first-page setup.
  /// </summary>
  private short passCount = 0;
  private int maxRight = 0;
  private int maxBottom = 0;
  /// <summary>
  /// The deepest list nesting reached. Finish passes it to BeginPage with maxRight and maxBottom.
  /// </summary>
  private short maxDepth = 0;
  /// <summary>
  /// True while a leader copy is being laid out. It is passed to the host with every special node,
  /// so the host can tell specials inside leaders apart.
  /// </summary>
  private bool nested = false;
  /// <summary>
  /// Current list nesting: -1 outside any list, 0 for a page's outer list. Only levels above 0 push
  /// a writer position.
  /// </summary>
  private short depth = -1;
  private ResourceBase2 current;
  private StyledElement2 container;
  /// <summary>
  /// Horizontal layout position. The writer's own X is updated lazily through SyncX.
  /// </summary>
  private int cursor;
  /// <summary>
  /// Vertical layout position, the counterpart of cursor. It is copied to the writer through SyncY.
  /// </summary>
  private int lineOffset;
  /// <summary>
  /// Keyed by font label, so every font with the same label shares the reader loaded first.
  /// </summary>
  private readonly Dictionary<string, BitmapFontReader> fontCache = new Dictionary<string, BitmapFontReader>();
  private string finishedText;
  internal Binder() {
  }
  /// <summary>
  /// Only Clone calls this. It also resets the output's counter value to zero.
  /// </summary>
  private void Initialize(ExpressionParser4 parser, ScriptDecompiler target, GraphicsElement2 root) {
    this.host = parser;
    this.output = target;
    this.SetRoot(root);
    this.output.SetCounterValue(0);
  }
  protected ExpressionParser4 GetHost() {
    return (this.host);
  }
  protected ScriptDecompiler GetOutput() {
    return (this.output);
  }
  protected GraphicsElement2 GetRoot() {
    return (this.roots[0]);
  }
  protected void SetRoot(GraphicsElement2 root) {
    this.roots[0] = root;
  }
  protected PageWriter GetMetrics() {
    return (this.writer);
  }
  protected int GetPassCount() {
    return ((int)this.passCount);
  }
  protected int GetCursor() {
    return (this.cursor);
  }
  protected void SetCursor(int value) {
    this.cursor = value;
  }
  protected int GetLineOffset() {
    return (this.lineOffset);
  }
  protected void SetLineOffset(int value) {
    this.lineOffset = value;
  }
  protected ResourceBase2 GetCurrent() {
    return (this.current);
  }
  protected void SetCurrent(ResourceBase2 value) {
    this.current = value;
  }
  protected StyledElement2 GetContainer() {
    return (this.container);
  }
  protected void SetContainer(StyledElement2 value) {
    this.container = value;
  }
  protected int GetMaxWidth() {
    return (this.maxWidth);
  }
  protected void SetMaxWidth(int value) {
    this.maxWidth = value;
  }
  protected int GetMaxHeight() {
    return (this.maxHeight);
  }
  protected void SetMaxHeight(int value) {
    this.maxHeight = value;
  }
  protected int GetOffsetX() {
    return (this.offsetX);
  }
  protected void SetOffsetX(int value) {
    this.offsetX = value;
  }
  protected int GetOffsetY() {
    return (this.offsetY);
  }
  protected void SetOffsetY(int value) {
    this.offsetY = value;
  }
  internal void ReportDiagnostics() {
    object[] args = new object[1] { this };
    ArgumentInvoker invoker = ResourceLoader7.CreateInvoker();
    Stream stream = ResourceLoader7.GetResourceStream();
    invoker.Invoke(stream, "4_neJCi+'k", args);
  }
  /// <summary>
  /// A header block is written only when the root is not open and the output has no job name.
  /// </summary>
  private void EnsureHeader() {
    if (!this.GetRoot().IsOpen()) {
      if (string.IsNullOrEmpty(this.output.GetWriter().GetJobName())) {
        this.output.WriteHeaderBlock();
      }
    }
  }
  /// <summary>
  /// The writer numbers fonts from zero, while glyph nodes number them from one.
  /// </summary>
  private void RegisterFont(int fontNumber, SourceCursor font) {
    this.writer.DefineFont(fontNumber - 1, 0, font);
  }
  /// <summary>
  /// A null root makes Emit return before it writes anything. Otherwise the call order is:
  /// OnBeforeLayout, counters, size check, layout, OnEnd, closing bracket, counter reset, dispose.
  /// </summary>
  internal void Emit(BaseNode page) {
    if (this.GetRoot() == null) {
      return;
    }
    this.OnBeforeLayout();
    if (this.output.GetCounterSlot35() > 0) {
      this.output.GetWriter().PrintMessage(string.Empty).PrintLine().Append(StringDecoder2.GetString(1579586725));
    }
    this.output.GetWriter().BeginLine();
    this.output.GetWriter().AppendChar('[');
    int last;
    // Finds the last non-zero counter among indices 0 to 9, stopping at 0. For counters 3, 0, 2
    // followed by zeros, last becomes 2 and "[3.0.2" is printed. If all are zero, "[0" is printed.
    for (last = 9; this.output.GetCounter(last) == 0 && last > 0; last--) ;
    for (int index = 0; index <= last; index++) {
      this.output.GetWriter().AppendNumber(this.output.GetCounter(index));
      if (index < last)
        this.output.GetWriter().AppendChar('.');
    }
    // When slot 35 is positive, the bracket closes right after the counters and the page node is
    // shown before layout. Otherwise the bracket closes after layout, at the end of Emit.
    if (this.output.GetCounterSlot35() > 0) {
      this.output.GetWriter().AppendChar(']');
      this.output.BeginIndent();
      this.output.GetWriter().ShowNode(page);
      this.output.EndIndent(true);
    }
    bool limitReached = false;
    // Any single dimension, or a sum with the output's limit slots, above 1073741823 makes the
    // page be reported and skipped instead of laid out. The cleanup steps after this block still
    // run.
    if (page.Start > 1073741823 || page.Length > 1073741823 || page.Start + page.Length + this.output.GetLimitSlot20() > 1073741823 || page.Extent + this.output.GetLimitSlot19() > 1073741823) {
      this.output.BeginStatement(StringDecoder2.GetString(1579587395));
      this.output.AddLine(StringDecoder2.GetString(1579587449), true).AddLine(StringDecoder2.GetString(1579587360), false);
      this.output.FinishStatement();
      if (this.output.GetCounterSlot35() <= 0) {
        this.output.BeginIndent();
        this.output.GetWriter().PrintMessage(StringDecoder2.GetString(1579587555)).ShowNode(page);
        this.output.EndIndent(true);
      }
    } else {
      // Widest and deepest extents seen on any page. Finish writes them as totals.
      if (page.Start + page.Length + this.output.GetLimitSlot20() > this.maxRight) {
        this.maxRight = page.Start + page.Length + this.output.GetLimitSlot20();
      }
      if (page.Extent + this.output.GetLimitSlot19() > this.maxBottom) {
        this.maxBottom = page.Extent + this.output.GetLimitSlot19();
      }
      // Every page starts with the writer at the origin and the cursor at limit slot 19.
      this.writer.SetX(0);
      this.writer.SetY(0);
      this.cursor = this.output.GetLimitSlot19();
      // Index 0 matches no glyph font number, so the first character on each page always selects
      // its font again.
      this.writer.SetFontIndex(0);
      this.OnBegin(page);
      this.EnsureHeader();
      this.output.CheckIndentChange();
      // The preamble comment is built in the output writer's buffer with verbatim indentation, and
      // the previous mode is restored afterwards.
      if (this.passCount == 0) {
        OutputMode savedMode = this.output.Indentation;
        this.output.Indentation = OutputMode.Verbatim;
        // Slot 21 holds seconds since midnight; 5400 gives "01" then "30", the hours and minutes
        // with no separator between them.
        this.output.GetWriter().Append(StringDecoder2.GetString(1579587477)).AppendNumber(this.output.GetCounterSlot24()).AppendChar('.').AppendTwoDigits(this.output.GetCounterSlot23()).AppendChar('.').AppendTwoDigits(this.output.GetCounterSlot22()).AppendChar(':').AppendTwoDigits(this.output.GetCounterSlot21() / 60 / 60).AppendTwoDigits(this.output.GetCounterSlot21() / 60 % 60);
        this.output.Indentation = savedMode;
        string comment = this.output.GetWriter().GetBuffer().ToString();
        this.writer.Preamble(2, 1, 65536, this.output.GetCounterSlot18(), comment.Length, comment);
        this.OnPageStart();
        // Clearing the buffer keeps the preamble text out of later messages.
        this.output.GetWriter().GetBuffer().Length = 0;
      }
      this.writer.SetMatrix(this.output.GetCounter(0), this.output.GetCounter(1), this.output.GetCounter(2), this.output.GetCounter(3), this.output.GetCounter(4), this.output.GetCounter(5), this.output.GetCounter(6), this.output.GetCounter(7), this.output.GetCounter(8), this.output.GetCounter(9), this.maxWidth, this.maxHeight);
      this.OnLayoutStart();
      this.writer.ApplyClip(this.offsetX, this.offsetY, this.output.GetLimitSlot04(), this.output.GetLimitSlot05());
      // Sets the starting vertical position from the page's Start plus limit slot 20.
      this.ResetLineOffset(page);
      this.current = page;
      // The page's category picks the layout direction. Both methods read the page from current.
      if (page.GetCategory() == NodeKind13.VerticalList) {
        this.LayoutInlineChildren();
      } else {
        this.LayoutChildren();
      }
      this.OnLayoutEnd();
      this.writer.DrawText();
      this.OnPassEnd();
      // The depth returns to -1 after each page. If the host is not finished, the fourth page sets
      // the limit flag: passCount goes from 3 to 4.
      this.passCount++;
      this.depth = -1;
      if (!this.host.IsFinished && this.passCount == 4) {
        limitReached = true;
      }
    }
    this.OnEnd();
    if (this.output.GetCounterSlot35() <= 0) {
      this.output.GetWriter().AppendChar(']');
    }
    // The counter value is reset and the page disposed even when the page was rejected as too
    // large.
    this.output.SetCounterValue(0);
    page.Dispose();
    // Thrown only after the bracket, counter reset and dispose, so the fourth page is fully
    // written before ExpectedError stops the run.
    if (limitReached) {
      this.output.GetWriter().PrintMessage(StringDecoder2.GetString(1579587494));
      throw new ExpectedError();
    }
  }
  protected virtual void ResetLineOffset(BaseNode page) {
    this.lineOffset = page.Start + this.output.GetLimitSlot20();
  }
  /// <summary>
  /// Changes the writer position only when it differs from the layout position, which avoids
  /// redundant moves.
  /// </summary>
  private void SyncX() {
    if (this.cursor != this.writer.GetX()) {
      this.writer.SetX(this.cursor);
    }
  }
  private void SyncY() {
    if (this.lineOffset != this.writer.GetY()) {
      this.writer.SetY(this.lineOffset);
    }
  }
  /// <summary>
  /// Bounds the value to plus or minus 1e9 so the rounding casts in glue handling stay within int
  /// range. For example, 3e9 becomes 1e9, and 1e9 then rounds to 1000000000.
  /// </summary>
  protected float ClampFloat(float value) {
    float result;
    if (value > 1e+09f) {
      result = 1e+09f;
    } else if (value < -1e+09f) {
      result = -1e+09f;
    } else {
      result = value;
    }
    return (result);
  }
  /// <summary>
  /// Lays out a horizontal list from current, moving cursor to the right. The vertical position
  /// stays at the list's baseline except while rules, boxes or leaders are drawn. Nested boxes
  /// recurse through LayoutContainer or the leader loop.
  /// </summary>
  protected void LayoutChildren() {
    int advance = 0;
    float stretch = 0f;
    StyledElement2 parent = (StyledElement2)this.current;
    this.container = parent;
    BorderSpec border = parent.Border;
    LineStyle4 style = parent.Style;
    // Only nested lists save the writer position, so the page's own list, at depth 0, is never
    // popped.
    this.depth++;
    if (this.depth > 0) {
      this.writer.PushPosition();
    }
    if (this.depth > this.maxDepth) {
      this.maxDepth = this.depth;
    }
    // Baseline of this list. Every shifted child and rule is placed relative to it, and lineOffset
    // is restored to it afterwards.
    int baseline = this.lineOffset;
    int savedY = 0;
    int savedX = 0;
    this.OnItem(parent, advance, stretch);
    // Left edge of the list after OnItem. Aligned leaders snap to multiples of the leader width
    // measured from here.
    int start = this.cursor;
    int end = 0;
    int index = 0;
    while (index < parent.GetChildren().Count) {
      ResourceBase2 node = parent.GetChildren()[index];
      int ruleHeight = 0;
      int ruleDepth = 0;
      int width = 0;
      int action = -1;
      while (true) {
        // A run of consecutive character nodes is handled in one pass. The index moves past each
        // one, so on exit node is the first non-character node, or null at the end.
        if (node is CharCodeNode) {
          this.SyncX();
          this.SyncY();
          do {
            CharCodeNode glyphNode = (CharCodeNode)node;
            SourceCursor font = this.output.GetFormatter().GetFont(glyphNode.FontNumber);
            // A font is loaded and defined in the writer only once. Its flag marks that, while
            // selection happens on every font change.
            if (glyphNode.FontNumber != this.writer.GetFontIndex()) {
              if (!font.GetFlag()) {
                this.LoadFontData(font);
                this.RegisterFont(glyphNode.FontNumber, font);
                font.SetFlag(true);
              }
              this.writer.SelectFont(glyphNode.FontNumber - 1);
              this.writer.SetFontIndex(glyphNode.FontNumber);
            }
            PackedFlags3 glyph = font.GetSource().FindGlyph(glyphNode.Code);
            int glyphWidth = font.GetSource().GetWidth(glyph.GetFlags());
            this.writer.PutChar(glyphNode.Code);
            // The layout cursor moves by the font's width for this glyph. The writer X is set only
            // once, after the whole run.
            this.cursor += glyphWidth;
            index++;
            node = index == parent.GetChildren().Count ? null : parent.GetChildren()[index];
          } while (node != null && node is CharCodeNode);
          this.writer.SetX(this.cursor);
          // The run ended the list. Breaking here leaves index at Count, and the increment below
          // ends the outer loop.
          if (node == null) {
            break;
          }
        }
        ruleHeight = 0;
        ruleDepth = 0;
        width = 0;
        action = -1;
        // action 0 draws a rule of ruleHeight and ruleDepth over width, action 1 only advances by
        // width, and -1 does nothing further.
        switch (node.GetCategory()) {
          case NodeKind13.HorizontalList:
          case NodeKind13.VerticalList:
            this.LayoutContainer(parent, (StyledElement2)node, baseline, ref savedX, ref savedY, ref end);
            break;
          case NodeKind13.Rule:
            this.writer.FlushPending();
            RangeOperand rule = (RangeOperand)node;
            ruleHeight = rule.Start;
            ruleDepth = rule.Length;
            width = rule.Extent;
            action = 0;
            break;
          case NodeKind13.Special:
            this.host.ProcessItem((ResourceHolder4)node, this.nested);
            break;
          case NodeKind13.Glue:
            this.writer.FlushPending();
            RepeatNode2 glue = (RepeatNode2)node;
            // Works out this glue's width, including its share of stretch or shrink. Prepare may
            // then turn the glue into a different node.
            this.ResolveAdjust(parent, glue, style, border, ref width, ref stretch, ref advance);
            node = this.Prepare(glue, style, border, width);
            if (this.GetOutput().GetDebugFlag()) {
              this.GetOutput().GetWriter().PrintLine();
              node.Dump(this.GetOutput().GetWriter());
              this.GetOutput().GetWriter().PrintLine();
            }
            if (node.GetCategory() != NodeKind13.Glue) {
              action = 1;
            } else if (glue.repeat >= 100) {
              // A repeat value of 100 or more marks a leader. A rule body becomes a rule over the
              // glue's width, and a box body is repeated across that width.
              BaseNode leader = glue.body;
              if (leader.GetCategory() == NodeKind13.Rule) {
                ruleHeight = leader.Start;
                ruleDepth = leader.Length;
                action = 0;
              } else {
                int leaderWidth = leader.Extent;
                if (leaderWidth <= 0 || width <= 0) {
                  break;
                }
                // Ten units of slack are added before the fit test and removed by RestoreCursor,
                // so the cursor ends exactly at the glue's width.
                width += 10;
                this.OnSpacingBegin();
                end = this.cursor + width;
                int gap = 0;
                int copies = width / leaderWidth;
                int remainder = width % leaderWidth;
                // Mode 100 aligns copies to the list's start, mode 101 centres them, and other
                // modes spread the remainder between copies. Example for 100: start 0, cursor 25,
                // leader width 10 gives 20, which is below 25, so the cursor moves to 30.
                switch (glue.repeat) {
                  case 100:
                    savedX = this.cursor;
                    this.cursor = start + leaderWidth * ((this.cursor - start) / leaderWidth);
                    if (this.cursor < savedX) {
                      this.cursor += leaderWidth;
                    }
                    break;
                  case 101:
                    this.cursor += remainder / 2;
                    break;
                  default:
                    // Example: width 57 and leader width 10 give 5 copies and a remainder of 7.
                    // The gap is 7/6 = 1 and the first offset is (7-4)/2 = 1. Copies step by 11,
                    // and the fifth ends at 55, within 57.
                    gap = remainder / (copies + 1);
                    this.cursor += (remainder - (copies - 1) * gap) / 2;
                    break;
                }
                // Each copy is laid out at the leader's shift from the baseline. The writer
                // position is saved and restored around it, and the next copy starts one leader
                // width plus gap after it.
                while (this.cursor + leaderWidth <= end) {
                  this.lineOffset = baseline + ((StyledElement2)leader).Spacing;
                  this.SyncY();
                  savedY = this.writer.GetY();
                  this.SyncX();
                  savedX = this.writer.GetX();
                  this.current = leader;
                  this.OnLineBegin(leaderWidth);
                  bool wasNested = this.nested;
                  this.nested = true;
                  this.OnChildBegin();
                  if (leader.GetCategory() == NodeKind13.VerticalList) {
                    this.LayoutInlineChildren();
                  } else {
                    this.LayoutChildren();
                  }
                  this.current = leader;
                  this.container = parent;
                  this.OnChildEnd();
                  this.nested = wasNested;
                  this.writer.SetY(savedY);
                  this.writer.SetX(savedX);
                  this.lineOffset = baseline;
                  this.cursor = savedX + leaderWidth + gap;
                }
                this.RestoreCursor(end);
              }
            } else {
              action = 1;
            }
            break;
          case NodeKind13.Glyph:
            this.OnNodeVisited(((PixelFormat2)node).Column);
            // A false return means LayoutLeaf replaced node, and the inner loop dispatches again
            // on the new node.
            if (!this.LayoutLeaf(ref node, index, parent, advance, stretch, start, ref width)) {
              continue;
            }
            this.writer.FlushPending();
            break;
          case NodeKind13.Kern:
            LeadingSpacing kern = (LeadingSpacing)node;
            this.cursor += kern.Indent;
            // A kern always moves the cursor. Pending output is flushed only when the kern's style
            // is non-zero.
            if (kern.Style != 0) {
              this.writer.FlushPending();
            }
            break;
          case NodeKind13.Group:
            // A group is laid out as its head node, which the inner loop dispatches again.
            node = ((AlternationGroup)node).Head;
            continue;
          default:
            this.Adjust(node, ref start);
            break;
        }
        break;
      }
      switch (action) {
        case 0:
          // The marker value takes the parent list's height or depth instead, so the rule runs to
          // the list's full size.
          if (ruleHeight == BaseNode.Marker) {
            ruleHeight = parent.Start;
          }
          if (ruleDepth == BaseNode.Marker) {
            ruleDepth = parent.Length;
          }
          ruleHeight += ruleDepth;
          // The rule is drawn from its bottom edge (baseline plus depth), and the writer X is
          // advanced to match. The cursor advances by the width even when nothing is drawn.
          if (ruleHeight > 0 && width > 0) {
            this.SyncX();
            this.lineOffset = baseline + ruleDepth;
            this.SyncY();
            this.writer.FillRule(ruleHeight, width);
            this.lineOffset = baseline;
            this.writer.SetX(this.writer.GetX() + width);
          }
          this.cursor += width;
          break;
        case 1:
          this.cursor += width;
          break;
      }
      index++;
    }
    this.OnSkip(parent);
    if (this.depth > 0) {
      this.writer.PopPosition();
    }
    this.depth--;
  }
  /// <summary>
  /// An empty box only advances by its width. Otherwise it is laid out at its shift from the
  /// baseline, and the cursor ends at the box's full width however far its children moved.
  /// </summary>
  protected virtual void LayoutContainer(StyledElement2 parent, StyledElement2 child, int baseline, ref int savedX, ref int savedY, ref int savedCursor) {
    if (child.GetChildren() == null || child.GetChildren().Count == 0) {
      this.cursor += child.Extent;
    } else {
      savedX = this.writer.GetX();
      savedY = this.writer.GetY();
      this.lineOffset = baseline + child.Spacing;
      this.current = child;
      savedCursor = this.cursor;
      this.OnChildBegin();
      if (child.GetCategory() == NodeKind13.VerticalList) {
        this.LayoutInlineChildren();
      } else {
        this.LayoutChildren();
      }
      this.current = child;
      this.container = parent;
      this.OnChildEnd();
      this.writer.SetX(savedX);
      this.writer.SetY(savedY);
      this.cursor = savedCursor + child.Extent;
      this.lineOffset = baseline;
    }
  }
  /// <summary>
  /// rounded holds the running stretch of the list already applied. Each glue adds only the
  /// difference, so rounding errors do not add up. With Size 1.5 and two glue items of amount 1:
  /// the first gives round(1.5)=2, so offset+2; the second gives round(3.0)=3, so offset-2+3.
  /// </summary>
  protected TextPlacement ResolveAdjust(StyledElement2 element, RepeatNode2 glue, LineStyle4 style, BorderSpec border, ref int width, ref float total, ref int rounded) {
    TextPlacement placement = glue.operand;
    width = placement.offset - rounded;
    // Only glue whose stretch or shrink order matches the list's border order takes part, and
    // shrinking subtracts its amount.
    if (style == LineStyle4.Stretching && placement.horizontal.Target == border || style == LineStyle4.Shrinking && placement.vertical.Target == border) {
      total = total + (style == LineStyle4.Stretching ? placement.horizontal.Amount : -placement.vertical.Amount);
      rounded = (int)Math.Round((double)this.ClampFloat(element.Size * total));
    }
    width = width + rounded;
    return (placement);
  }
  protected virtual void OnSpacingBegin() {
  }
  /// <summary>
  /// Removes the ten units of slack added before placing box leaders.
  /// </summary>
  protected virtual void RestoreCursor(int end) {
    this.cursor = end - 10;
  }
  protected virtual void OnLineBegin(int width) {
  }
  /// <summary>
  /// By default a leaf only advances the cursor and never asks for a new dispatch.
  /// </summary>
  protected virtual bool LayoutLeaf(ref ResourceBase2 node, int index, StyledElement2 parent, int advance, float stretch, int start, ref int width) {
    this.cursor += ((PixelFormat2)node).Advance;
    return (true);
  }
  /// <summary>
  /// Lays out a vertical list from current, moving lineOffset downward while cursor stays at the
  /// list's left edge. Glue, rules and leaders mirror LayoutChildren with height in place of width.
  /// </summary>
  protected void LayoutInlineChildren() {
    int advance = 0;
    float stretch = 0f;
    StyledElement2 parent = (StyledElement2)this.current;
    this.container = parent;
    BorderSpec border = parent.Border;
    LineStyle4 style = parent.Style;
    this.depth++;
    if (this.depth > 0) {
      this.writer.PushPosition();
    }
    if (this.depth > this.maxDepth) {
      this.maxDepth = this.depth;
    }
    int left = this.cursor;
    // Moves from the list's baseline up by its height to its top edge. Aligned leaders are
    // measured from this top.
    this.lineOffset -= parent.Start;
    int top = this.lineOffset;
    foreach (ResourceBase2 node in parent.GetChildren()) {
      // A character node in a vertical list is reported as a call statement, and layout continues
      // with the other nodes.
      if (node is CharCodeNode) {
        this.output.WriteCallStatement(StringDecoder2.GetString(1579587179));
      }
      int height = 0;
      int extra = 0;
      int ruleWidth = 0;
      int action = -1;
      switch (node.GetCategory()) {
        case NodeKind13.HorizontalList:
        case NodeKind13.VerticalList: {
          StyledElement2 child = (StyledElement2)node;
          // An empty box only moves down by its height plus depth.
          if (child.GetChildren() == null || child.GetChildren().Count == 0) {
            this.lineOffset += child.Start + child.Length;
            break;
          }
          this.lineOffset += child.Start;
          this.SyncY();
          int savedX = this.writer.GetX();
          int savedY = this.writer.GetY();
          // The child is placed on its own baseline and moved right by its shift. Afterwards
          // lineOffset sits at the child's bottom: its baseline plus its depth.
          this.cursor = left + this.GetAdvance(child);
          this.current = node;
          this.OnChildBegin();
          if (child.GetCategory() == NodeKind13.VerticalList) {
            this.LayoutInlineChildren();
          } else {
            this.LayoutChildren();
          }
          this.current = node;
          this.container = parent;
          this.OnChildEnd();
          this.writer.SetX(savedX);
          this.writer.SetY(savedY);
          this.lineOffset = savedY + child.Length;
          this.cursor = left;
          break;
        }
        case NodeKind13.Rule: {
          RangeOperand rule = (RangeOperand)node;
          height = rule.Start;
          extra = rule.Length;
          ruleWidth = rule.Extent;
          action = 0;
          break;
        }
        case NodeKind13.Special:
          this.host.ProcessItem((ResourceHolder4)node, this.nested);
          break;
        case NodeKind13.Glue: {
          RepeatNode2 glue = (RepeatNode2)node;
          height = glue.operand.offset - advance;
          // Same stretch and shrink accumulation as ResolveAdjust, kept in this method's own
          // stretch and advance.
          if (style == LineStyle4.Stretching && glue.operand.horizontal.Target == border || style == LineStyle4.Shrinking && glue.operand.vertical.Target == border) {
            stretch += style == LineStyle4.Stretching ? glue.operand.horizontal.Amount : -glue.operand.vertical.Amount;
            advance = (int)Math.Round((double)this.ClampFloat(parent.Size * stretch));
          }
          height += advance;
          if (glue.repeat >= 100) {
            BaseNode leader = glue.body;
            // A rule leader uses the leader's width and the glue's height, without extra depth.
            if (leader.GetCategory() == NodeKind13.Rule) {
              ruleWidth = leader.Extent;
              extra = 0;
              action = 0;
              break;
            }
            int leaderHeight = leader.Start + leader.Length;
            if (leaderHeight <= 0 || height <= 0) {
              break;
            }
            height += 10;
            int end = this.lineOffset + height;
            int gap = 0;
            int copies = height / leaderHeight;
            int remainder = height % leaderHeight;
            switch (glue.repeat) {
              case 100:
                int previous = this.lineOffset;
                // Example: top 0, lineOffset 25, leader height 10 gives 20, which is below 25, so
                // lineOffset becomes 30.
                this.lineOffset = top + leaderHeight * ((this.lineOffset - top) / leaderHeight);
                if (this.lineOffset < previous) {
                  this.lineOffset += leaderHeight;
                }
                break;
              case 101:
                this.lineOffset += remainder / 2;
                break;
              default:
                gap = remainder / (copies + 1);
                this.lineOffset += (remainder - (copies - 1) * gap) / 2;
                break;
            }
            while (this.lineOffset + leaderHeight <= end) {
              this.cursor = left + this.GetAdvance((StyledElement2)leader);
              this.SyncX();
              int savedX = this.writer.GetX();
              this.lineOffset += leader.Start;
              this.SyncY();
              int savedY = this.writer.GetY();
              this.current = leader;
              bool wasNested = this.nested;
              this.nested = true;
              this.OnChildBegin();
              if (leader.GetCategory() == NodeKind13.VerticalList) {
                this.LayoutInlineChildren();
              } else {
                this.LayoutChildren();
              }
              this.current = leader;
              this.container = parent;
              this.OnChildEnd();
              this.nested = wasNested;
              this.writer.SetY(savedY);
              this.writer.SetX(savedX);
              this.cursor = left;
              // The next copy starts at this copy's top, savedY minus its Start, plus its height
              // and the gap.
              this.lineOffset = savedY - leader.Start + leaderHeight + gap;
            }
            // Removes the slack, leaving lineOffset exactly at the glue's height below its start.
            this.lineOffset = end - 10;
            break;
          }
          action = 1;
          break;
        }
        case NodeKind13.Kern:
          this.lineOffset += ((LeadingSpacing)node).Indent;
          break;
        default:
          break;
      }
      switch (action) {
        case 0:
          // The marker width takes the parent list's width instead.
          if (ruleWidth == BaseNode.Marker) {
            ruleWidth = parent.Extent;
          }
          height += extra;
          // lineOffset moves to the rule's bottom before drawing. The fill is placed from that
          // point, and the position stays there afterwards.
          this.lineOffset += height;
          if (height > 0 && ruleWidth > 0) {
            this.OnStep(ruleWidth);
            this.SyncX();
            this.SyncY();
            this.writer.FillRule(height, ruleWidth);
          }
          break;
        case 1:
          this.lineOffset += height;
          break;
      }
    }
    if (this.depth > 0) {
      this.writer.PopPosition();
    }
    this.depth--;
  }
  /// <summary>
  /// The horizontal shift of a child in a vertical list, taken from its Spacing.
  /// </summary>
  internal virtual int GetAdvance(StyledElement2 element) {
    return (element.Spacing);
  }
  /// <summary>
  /// Unwinds lists left open: nested levels pop their positions, and an open page is drawn and
  /// counted. If no page was written, only a message is printed. If complete is true, the totals
  /// are written and a summary is printed.
  /// </summary>
  internal void Finish(bool complete) {
    while (this.depth > -1) {
      if (this.depth > 0) {
        this.writer.PopPosition();
      } else {
        this.writer.DrawText();
        this.passCount++;
      }
      this.depth--;
    }
    if (this.passCount == 0) {
      this.output.GetWriter().PrintMessage(StringDecoder2.GetString(1579587192));
    } else if (complete) {
      this.output.CheckIndentChange();
      // Writes the extents, deepest nesting and page count gathered over all Emit calls.
      this.writer.BeginPage(0, 1, 65536, this.output.GetCounterSlot18(), this.maxRight, this.maxBottom, this.maxDepth, this.passCount);
      this.writer.Skip(0, 2);
      // An extra string is appended to the summary only when the page count is not one.
      this.output.GetWriter().PrintMessage(StringDecoder2.GetString(1579587074)).AppendName(this.GetRoot().GetName()).Append(StringDecoder2.GetString(1580210666)).AppendNumber(this.passCount).Append(StringDecoder2.GetString(1579581650) + (this.passCount != 1 ? StringDecoder2.GetString(1580565707) : string.Empty)).Append(StringDecoder2.GetString(1579587109));
    }
  }
  internal void OnVisit(ListSnapshot snapshot) {
  }
  /// <summary>
  /// Runs only before the first page. It creates the writer over the shared roots array and gives
  /// the root the job name as its label when the root has none.
  /// </summary>
  protected virtual void OnBeforeLayout() {
    if (this.passCount != 0) {
      return;
    }
    this.writer = new PageWriter(this.roots);
    this.writer.SetText(!this.host.IsFinished ? ResourceTextLoader.LoadText(this.host) : this.finishedText);
    if (this.GetRoot().GetLabel() == null) {
      this.GetRoot().SetLabel(this.output.GetWriter().GetJobName());
    }
  }
  protected virtual void OnPageStart() {
  }
  protected virtual void OnLayoutStart() {
    this.GetRoot().Reset();
  }
  protected virtual void OnLayoutEnd() {
  }
  protected virtual void OnPassEnd() {
  }
  protected virtual void OnChildBegin() {
  }
  protected virtual void OnChildEnd() {
  }
  protected virtual void OnNodeVisited(ColumnSpec column) {
  }
  internal Binder Clone(ExpressionParser4 parser, ScriptDecompiler target, GraphicsElement2 root) {
    // The shallow copy shares the writer and the font cache with the original until the first
    // page replaces the writer. It gets its own roots array before Initialize sets the root.
    Binder copy = (Binder)this.MemberwiseClone();
    copy.roots = new GraphicsElement2[1];
    copy.Initialize(parser, target, root);
    return (copy);
  }
  /// <summary>
  /// Returns without doing anything if the font already has a stream. Otherwise it copies a cached
  /// reader or opens the font, and caches only a font that opened with a stream.
  /// </summary>
  private void LoadFontData(SourceCursor font) {
    if (font.GetSource().GetStream() != null) {
      return;
    }
    BitmapFontReader cached;
    if (this.fontCache.TryGetValue(font.GetLabel(), out cached)) {
      font.GetSource().CopyFrom(cached);
    } else {
      StreamEntry entry = this.output.GetFormatter().OpenFont(font);
      if (entry.GetStream() == null) {
        return;
      }
      font.GetSource().Attach(entry.GetStream());
      this.fontCache.Add(font.GetLabel(), font.GetSource());
    }
  }
}
