/*
 * Walks a list of pages and passes their images, fonts and text to an ITextRenderer, with a
 * per-page visitor (TextChunkListener) driving all renderer calls. The listener keeps one pending
 * text run: blocks on the same line with a small gap and the same font are appended to it, and it
 * is flushed when the next block breaks the run, before an image, or when the page ends. Images
 * and fonts are deduplicated in lists on the owner. Those lists live as long as the extractor, so
 * an item's 1-based number in its caption stays the same across pages.
 */
using System;
using System.Collections.Generic;
using System.Text;

///Collects the fonts and images of the pages and passes the page content to a text renderer.
internal sealed class TextExtractor3 {
  ///Constructor.
  public TextExtractor3(ITextRenderer renderer) {
    this.renderer = renderer;
  }

  ///Processes the given pages and collects their fonts and images.
  public void ProcessPages(System.Collections.Generic.List<SizedItem> pages) {
    // ShowGrid is set here and read back for each page to choose whether the page is laid out
    // again before it is visited.
    TextLayoutSettings settings = new TextLayoutSettings();
    settings.SetShowGrid(true);
    settings.SetJustify(true);
    // Pre-incremented at the call, so the first page is passed as 1.
    int pageNumber = 0;
    foreach (SizedItem page in pages) {
      // A new listener per page, so pending text, current font and fontSet start fresh on each
      // page, while the owner's images and fontKeys lists carry over.
      TextChunkListener listener = new TextChunkListener(this);

      if (settings.GetShowGrid()) {
        SizedItem layoutPage = new SizedItem(page.GetWidth(), page.GetHeight());
        // The laid-out content is placed on a new page of the same size, and that page is visited
        // instead of the original.
        ContainerNode8 container = AsyncDocumentLoader.LoadWithRetry(page, ++pageNumber, settings, 2, true);
        layoutPage.AddChild(container.GetElement());
        layoutPage.__n8434553e4cedd6c23429b2a2(listener);
      }
      else {
        page.__n8434553e4cedd6c23429b2a2(listener);
      }
    }
  }

  private sealed class TextChunkListener : NodeVisitor8
   {
    public TextChunkListener(TextExtractor3 owner) {
      this.owner = owner;
    }

    ///Implements handling images.
    public override void VisitHk(EditableImage image) {
      // Text collected before the image is rendered first, which keeps the output order.
      if (hasPendingText) {
        FlushText();
      }

      SizedStream stream = new SizedStream(image.GetSize(), new System.IO.MemoryStream(image.GetBytes()));

      // Linear search: index stops at the match, or at Count when none is found and the image is
      // then appended there, so index + 1 is its number either way. With two images stored and a
      // new one, the caption is "(3) Image".
      int index = 0;
      bool found = false;

      for (; index < owner.images.Count; ++index) {
        if (owner.images[index].EqualsSized(stream)) {
          found = true;
          break;
        }
      }

      string kind = "Image";

      if (image.GetFormatKind() == ImageKind2.Other) {
        kind = "Misc Image";
      }

      if (!found) {
        owner.images.Add(stream);
      }

      string caption = System.String.Format("({0}) {1}", ++index, kind);

      owner.renderer.ShowImage(image, caption);
    }

    ///Handle begin of the page processing.
    public override void EnterEos(SizedItem page) {
      owner.renderer.SetPosition(page.GetWidth(), page.GetHeight());
    }

    ///Handle end of the page processing.
    public override void LeaveEos(SizedItem page) {
      if (hasPendingText) {
        FlushText();
      }

      // A text section is closed only if SetFont has opened one. BeginText then starts a fresh
      // section for the next page.
      if (fontSet) {
        owner.renderer.EndText();
      }

      owner.renderer.BeginText();
    }

