/*
 * Turns a visited page element tree into text items for lineTracker, and infers text decorations
 * from nearby vector shapes. PageBuilder walks the tree as a visitor, keeping stacks of groups,
 * matrices and clip regions. It records each qualifying filled path or image as a clipped region
 * entry, and each path that scans to at most one rectangle as a LayoutBlock carrying its colour.
 * The second constructor takes such block and region lists, indexes visible text spatially,
 * matches thin blocks to text as underlines or strikeouts and taller blocks as backgrounds, flags
 * duplicated or overlapping text, and inserts items alone or merged into ScriptTextBlock runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

/// <summary>
/// Keeps the page's shape blocks and clip regions next to its ShapeGroup2 contents.
/// </summary>
internal sealed class PageLayout2 : ShapeGroup2
    {
    /// <summary>
    /// Shapes with their colour, filled by PageBuilder.RecordPath and searched by ApplyUnderlines
    /// and ApplyHighlights, which clear the path of any block they absorb.
    /// </summary>
    private List<LayoutBlock> blocks = new List<LayoutBlock>();
    /// <summary>
    /// Clipped device-space regions of filled paths and images in visit order; IsHiddenWhiteText
    /// builds its lazy index from these.
    /// </summary>
    private List<RegionGeometry.RegionEntry> clipRegions = new List<RegionGeometry.RegionEntry>();
    /// <summary>
    /// Empty layout that PageBuilder fills during a visit.
    /// </summary>
    internal PageLayout2()
        {
        }
    /// <summary>
    /// The decoration passes run before the overlap and grouping loop, so backgrounds, underlines
    /// and replaced text elements are already on the wrappers. With mode Off, items are inserted
    /// one by one, or as line groups when the GroupLines option is set. With mode On, items are
    /// always grouped, using a looser 0.48 overlap threshold. Any other mode value runs only the
    /// duplicate and overlap checks and the empty-label removal.
    /// </summary>
    internal PageLayout2( Container3 container, BooleanFlag mode, List<LayoutBlock> blockList, List<RegionGeometry.RegionEntry> regionList, bool detectUnderlines, bool detectHighlights )
        {
        ExportOptions2 options = AppContext.GetInstance().GetOptions();
        this.blocks = blockList;
        this.clipRegions = regionList;
        // Entries added here are BlockWrapper items, and the loops below cast every hit from this
        // index to BlockWrapper.
        SpatialIndex textIndex = new SpatialIndex();
        List<LayoutItem3> items = new List<LayoutItem3>();
        List<SpatialIndex.IndexEntry> entries = new List<SpatialIndex.IndexEntry>();
        // Built lazily by IsHiddenWhiteText on first need and shared by ref for the rest of the
        // constructor, so clip regions are read after GroupRegionsIntoShapes has run.
        SpatialIndex regionIndex = null;

        for ( int i = 0; i < container.GetChildCount(); i++ )
            {
            Element4 element = container[ i ];
            if ( element is TextElement && IsVisibleText( ( TextElement )element ) )
                {
                BlockWrapper wrapper = new BlockWrapper( ( TextElement )element );
                // In Baseline output the indexed rectangle is raised by the font ascent, while the
                // overlap checks below still use GetBounds2 directly.
                RectangleF bounds = options.GetOutputMode() == OutputMode.Baseline ? GetAscentBounds( wrapper ) : wrapper.GetBounds2();
                entries.Add( new SpatialIndex.IndexEntry( bounds,
                    wrapper ) );
                items.Add( wrapper );
                }
            }
        textIndex.AddRange( entries );
        // Regions are grouped before the decoration passes, and before the hidden-white check
        // builds its index from clipRegions.
        if ( !options.SkipGraphics() ) RegionGeometry.GroupRegionsIntoShapes( textIndex, clipRegions );
        if ( !options.SkipDecorations() )
            {
            // ApplyUnderlines runs before ApplyHighlights, so text elements already replaced with
            // decorated fonts are the ones that later receive backgrounds.
            if ( detectUnderlines ) ApplyUnderlines( textIndex );
            }
        if ( !options.SkipDecorations() )
            {
            if ( detectHighlights ) ApplyHighlights( textIndex );
            }
        ScriptTextBlock scriptBlock = null;
        foreach ( BlockWrapper current in items )
            {
            // Empty labels skip everything, including insertion. Labels made only of spaces skip
            // the duplicate and overlap checks but are still placed.
            if ( !( current.GetLabel().Length == 0 ) )
                {
                if ( current.GetLabel().Trim( new char[]
                    { ' ' } ).Length > 0 )
                    {
                    List<object> overlapping = new List<object>();
                    // Pairs are compared only when more than one item is found; the
                    // ReferenceEquals test below skips the item itself.
                    textIndex.Query( System.Drawing.RectangleF.FromLTRB( current.GetBounds2().Left,
                        current.GetBounds2().Top, current.GetBounds2().Right,
                        current.GetBounds2().Bottom ), overlapping );
                    if ( overlapping.Count > 1 ) foreach ( BlockWrapper other in overlapping )
                        {
                        string currentText = current.GetLabel().Trim( new char[]
                            { ' ' } );
                        string otherText = other.GetLabel().Trim( new char[]
                            { ' ' } );
                        if ( currentText.Length != 0 && otherText.Length != 0 && !ReferenceEquals( current, other ) )
                            {
                            // A duplicate pair needs the same font style, padded containment of
                            // the bounds, and the other text occurring inside this one. The item
                            // with the smaller parsed id is marked, e.g. ids 7 and 12 mark 7, and
                            // on a tie the current item is marked. int.Parse throws on ids that
                            // are not integers.
                            if ( AreDuplicates( current, other ) && currentText.IndexOf( otherText ) != -1 )
                                {
                                if ( int.Parse( current.GetTextElement().GetId() ) > int.Parse( other.GetTextElement().GetId() ) )
                                    other.MarkDuplicate();
                                else current.MarkDuplicate();
                                }
                            else
                                {
                                // Non-duplicates count as overlapping when their glyph boxes share
                                // more than 20% of the current item's glyph width and height. For
                                // example, a glyph width of 50 with a 12-unit overlap gives 0.24,
                                // which passes if the height ratio also passes. Both items are
                                // flagged.
                                RectangleF intersection = System.Drawing.RectangleF.Intersect( other.GetGlyphBounds(), current.GetGlyphBounds() );
                                if ( intersection.Width > 0 && intersection.Height > 0 )
                                    {
                                    if ( intersection.Width / current.GetGlyphBounds().Width > 0.2f )
                                        {
                                        if ( intersection.Height / current.GetGlyphBounds().Height > 0.2f )
                                            {
                                            other.SetOverlapped( true );
                                            current.SetOverlapped( true );
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                if ( mode == BooleanFlag.Off )
                    {
                    if ( !options.GroupLines() )
                        {
                        // Hidden white text is dropped in this path instead of being inserted.
                        if ( !IsHiddenWhiteText( ref regionIndex, current ) ) lineTracker.InsertItemWithOptions( current, true );
                        }
                    else
                        {
                        // Consecutive items merge while they overlap vertically by more than 0.55.
                        // Reaching the last item in the list flushes the pending block at once.
                        scriptBlock = AddToScriptBlock( scriptBlock, current, ref regionIndex, 0.55f );
                        if ( items.IndexOf( current ) + 1 == items.Count && scriptBlock != null ) { FlushScriptBlock( scriptBlock ); scriptBlock = null; }
                        }
                    }
                if ( mode == BooleanFlag.On ) scriptBlock = AddToScriptBlock( scriptBlock, current, ref regionIndex, 0.48f );
                // The label is read again after the duplicate checks; an item whose label is now
                // null or empty is taken back out of lineTracker.
                if ( string.IsNullOrEmpty( current.GetLabel() ) ) lineTracker.RemoveItem( current );
                }
            }
        // Flushes a block still pending after the loop, for example in GroupLines mode when the
        // final item had an empty label and so never reached the flush inside the loop.
        if ( ( mode == BooleanFlag.On || mode == BooleanFlag.Off && options.GroupLines() ) && scriptBlock != null ) FlushScriptBlock( scriptBlock );
        }

    /// <summary>
    /// Requires the same font style plus a padded containment test of the two bounds, with the
    /// padding taken from the first item's font.
    /// </summary>
    internal bool AreDuplicates(BlockWrapper first,BlockWrapper second){return LineLayoutTracker.HaveSameStyle(first.GetFont(),second.GetFont())&&LineLayoutTracker.ContainsWithPadding(first.GetBounds2(),second.GetBounds2(),first.GetFont());}
/// <summary>
/// Shifts the rectangle up by the font ascent and keeps width and height; e.g. Y 100, height 12 and
/// ascent 9 give Y 91, height 12.
/// </summary>
private RectangleF GetAscentBounds(BlockWrapper wrapper){float ascent=wrapper.GetFont().Ascent();RectangleF bounds=wrapper.GetBounds2();float left=bounds.X;return new RectangleF(left,bounds.Y-ascent,wrapper.GetBounds2().Width,wrapper.GetBounds2().Height);}
/// <summary>
/// Returns the block to keep filling. A null block starts a new one. Hidden white text flushes the
/// current block and starts a fresh one holding that item. An item joins only when its vertical
/// overlap exceeds threshold and it lies right of the block's left edge or shares its Y position;
/// otherwise the block is flushed and a new one begins.
/// </summary>
private ScriptTextBlock AddToScriptBlock(ScriptTextBlock block,BlockWrapper wrapper,ref SpatialIndex regionIndex,float threshold){if(block==null) return new ScriptTextBlock(wrapper);
if(IsHiddenWhiteText(ref regionIndex,wrapper)) {FlushScriptBlock(block);return new ScriptTextBlock(wrapper);}
if(TextBlockGeometry.VerticalOverlapRatio(block.GetBounds2(),wrapper.GetBounds2())>threshold) {RectangleF blockBounds=block.GetBounds2();float blockLeft=blockBounds.Left;RectangleF wrapperBounds=wrapper.GetBounds2();if(blockLeft<wrapperBounds.Left||block.GetPosition().Y==wrapper.GetPosition().Y) {block.AddElement(wrapper);return block;}
}
FlushScriptBlock(block);return new ScriptTextBlock(wrapper);}
/// <summary>
/// A block of several elements goes in as one item; a single-element block inserts just that
/// element, so lone items are not wrapped.
/// </summary>
private void FlushScriptBlock(ScriptTextBlock block){if(block.CountElements()>1) {lineTracker.InsertItemWithOptions(block,true);return;}
lineTracker.InsertItemWithOptions(block[0],true);}
/// <summary>
/// Only white text in Standard output can be hidden; everything else returns false. The index is
/// built once from the scan rectangles of every clip region. A hit with a greater order than the
/// text, or an IndexedBounds hit, returns false at once. Entries with a null region leave the
/// result unchanged. Otherwise the text is hidden only if every region found has a white
/// ContextBinding brush.
/// </summary>
private bool IsHiddenWhiteText(ref SpatialIndex regionIndex,BlockWrapper wrapper){if(AppContext.GetInstance().GetOptions().GetOutputMode()==OutputMode.Standard&&wrapper.GetColor()==ColorValue6.White) {if(regionIndex==null) {regionIndex=new SpatialIndex();List<SpatialIndex.IndexEntry>entries=new List<SpatialIndex.IndexEntry>();foreach(RegionGeometry.RegionEntry region in this.clipRegions) {RectangleF[]scans=region.GetRegion().GetRegionScans(new Matrix());for(int i=0;i<scans.Length;i++) {RectangleF scan=scans[i];entries.Add(new SpatialIndex.IndexEntry(scan,region));}
}
regionIndex.AddRange(entries);}
// White text with no region beneath it counts as hidden.
List<object>found=new List<object>();regionIndex.Query(wrapper.GetSearchBounds(),found);if(found.Count==0) return true;
bool allWhite=true;foreach(object item in found) {RegionGeometry.RegionEntry entry=item as RegionGeometry.RegionEntry;if(entry!=null) {if(wrapper.GetOrder()<entry.GetOrder()) return false;
if(entry.GetRegion()!=null&&(entry.GetPath().GetBrush()==null||!(entry.GetPath().GetBrush() is ContextBinding)||!(((ContextBinding)entry.GetPath().GetBrush()).GetSource()==ColorValue6.White))) allWhite=false;}
else if(item is IndexedBounds) return false;
}
return allWhite;}
return false;}
/// <summary>
/// Taller blocks (height above 5) become text backgrounds when they frame a run of text. Some
/// fitting item must have its left edge within 1 of the block's left edge, and some fitting item
/// its right edge within 1 of the block's right edge. Fitting means a colour different from the
/// text, at least 95% of the text width inside the block, at least 75% overlap of both heights, and
/// a non-white block. Baseline output skips both passes.
/// </summary>
private void ApplyHighlights(SpatialIndex textIndex){if(AppContext.GetInstance().GetOptions().GetOutputMode()==OutputMode.Baseline) return;
foreach(LayoutBlock block in GetBlocks()) {RectangleF blockBounds=block.GetBounds3();if(blockBounds.Height<=5) continue;
List<object>found=new List<object>();textIndex.Query(block.GetBounds3(),found);found.Sort(new RectangleXComparer());if(found.Count==0) continue;
// The forward scan over hits sorted with RectangleXComparer looks for the left-edge match. For
// example, a block spanning 100..200 with height 14 and a word spanning 100..150 with height 12
// give a width ratio of 1, height ratios of 0.86 and 1, and a left gap of 0, so the word matches.
bool matched=false;foreach(BlockWrapper wrapper in found) {RectangleF overlap=RectangleF.Intersect(wrapper.GetBounds2(),block.GetBounds3());if(block.GetKind()!=wrapper.GetColor()) if(overlap.Width/wrapper.GetBounds2().Width>=0.95f) if(overlap.Height/block.GetBounds3().Height>=0.75f) if(overlap.Height/wrapper.GetBounds2().Height>=0.75f) if(block.GetKind()!=ColorValue6.White) if(Math.Abs(wrapper.GetBounds2().Left-block.GetBounds3().Left)<=1) {matched=true;break;}
}
// The backward scan checks the right edge the same way.
if(matched) {matched=false;for(int i=found.Count-1;i>=0;i--) {BlockWrapper wrapper=(BlockWrapper)found[i];RectangleF overlap=RectangleF.Intersect(wrapper.GetBounds2(),block.GetBounds3());if(block.GetKind()!=wrapper.GetColor()) if(overlap.Width/wrapper.GetBounds2().Width>=0.95f) if(overlap.Height/block.GetBounds3().Height>=0.75f) if(overlap.Height/wrapper.GetBounds2().Height>=0.75f) if(block.GetKind()!=ColorValue6.White) if(Math.Abs(wrapper.GetBounds2().Right-block.GetBounds3().Right)<=1) {matched=true;break;}
}
// Each fitting item takes the block colour as its background unless that colour is white or fully
// transparent. The block's path element is cleared, which makes the second pass skip it.
if(matched) {foreach(BlockWrapper wrapper in found) {RectangleF overlap=RectangleF.Intersect(wrapper.GetBounds2(),block.GetBounds3());if(block.GetKind()!=wrapper.GetColor()) if(overlap.Width/wrapper.GetBounds2().Width>=.95f) if(overlap.Height/block.GetBounds3().Height>=.75f) if(overlap.Height/wrapper.GetBounds2().Height>=.75f) {if(block.GetKind()!=ColorValue6.White&&block.GetKind().GetAlpha()!=0) {wrapper.SetBackground(block.GetKind());}
block.GetElement().Clear();}
}
}
}
}foreach(LayoutBlock block in GetBlocks()) {if(block.GetElement().GetChildCount()==0) continue
;RectangleF blockBounds=block.GetBounds3();if(blockBounds.Height<=5) continue;
// Second pass: a remaining non-empty block taller than 5 is cleared when text found in a search
// area 2 units wider on each side covers at least 75% of both heights, and the block is white or
// already equals that item's background.
RectangleF bounds=block.GetBounds3();RectangleF searchBounds=new RectangleF(bounds.X-2,block.GetBounds3().Y,block.GetBounds3().Width+4,block.GetBounds3().Height);List<object>found=new List<object>();textIndex.Query(searchBounds,found);bool covered=false;foreach(BlockWrapper wrapper in found) {RectangleF overlap=RectangleF.Intersect(wrapper.GetBounds2(),searchBounds);if(overlap.Height/block.GetBounds3().Height>=.75f) if(overlap.Height/wrapper.GetBounds2().Height>=.75f) if(block.GetKind()==ColorValue6.White||(wrapper.GetBackground()!=null&&wrapper.GetBackground()==block.GetKind())) {covered=true;break;}
}
if(covered) block.GetElement().Clear();
}
}

/// <summary>
/// Thin blocks (height 5 or less) are matched with same-coloured text of which at least 86% of the
/// item width lies inside the block. The horizontal extent of the matches must then agree with the
/// block. Each item is then marked underlined when the block touches its bottom band, struck out
/// when it touches neither band, and left undecorated when it touches only the top band.
/// </summary>
private void ApplyUnderlines(SpatialIndex textIndex)
    {
    bool baseline = AppContext.GetInstance().GetOptions().GetOutputMode() == OutputMode.Baseline;
    foreach ( LayoutBlock block in GetBlocks() )
        {
        if ( block.GetBounds3().Height > 5 ) continue;
        List<object> found = new List<object>();
        textIndex.Query( block.GetBounds3(), found );
        if ( found.Count == 0 ) continue;
        float right = 0;
        float left = 0;
        float averageWidth = 0;
        int count = 0;
        List<LayoutItem3> matches = new List<LayoutItem3>();
        foreach ( BlockWrapper wrapper in found )
            {
            RectangleF wrapperBounds = baseline ? GetAscentBounds( wrapper ) : wrapper.GetBounds2();
            if ( RectangleF.Intersect( wrapperBounds, block.GetBounds3() ).Width / wrapper.GetBounds2().Width >= 0.86 )
                {
                if ( wrapper.GetColor() == block.GetKind() )
                    {
                    matches.Add( wrapper );
                    // The first match seeds left and later matches take the minimum; right starts
                    // at 0 and is only raised.
                    left = count++ == 0 ? wrapper.GetBounds2().Left : Math.Min( left, wrapper.GetBounds2().Left );
                    right = Math.Max( right, wrapper.GetBounds2().Right );
                    averageWidth += wrapper.GetBounds2().Width;
                    }
                }
            }
        if ( count != 0 )
            {
            averageWidth = averageWidth / count;
            float span = right - left;
            // Ratio of the longer to the shorter of text span and block width; e.g. a span of 100
            // and a block of 110 give 1.1, within the 1.2 limit. A zero width makes the division
            // infinite or NaN, and either fails the test.
            float ratio = Math.Max( span, block.GetBounds3().Width ) / Math.Min( span, block.GetBounds3().Width );
            // && binds tighter than ||. Baseline output requires each block end to lie between 3
            // units inside and one average item width outside the text span; other modes use only
            // the ratio.
            if ( baseline && block.GetBounds3().Left >= left - averageWidth && block.GetBounds3().Left <= left + 3 && block.GetBounds3().Right <= right + averageWidth &&
                block.GetBounds3().Right >= right - 3 || !baseline && ratio <= 1.2f )
                {
                // decorated ends up reflecting only the last item with a font, so the block is
                // cleared unless that item touched just its top band, or when no item had a font.
                bool decorated = true;
                foreach ( BlockWrapper wrapper in matches )
                    {
                    if ( wrapper.GetFont() != null )
                        {
                        RectangleF textBounds = wrapper.GetBounds2();
                        // The default bands are 3 units at the bottom and 2 at the top of the text
                        // box. Baseline output uses a third of the raised box height for both,
                        // e.g. a height of 12 gives 4.
                        float bottomBand = 3;
                        float topBand = 2;
                        if ( baseline )
                            {
                            textBounds = GetAscentBounds( wrapper );
                            bottomBand = topBand = textBounds.Height * 0.33333f;
                            }
                        // For example, a text box from 100 to 112 has a bottom band of 109..112
                        // and a top band of 100..102. A line at y 111 is an underline, while a
                        // line at y 105 misses both bands and becomes a strikeout.
                        RectangleF bottomArea = RectangleF.FromLTRB( textBounds.Left, textBounds.Bottom - bottomBand, textBounds.Right, textBounds.Bottom );
                        RectangleF bottomOverlap = RectangleF.Intersect( bottomArea, block.GetBounds3() );
                        bool isUnderline = !bottomOverlap.IsEmpty;
                        RectangleF topArea = RectangleF.FromLTRB( textBounds.Left, textBounds.Top, textBounds.Right, textBounds.Top + topBand );
                        RectangleF topOverlap = RectangleF.Intersect( topArea, block.GetBounds3() );
                        bool isOverline = !topOverlap.IsEmpty;
                        // style starts from the font's Style value, with 4 added for underline and
                        // 8 for strikeout. When the existing weight has bit 8 set, bit 8 of style
                        // is cleared and 16 is set.
                        short style = ( short )wrapper.GetFont().Style();
                        if ( isUnderline )
                            {
                            style |= 4;
                            decorated = true;
                            wrapper.GetUnderlines().Add( block );
                            }
                        else if ( !isOverline )
                            {
                            style |= 8;
                            decorated = true;
                            wrapper.GetStrikeouts().Add( block );
                            }
                        else decorated = false;
                        if ( ( wrapper.GetFont().GetWeight() & 8 ) != 0 )
                            {
                            style &= ~8;
                            style |= 16;
                            }
                        // The text element is rebuilt rather than edited. A new StyledFont stores
                        // the computed style as its weight, and a new TextElement copies the old
                        // element's origin, scale, colour, label, bounds, rotation, id, language
                        // and direction before replacing it on the wrapper.
                        StyledFont font = new StyledFont( wrapper.GetFont().Size(), wrapper.GetFont().Style(), wrapper.GetFont().Font() );
                        font.SetWeight( style );
                        TextElement source = wrapper.GetTextElement();
                        TextElement replacement = new TextElement( font, source.GetOrigin(), source.GetScale(), source.GetColor(), source.GetLabel(),
                            source.GetBounds(), source.GetRotation() );
                        replacement.SetId( source.GetId() );
                        replacement.SetLanguage( source.GetLanguage() );
                        replacement.SetDirection( source.GetDirection() );
                        wrapper.SetTextElement( replacement );
                        wrapper.SetDecoration( block );
                        }
                    }
                if ( decorated ) block.GetElement().Clear();
                }
            }
        }
    }
/// <summary>
/// Returns the live list; PageBuilder.RecordPath appends to it directly.
/// </summary>
public List<LayoutBlock>GetBlocks(){return this.blocks;}
public void SetBlocks(List<LayoutBlock>value){blocks=value;}
public List<RegionGeometry.RegionEntry>GetClipRegions(){return this.clipRegions;}

       /// <summary>
       /// Visits container with a new PageBuilder, first wrapping any non-ResizableBox container in
       /// a box 1000 wide with the given height. Selection handles are built only when both the
       /// global option and buildSelection are true.
       /// </summary>
       internal static PageBuilder RenderPage( Container3 container, float height, LayoutSession2 session,
            bool buildSelection )
            {
            PageBuilder builder = new PageBuilder();
            if ( !( container is ResizableBox ) )
                {
                ResizableBox box = new ResizableBox( 1000f, height );
                box.AddElement( container );
                container = box;
                }
            container.Accept( builder );
            if ( AppContext.GetInstance().GetOptions().BuildSelection() )
                {
                if ( buildSelection ) RegionGeometry.BuildSelectionHandles( builder.GetLayoutBuilder().GetLayout(), builder.GetLayout().GetClipRegions() );
                }
            return builder;
            }

       /// <summary>
       /// Maps ImageKind to the System.Drawing format; unlisted kinds fall back to PNG.
       /// </summary>
       private static System.Drawing.Imaging.ImageFormat ToImageFormat( ImageKind kind )
            {
            switch ( kind )
                {
                case ImageKind.Jpeg:
                    return System.Drawing.Imaging.ImageFormat.Jpeg;

                case ImageKind.Png:
                    return System.Drawing.Imaging.ImageFormat.Png;

                case ImageKind.Emf:
                    return System.Drawing.Imaging.ImageFormat.Emf;

                case ImageKind.Wmf:
                    return System.Drawing.Imaging.ImageFormat.Wmf;

                case ImageKind.Bmp:
                    return System.Drawing.Imaging.ImageFormat.Bmp;

                case ImageKind.Gif:
                    return System.Drawing.Imaging.ImageFormat.Gif;

                case ImageKind.Tiff:
                    return System.Drawing.Imaging.ImageFormat.Tiff;

                default:
                    return System.Drawing.Imaging.ImageFormat.Png;
                }
            }

        /// <summary>
        /// Copies items from other two levels deep: each item of each of its children is added here
        /// through AddElement, in order.
        /// </summary>
        internal void AppendFrom(PageLayout2 other)
            {
            for ( int i = 0; i < other.GetCount(); i++ )
                {
                for ( int j = 0; j < other[ i ].GetItemCount(); j++ )
                    {
                    AddElement( other[ i ][ j ] );
                    }
                }
            }

        /// <summary>
        /// Visible means non-zero width and a label different from two strings looked up in
        /// StringTable5.
        /// </summary>
        private static bool IsVisibleText( TextElement element )
            {
            return !element.GetBounds().Width.Equals( 0f ) &&
                element.GetLabel() != StringTable5.Lookup( -844709576 ) &&
                element.GetLabel() != StringTable5.Lookup( -844753803 );
            }

    /// <summary>
    /// A shape recorded by PageBuilder.RecordPath: its path element, its unclipped device bounds
    /// with height at least 1, and the pen or brush colour held as kind.
    /// </summary>
    internal sealed class LayoutBlock
        {
        private PathElement element;
        private RectangleF bounds;
        private ColorValue6 kind;
        internal LayoutBlock( PathElement element, RectangleF bounds, ColorValue6 kind )
            {
            this.element = element;
            this.bounds = bounds;
            this.kind = kind;
            }

        internal ColorValue6 GetKind()
            {
            return kind;
            }

        internal PathElement GetElement()
            {
            return element;
            }

        internal RectangleF GetBounds3()
            {
            return bounds;
            }
        }

    /// <summary>
    /// A rectangle paired with an index, normalized so that width and height are never negative.
    /// </summary>
    internal sealed class IndexedBounds
        {
        private int index;
        private RectangleF bounds;
        public IndexedBounds( int index, RectangleF bounds )
            {
            this.index = index;
            // For example, X 10 with width -4 becomes X 6 with width 4; a negative height is
            // flipped the same way.
            if ( bounds.Width < 0 )
                bounds = new RectangleF( bounds.Left + bounds.Width, bounds.Top, -bounds.Width, bounds.Height );
            if ( bounds.Height < 0 )
                bounds = new RectangleF( bounds.Left, bounds.Top + bounds.Height, bounds.Width, -bounds.Height );
            this.bounds = bounds;
            }

        internal int GetIndex()
            {
            return index;
            }

        internal RectangleF GetNormalizedBounds()
            {
            return bounds;
            }
        }

    /// <summary>
    /// Visitor that fills a PageLayout2 while walking the element tree. Stacks of groups, matrices
    /// and clip regions track the current drawing state, and each push in PushGraphicsState is
    /// undone in PopGraphicsState. itemCounter numbers image markers and glyphs in one shared
    /// sequence.
    /// </summary>
    internal sealed class PageBuilder : ElementVisitor
        {
        private PageLayout2 layout = new PageLayout2();
        private float pageHeight = 0;
        private TextLayoutRun layoutBuilder = new TextLayoutRun();
        private int itemCounter = 0;
        /// <summary>
        /// The bottom entry is the page root; elements met while only the root is on the stack are
        /// added to it directly.
        /// </summary>
        private Stack<GroupElement2> groupStack = new Stack<GroupElement2>();
        private Stack<TransformMatrix2> transformStack = new Stack<TransformMatrix2>();
        /// <summary>
        /// The top is the cumulative device transform; a matrix is pushed only for groups that have
        /// a transform.
        /// </summary>
        private Stack<Matrix> matrixStack = new Stack<Matrix>();
        /// <summary>
        /// The top is the current clip, already intersected with every enclosing clip and the page
        /// rectangle.
        /// </summary>
        private Stack<Region> clipStack = new Stack<Region>();
        private BoundsCalculator4 boundsCalculator = new BoundsCalculator4();

        internal PageBuilder()
            {

            }


        /// <summary>
        /// Sets up the root group with an identity transform, an identity matrix and a clip equal
        /// to the rounded page size. EndPage pops all three and hands the root group to
        /// layoutBuilder.
        /// </summary>
        public override void BeginPage(ResizableBox page)
            {
            GroupElement2 root = new GroupElement2();
            pageHeight = page.GetHeight();
            root.SetTransform(new TransformMatrix2(1f, 0f, 0f, 1f, 0f, 0f));
            groupStack.Push(root);
            matrixStack.Push(new Matrix(1f, 0f, 0f, 1f, 0f, 0f));
            Region pageRegion =
                    new Region( new RectangleF( new PointF( 0f, 0f ), new SizeF( page.GetRoundedWidth(), page.GetRoundedHeight() ) ) );
                clipStack.Push( pageRegion );
                }

        public override void EndPage(ResizableBox page)
            {
            layoutBuilder.SetLayout( groupStack.Pop() );
            clipStack.Pop();
            matrixStack.Pop();
            }

        
        /// <summary>
        /// Flattens the clip path to a region and maps it with the current matrix. For groups this
        /// runs before the group's own transform is pushed, so group clips use the parent's
        /// transform.
        /// </summary>
        private Region BuildClipRegion(PathElement clipPath)
            {
            BoundsCalculator3 calculator = new BoundsCalculator3();
            clipPath.Accept( calculator );
            Region region = new Region( calculator.GetPath() );
            region.Transform( matrixStack.Peek() );
            return region;
            }

        /// <summary>
        /// The clip is built and pushed before the group's matrix, and PopGraphicsState undoes both
        /// under the same conditions.
        /// </summary>
        public override void PushGraphicsState(GroupElement2 group)
            {
            if ( group.GetClipPath() != null )
                {
                Region clip = BuildClipRegion( group.GetClipPath() );
                clip.Intersect( clipStack.Peek() );
                clipStack.Push( clip );
                }
            if ( group.GetTransform() != null )
                {
                Matrix matrix = matrixStack.Peek().Clone();
                // Matrix.Multiply prepends by default, so the group's transform applies first and
                // the parent's cumulative matrix after it.
                matrix.Multiply( MatrixConverter.ToMatrix( group.GetTransform() ) );
                matrixStack.Push( matrix );
                }

            // Only children of the root are attached to it; deeper groups stay inside their own
            // parents.
            if ( groupStack.Count == 1 ) groupStack.Peek().AddElement( group );
            groupStack.Push( group );
            transformStack.Push( group.GetTransform() ?? new TransformMatrix2( 1, 0, 0, 1, 0, 0 ) );
            }

        /// <summary>
        /// Records the clipped device area of an image as a region entry whose owner is the image's
        /// grandparent group, unless graphics are skipped. On the NonWindows platform kind no
        /// bounds are added, so the path stays empty. The parent and grandparent must be
        /// GroupElement2, and the id must parse as an integer.
        /// </summary>
        public override void RecordTextItem(ImageElement5 image)
            {
            if ( AppContext.GetInstance().GetOptions().SkipGraphics() ) return;
            GroupElement2 owner = ( GroupElement2 )( ( GroupElement2 )image.GetParent() ).GetParent();
            GroupElement2 wrapperGroup = new GroupElement2();
            wrapperGroup.AddElement( image );
            BoundsCalculator3 calculator = new BoundsCalculator3();
            PathElement path = new PathElement();
            PathBuilder7 pathBuilder = new PathBuilder7();
            if ( PlatformHelper.DetectPlatform() != PlatformKind.NonWindows ) pathBuilder.AddBounds( boundsCalculator.Calculate( wrapperGroup ) );
            path.AddElement( pathBuilder );
            path.Accept( calculator );
            Region region = new Region( calculator.GetPath() );
            Matrix matrix = matrixStack.Peek().Clone();
            region.Transform( matrix );
            region.Intersect( clipStack.Peek() );
            layout.clipRegions.Add( new RegionGeometry.RegionEntry( int.Parse( image.GetId() ), region, path, owner ) );
            }

        /// <summary>
        /// Pops the matrix and clip only if the group has a transform or clip path, matching the
        /// pushes.
        /// </summary>
        public override void PopGraphicsState(GroupElement2 group)
            {
            if ( group.GetTransform() != null )
                {
                Matrix matrix = matrixStack.Pop();
                }
            if ( group.GetClipPath() != null )
                {
                clipStack.Pop();
                }
            groupStack.Pop();
            if ( transformStack.Count > 0 ) transformStack.Pop();
            }

        /// <summary>
        /// Gives each image child a ContourMarker numbered from the shared itemCounter, so markers
        /// and glyphs registered by RecordPath share one increasing sequence. Always returns true.
        /// </summary>
        public override bool RecordTextRuns(AncestorNode node)
            {
            for ( int i = 0; i < node.GetChildCount(); i++ )
                {
                ImageElement5 image = node[ i ] as ImageElement5;
                if ( image != null )
                    {
                    PageLayout2 target = GetLayout();
                    int index;
                    itemCounter = index = itemCounter + 1;
                    target.AddElement( new ContourMarker( image, index ) );
                    }
                }
            return true;
            }

        /// <summary>
        /// Returns PathBuilder7 children only when the path has two or more children; a path with
        /// one child yields an empty list.
        /// </summary>
        private List<PathBuilder7> GetFillParts(PathElement path)
            {
            if ( path.GetChildCount() <= 1 ) return new List<PathBuilder7>();
            List<PathBuilder7> parts = new List<PathBuilder7>();
            for ( int i = 0; i < path.GetChildCount(); i++ )
                {
                PathBuilder7 part = path[ i ] as PathBuilder7;
                if ( part != null ) parts.Add( part );
                }
            return parts;
            }

        /// <summary>
        /// Splits a path with several PathBuilder7 parts into one PathElement per part, each
        /// carrying the original brush, id and transform, so each part is measured and tested on
        /// its own. Zero or one part records the path whole.
        /// </summary>
        public override void RecordPathParts(PathElement path)
            {
            
            List<PathBuilder7> parts = GetFillParts( path );
            if ( parts.Count <= 1 )
                {
                RecordPath( path );
                return;
                }
                
            foreach ( PathBuilder7 part in parts )
                {
                PathElement single = new PathElement();
                single.SetBrush( path.GetBrush() );
                single.SetId( path.GetId() );
                single.SetTransform( path.GetTransform() );
                single.AddElement( part );
                RecordPath( single );
                }

            }

        /// <summary>
        /// Maps the path geometry by the current matrix and the path's own transform, then clips it
        /// by the current clip and the path's clip path. It records a region entry for a
        /// ContextBinding or BoundsProvider brush that is not plain, a LayoutBlock when the clipped
        /// region is at most one rectangle, and a glyph number.
        /// </summary>
        private void RecordPath(PathElement path)
            {
            BoundsCalculator3 calculator = new BoundsCalculator3();
            path.Accept( calculator );
            Region region = new Region( calculator.GetPath() );
            Matrix matrix = matrixStack.Peek().Clone();
            if ( path.GetTransform() != null )
                matrix.Multiply( MatrixConverter.ToMatrix( path.GetTransform() ) );
            region.Transform( matrix );
            Region clip = clipStack.Peek();
            region.Intersect( clip );
            if ( path.GetClipPath() != null )
                region.Intersect( BuildClipRegion( path.GetClipPath() ) );
            // These bounds cover the unclipped geometry, while region is clipped.
            RectangleF bounds = calculator.GetPath().GetBounds( matrix );

            if ( !AppContext.GetInstance().GetOptions().SkipGraphics() )
                if ( path.GetBrush() != null )
                    if ( path.GetBrush() is ContextBinding ||
                        path.GetBrush() is BoundsProvider )
                        if ( !RegionGeometry.IsPlainElement( path.GetBrush() ) )
                            layout.clipRegions.Add( new RegionGeometry.RegionEntry( int.Parse( path.GetId() ), region, path, null ) );

            // The colour comes from the pen's ContextBinding, else the brush's, else black.
            ColorValue6 color = ColorValue6.Black;
            if ( path.GetPen() != null &&
                path.GetPen().GetBrush() is ContextBinding )
                color = ( ( ContextBinding )path.GetPen().GetBrush() ).GetSource();
            else if ( path.GetBrush() != null &&
                path.GetBrush() is ContextBinding )
                color = ( ( ContextBinding )path.GetBrush() ).GetSource();

            RectangleF[] scans = null;

            // A GDI+ failure while scanning the region leaves scans null, which is then treated
            // like a single rectangle.
            try
                {
                scans = region.GetRegionScans( new Matrix() );
                }
            catch ( System.Runtime.InteropServices.ExternalException )
                {
                }
            // Only regions that scan to zero or one rectangle become blocks; a line of height 0 is
            // stored with height 1.
            if ( scans == null || scans.Length == 1 || scans.Length == 0 )
                {
                bounds.Height = Math.Max( bounds.Height, 1 );
                layout.GetBlocks().Add( new LayoutBlock( path, bounds, color ) );
                }

            if ( groupStack.Count == 1 ) groupStack.Peek().AddElement( path );
            // itemCounter is advanced here too, keeping glyph numbers and image markers in one
            // sequence.
            GetLayoutBuilder().RegisterGlyph( path, itemCounter = itemCounter + 1 );
            }

        public PageLayout2 GetLayout()
            {
            return layout;
            }

        public TextLayoutRun GetLayoutBuilder()
            {
            return layoutBuilder;

            }
        }
    }