    ///Implements handling glyphs.
    public override void VisitZkg(TextBlock2 block) {
      bool fontChanged = false;

      // Fonts are keyed by name only, so the first font seen with a name is the one kept.
      if (!owner.fonts.ContainsKey(block.GetFont().GetFontName())) {
        owner.fonts.Add(block.GetFont().GetFontName(), block.GetFont());
      }

      System.Text.StringBuilder chunk = new System.Text.StringBuilder();
      int visibleCount = 0;
      string text = block.GetText();

      // Only space, CR and LF count as blank. A tab or any other character makes the block
      // visible.
      for (int j = 0; j < text.Length; ++j) {
        char ch = text[j];

        if (ch == ' ' || ch == '\r' || ch == '\n') {
        }
        else {
          visibleCount++;
        }

        chunk.Append(ch);
      }

      // Blank blocks are dropped without flushing or moving lastBounds, so they do not break a
      // run.
      if (visibleCount == 0) {
        return;
      }

      float spaceWidth = block.GetFont().GetCharWidth(' ');

      // A font that reports zero width for a space falls back to half the width of 'A'. This width
      // sets the gap tolerance below.
      if (spaceWidth == 0) {
        spaceWidth = block.GetFont().GetCharWidth('A') * 0.5f;
      }

      // A change in name, size or style counts as a font change. The first block always does,
      // since currentFont is null.
      if (currentFont == null || currentFont.GetFontName() != block.GetFont().GetFontName() || currentFont.GetSize() != block.GetFont().GetSize() || currentFont.GetStyle() != block.GetFont().GetStyle()) {
        fontChanged = true;
        currentFont = block.GetFont();
      }

      bool isRepeated = false;
      System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(block.GetLocation(), block.GetSize());
      System.Drawing.RectangleF overlap = System.Drawing.RectangleF.Intersect(bounds, lastBounds);

      // A block counts as a repeat when it covers more than half its own area of the previous run
      // and its text matches the pending text with spaces ignored. "Hello world" pending and
      // "Helloworld" arriving both run to the end, so it is a repeat. "Hello" against "Hello
      // world" stops early and is not.
      if (!overlap.IsEmpty && (overlap.Width * overlap.Height) > (0.5f * bounds.Width * bounds.Height)) {
        string chunkText = chunk.ToString();
        string pendingText = text_.ToString();
        int chunkPos = 0;
        int pendingPos = 0;

        while (chunkPos < chunkText.Length && pendingPos < text_.Length) {
          if (chunkText[chunkPos] == ' ') {
            chunkPos++;
          }
          else if (pendingText[pendingPos] == ' ') {
            pendingPos++;
          }
          else {
            if (chunkText[chunkPos] != pendingText[pendingPos]) {
              break;
            }

            chunkPos++;
            pendingPos++;
          }
        }

        isRepeated = (chunkPos == chunkText.Length) && (pendingPos == text_.Length);
      }

      double gap = bounds.Left - lastBounds.Right;
      bool continues = false;

      // With spaceWidth 4, a gap of 2 continues the run (below 3) and a gap of 3.5 does not. A
      // font change always breaks the run.
      if (LayoutMath.VerticalOverlapRatio(lastBounds, bounds) > 0.5f && gap > -spaceWidth && gap < 0.75 * spaceWidth && !fontChanged) {
        continues = true;
      }

      // A block that has a border, or follows one, never merges and is never treated as a repeat.
      continues &= (block.GetBorder() == null && destination == null);
      isRepeated &= (block.GetBorder() == null && destination == null);

      if (continues) {
        bounds = System.Drawing.RectangleF.Union(lastBounds, bounds);
      }

      if (!continues) {
        // A repeat drops the pending text instead of flushing it, so the repeated copy replaces it
        // and is drawn once.
        if (isRepeated) {
          hasPendingText = false;
        }
        else if (hasPendingText) {
          FlushText();
        }
      }

      // The color is taken from the latest block, so the whole run is drawn with its last block's
      // value.
      textColor = block.GetTransform();

      // This comes after the flush above, so the previous run is rendered before the font
      // switches.
      if (fontChanged) {
        if (fontSet) {
          owner.renderer.EndText();
        }

        KeyedStream fontKey = new KeyedStream(currentFont.GetFont().fvax().__nca85de61dbd5f0b7cc04b3a5(), currentFont.GetFontName());
        string caption = System.String.Empty;
        bool found = false;
        int index = 0;

        for (; index < owner.fontKeys.Count; ++index) {
          if (owner.fontKeys[index].IsKeyEqual(fontKey)) {
            found = true;
            break;
          }
        }

        caption = System.String.Format("({0}) Font", ++index);

        if (!found) {
          owner.fontKeys.Add(fontKey);
        }

        owner.renderer.SetFont(currentFont.GetFont(), currentFont.GetSize(), currentFont.GetStyle(), caption);
        fontSet = true;
      }

      // When nothing is pending, the buffer and run bounds are reset. A continuing block is
      // appended with no separator added.
      if (!hasPendingText) {
        text_.Remove(0, text_.Length);
        textBounds = System.Drawing.RectangleF.Empty;
      }

      text_.Append(chunk);
      hasPendingText = true;
      lastBounds = textBounds = bounds;
      // A border recorded here stops the next block from merging, and makes FlushText also show
      // its destination name.
      destination = block.GetBorder();
    }

    private void FlushText() {
      // An empty buffer returns early, which leaves hasPendingText unchanged.
      if (text_.Length == 0) {
        return;
      }

      owner.renderer.ShowTextInRect(textBounds, textColor, text_.ToString());
      hasPendingText = false;

      if (destination != null) {
        owner.renderer.ShowText(destination.GetDestinationName());
        owner.renderer.ShowTextInRect(textBounds, textColor, text_.ToString());
        owner.renderer.NewLine();
        destination = null;
      }
    }

    private TextFont currentFont;
    private ColorValue9 textColor = ColorValue9.ggdg;
    /// <summary>
    /// lastBounds is used to place the next block and textBounds is what FlushText draws. Both take
    /// the same value when a block is added, and only textBounds is cleared when a new run starts.
    /// </summary>
    private System.Drawing.RectangleF lastBounds = System.Drawing.RectangleF.Empty;
    private System.Text.StringBuilder text_ = new System.Text.StringBuilder();
    private System.Drawing.RectangleF textBounds = System.Drawing.RectangleF.Empty;
    private bool fontSet;
    private bool hasPendingText;
    private ElementKey destination;
    private TextExtractor3 owner;
   }
  private ITextRenderer renderer;
  private System.Collections.Generic.Dictionary<string, TextFont> fonts = new System.Collections.Generic.Dictionary<string, TextFont>();
  private System.Collections.Generic.List<SizedStream> images = new System.Collections.Generic.List<SizedStream>();
  private System.Collections.Generic.List<KeyedStream> fontKeys = new System.Collections.Generic.List<KeyedStream>();
 }
