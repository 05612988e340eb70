/*
 * Holds two unrelated types. IndexedImage builds an 8-bit indexed bitmap whose palette has three
 * meaningful entries: transparent, a first colour and a second colour. CopyPixels then writes one
 * palette index per position from a byte source. In box mode it writes only the positions whose
 * bit is set in a mask. JapaneseLineBreakRules supplies a fixed table of 100 entries, each keyed
 * by one value or a range and marked either mapped to a single target value or disallowed.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
/// <summary>
/// The constructor fills indices 0 to 2 of the palette, and WritePixel writes indices offset by
/// one, so index 0 stays reserved for transparency.
/// </summary>
internal sealed class IndexedImage : BitonalImage
{
    /// <summary>
    /// Arguments a to i go straight to the base constructor along with Format8bppIndexed. The base
    /// must already have created the bitmap and set _isImageMask before this body runs. j
    /// optionally overrides the first colour, and k optionally applies a fill opacity.
    /// </summary>
    public IndexedImage(ImageResourceBase a, int b, int c, int d, IElementVisitor2 e, IVectorSource f, IIndexSource g, double h, double i, Color? j, float? k) : base(a, b, c, d, PixelFormat.Format8bppIndexed, e, f, g, h, i)
    {
        // Bitmap.Palette returns a copy, so nothing edited here takes effect until the copy is
        // assigned back further down.
        ColorPalette l = GetBitmap().Palette;
        // Entry 0 has alpha 0 in both modes, so any position left at index 0 is fully transparent.
        l.Entries[0] = Color.FromArgb(0, 0, 0, 0);
        // In mask mode only entry 1 paints, as opaque black, while entry 2 is transparent like
        // entry 0.
        if (_isImageMask)
        {
            l.Entries[1] = Color.FromArgb(255, 0, 0, 0);
            l.Entries[2] = Color.FromArgb(0, 0, 0, 0);
        }
        else
        {
            // Outside mask mode, both visible colours come from the image resource passed to the
            // base.
            ReadPaletteColors(a, out var a2, out var b2);
            l.Entries[1] = a2;
            l.Entries[2] = b2;
        }
        // The override keeps only j's RGB and forces alpha to 255, discarding j's own alpha; entry
        // 2 is left unchanged.
        if (j.HasValue)
        {
            l.Entries[1] = Color.FromArgb(255, j.Value.R, j.Value.G, j.Value.B);
        }
        // This runs after the override so that k can still lower the alpha of the override colour.
        HandleFillOpacity(l, k);
        // Assigning the edited copy back is the step that applies the palette to the bitmap.
        GetBitmap().Palette = l;
        // Falls back to grayscale only when no colour space has been set by this point.
        if (_colorSpace == null)
        {
            _colorSpace = new GrayscaleColorSpace();
        }
    }

    /// <summary>
    /// Applies opacity b as the alpha of the visible entries and leaves their RGB unchanged; a null
    /// b changes nothing.
    /// </summary>
    private void HandleFillOpacity(ColorPalette a, float? b)
    {
        if (b.HasValue)
        {
            // For example, 0.5 gives 127.5, which truncates to 127, and 1.0 gives 255.
            // Color.FromArgb throws for an alpha outside 0 to 255, so b must keep the product
            // inside that range.
            int num = (int)(b.Value * 255f);
            // Set whenever an opacity is supplied, even when it is 1.0 and the result is still
            // opaque.
            _hasAlpha = true;
            a.Entries[1] = Color.FromArgb(num, (int)a.Entries[1].R, (int)a.Entries[1].G, (int)a.Entries[1].B);
            // In mask mode entry 2 keeps alpha 0 rather than taking the fill opacity.
            if (!_isImageMask)
            {
                a.Entries[2] = Color.FromArgb(num, (int)a.Entries[2].R, (int)a.Entries[2].G, (int)a.Entries[2].B);
            }
        }
    }

    /// <summary>
    /// a holds one source byte per position and b receives one palette index per position. c is a
    /// bit mask that is consulted only in box mode. Both a and b are indexed up to GetHeight() - 1,
    /// so both must be at least that long.
    /// </summary>
    public override void CopyPixels(byte[] a, Span<byte> b, Span<byte> c)
    {
        // Box mode needs both the flag and a primary source; without either, every position is
        // written unconditionally.
        if (_drawBoxes && primarySource != null)
        {
            for (int i = 0; i < GetHeight(); i++)
            {
                // The scale changes only which mask bit is tested, not which a or b position is
                // used. For example, with scale 2.0 and _scanlineWidth 10, position 7 gives 14,
                // which is clamped to bit 9.
                int num = ((_horizontalScale == 1.0) ? i : Math.Min((int)((double)i * _horizontalScale), _scanlineWidth - 1));
                // When the bit is clear, b at this position keeps whatever value it already held.
                if (PixelSource.TestBit(num, c))
                {
                    // Any nonzero source byte selects OnePattern, and zero selects ZeroPattern.
                    byte[] array = ((a[i] != 0) ? OnePattern : ZeroPattern);
                    WritePixel(i, array, b);
                }
            }
            // Returning here stops the unmasked loop below from overwriting the positions the mask
            // skipped.
            return;
        }
        // Plain mode writes every position from 0 to GetHeight() - 1.
        for (int j = 0; j < GetHeight(); j++)
        {
            byte[] array2 = ((a[j] != 0) ? OnePattern : ZeroPattern);
            WritePixel(j, array2, b);
        }
    }

    /// <summary>
    /// Writes one palette index at position a from the first byte of pattern b. Only b[0] is read.
    /// </summary>
    private void WritePixel(int a, byte[] b, Span<byte> c)
    {
        // The +1 skips the transparent entry 0, so a pattern byte of 0 selects entry 1 and a
        // pattern byte of 1 selects entry 2.
        c[a] = (byte)(b[0] + 1);
        // Counts each pixel written through this method, whichever pattern was chosen.
        nonOpaqueCount++;
    }
}
/// <summary>
/// Supplies its entries through the CreateEntries override of the generic base, which takes this
/// class itself as the type argument.
/// </summary>
internal sealed class JapaneseLineBreakRules : RangeTableBase<JapaneseLineBreakRules>
{
    /// <summary>
    /// Entries are in ascending key order and cover every value from 65377 to 65478 with no gaps.
    /// Ninety-nine entries each cover one value, and one RangeValidator entry spans 65471 to 65473.
    /// Mapped entries carry a one-element target array; for example, 65377 maps to 46 and 65378
    /// maps to 12300. The two Disallowed entries, 65440 and the 65471 to 65473 range, have no
    /// target array.
    /// </summary>
    protected override ResolvedBinding[] CreateEntries()
    {
        // C# requires the declared size to equal the number of initializers, so adding or removing
        // an entry means changing 100 as well, or the code will not compile.
        return new ResolvedBinding[100]
        {
            new ResolvedBinding(new IndexComparer(65377), EntryFlags.Mapped, new int[1] { 46 }),
            new ResolvedBinding(new IndexComparer(65378), EntryFlags.Mapped, new int[1] { 12300 }),
            new ResolvedBinding(new IndexComparer(65379), EntryFlags.Mapped, new int[1] { 12301 }),
            new ResolvedBinding(new IndexComparer(65380), EntryFlags.Mapped, new int[1] { 12289 }),
            new ResolvedBinding(new IndexComparer(65381), EntryFlags.Mapped, new int[1] { 12539 }),
            new ResolvedBinding(new IndexComparer(65382), EntryFlags.Mapped, new int[1] { 12530 }),
            new ResolvedBinding(new IndexComparer(65383), EntryFlags.Mapped, new int[1] { 12449 }),
            new ResolvedBinding(new IndexComparer(65384), EntryFlags.Mapped, new int[1] { 12451 }),
            new ResolvedBinding(new IndexComparer(65385), EntryFlags.Mapped, new int[1] { 12453 }),
            new ResolvedBinding(new IndexComparer(65386), EntryFlags.Mapped, new int[1] { 12455 }),
            new ResolvedBinding(new IndexComparer(65387), EntryFlags.Mapped, new int[1] { 12457 }),
            new ResolvedBinding(new IndexComparer(65388), EntryFlags.Mapped, new int[1] { 12515 }),
            new ResolvedBinding(new IndexComparer(65389), EntryFlags.Mapped, new int[1] { 12517 }),
            new ResolvedBinding(new IndexComparer(65390), EntryFlags.Mapped, new int[1] { 12519 }),
            new ResolvedBinding(new IndexComparer(65391), EntryFlags.Mapped, new int[1] { 12483 }),
            new ResolvedBinding(new IndexComparer(65392), EntryFlags.Mapped, new int[1] { 12540 }),
            new ResolvedBinding(new IndexComparer(65393), EntryFlags.Mapped, new int[1] { 12450 }),
            new ResolvedBinding(new IndexComparer(65394), EntryFlags.Mapped, new int[1] { 12452 }),
            new ResolvedBinding(new IndexComparer(65395), EntryFlags.Mapped, new int[1] { 12454 }),
            new ResolvedBinding(new IndexComparer(65396), EntryFlags.Mapped, new int[1] { 12456 }),
            new ResolvedBinding(new IndexComparer(65397), EntryFlags.Mapped, new int[1] { 12458 }),
            new ResolvedBinding(new IndexComparer(65398), EntryFlags.Mapped, new int[1] { 12459 }),
            new ResolvedBinding(new IndexComparer(65399), EntryFlags.Mapped, new int[1] { 12461 }),
            new ResolvedBinding(new IndexComparer(65400), EntryFlags.Mapped, new int[1] { 12463 }),
            new ResolvedBinding(new IndexComparer(65401), EntryFlags.Mapped, new int[1] { 12465 }),
            new ResolvedBinding(new IndexComparer(65402), EntryFlags.Mapped, new int[1] { 12467 }),
            new ResolvedBinding(new IndexComparer(65403), EntryFlags.Mapped, new int[1] { 12469 }),
            new ResolvedBinding(new IndexComparer(65404), EntryFlags.Mapped, new int[1] { 12471 }),
            new ResolvedBinding(new IndexComparer(65405), EntryFlags.Mapped, new int[1] { 12473 }),
            new ResolvedBinding(new IndexComparer(65406), EntryFlags.Mapped, new int[1] { 12475 }),
            new ResolvedBinding(new IndexComparer(65407), EntryFlags.Mapped, new int[1] { 12477 }),
            new ResolvedBinding(new IndexComparer(65408), EntryFlags.Mapped, new int[1] { 12479 }),
            new ResolvedBinding(new IndexComparer(65409), EntryFlags.Mapped, new int[1] { 12481 }),
            new ResolvedBinding(new IndexComparer(65410), EntryFlags.Mapped, new int[1] { 12484 }),
            new ResolvedBinding(new IndexComparer(65411), EntryFlags.Mapped, new int[1] { 12486 }),
            new ResolvedBinding(new IndexComparer(65412), EntryFlags.Mapped, new int[1] { 12488 }),
            new ResolvedBinding(new IndexComparer(65413), EntryFlags.Mapped, new int[1] { 12490 }),
            new ResolvedBinding(new IndexComparer(65414), EntryFlags.Mapped, new int[1] { 12491 }),
            new ResolvedBinding(new IndexComparer(65415), EntryFlags.Mapped, new int[1] { 12492 }),
            new ResolvedBinding(new IndexComparer(65416), EntryFlags.Mapped, new int[1] { 12493 }),
            new ResolvedBinding(new IndexComparer(65417), EntryFlags.Mapped, new int[1] { 12494 }),
            new ResolvedBinding(new IndexComparer(65418), EntryFlags.Mapped, new int[1] { 12495 }),
            new ResolvedBinding(new IndexComparer(65419), EntryFlags.Mapped, new int[1] { 12498 }),
            new ResolvedBinding(new IndexComparer(65420), EntryFlags.Mapped, new int[1] { 12501 }),
            new ResolvedBinding(new IndexComparer(65421), EntryFlags.Mapped, new int[1] { 12504 }),
            new ResolvedBinding(new IndexComparer(65422), EntryFlags.Mapped, new int[1] { 12507 }),
            new ResolvedBinding(new IndexComparer(65423), EntryFlags.Mapped, new int[1] { 12510 }),
            new ResolvedBinding(new IndexComparer(65424), EntryFlags.Mapped, new int[1] { 12511 }),
            new ResolvedBinding(new IndexComparer(65425), EntryFlags.Mapped, new int[1] { 12512 }),
            new ResolvedBinding(new IndexComparer(65426), EntryFlags.Mapped, new int[1] { 12513 }),
            new ResolvedBinding(new IndexComparer(65427), EntryFlags.Mapped, new int[1] { 12514 }),
            new ResolvedBinding(new IndexComparer(65428), EntryFlags.Mapped, new int[1] { 12516 }),
            new ResolvedBinding(new IndexComparer(65429), EntryFlags.Mapped, new int[1] { 12518 }),
            new ResolvedBinding(new IndexComparer(65430), EntryFlags.Mapped, new int[1] { 12520 }),
            new ResolvedBinding(new IndexComparer(65431), EntryFlags.Mapped, new int[1] { 12521 }),
            new ResolvedBinding(new IndexComparer(65432), EntryFlags.Mapped, new int[1] { 12522 }),
            new ResolvedBinding(new IndexComparer(65433), EntryFlags.Mapped, new int[1] { 12523 }),
            new ResolvedBinding(new IndexComparer(65434), EntryFlags.Mapped, new int[1] { 12524 }),
            new ResolvedBinding(new IndexComparer(65435), EntryFlags.Mapped, new int[1] { 12525 }),
            new ResolvedBinding(new IndexComparer(65436), EntryFlags.Mapped, new int[1] { 12527 }),
            new ResolvedBinding(new IndexComparer(65437), EntryFlags.Mapped, new int[1] { 12531 }),
            new ResolvedBinding(new IndexComparer(65438), EntryFlags.Mapped, new int[1] { 12441 }),
            new ResolvedBinding(new IndexComparer(65439), EntryFlags.Mapped, new int[1] { 12442 }),
            new ResolvedBinding(new IndexComparer(65440), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(65441), EntryFlags.Mapped, new int[1] { 4352 }),
            new ResolvedBinding(new IndexComparer(65442), EntryFlags.Mapped, new int[1] { 4353 }),
            new ResolvedBinding(new IndexComparer(65443), EntryFlags.Mapped, new int[1] { 4522 }),
            new ResolvedBinding(new IndexComparer(65444), EntryFlags.Mapped, new int[1] { 4354 }),
            new ResolvedBinding(new IndexComparer(65445), EntryFlags.Mapped, new int[1] { 4524 }),
            new ResolvedBinding(new IndexComparer(65446), EntryFlags.Mapped, new int[1] { 4525 }),
            new ResolvedBinding(new IndexComparer(65447), EntryFlags.Mapped, new int[1] { 4355 }),
            new ResolvedBinding(new IndexComparer(65448), EntryFlags.Mapped, new int[1] { 4356 }),
            new ResolvedBinding(new IndexComparer(65449), EntryFlags.Mapped, new int[1] { 4357 }),
            new ResolvedBinding(new IndexComparer(65450), EntryFlags.Mapped, new int[1] { 4528 }),
            new ResolvedBinding(new IndexComparer(65451), EntryFlags.Mapped, new int[1] { 4529 }),
            new ResolvedBinding(new IndexComparer(65452), EntryFlags.Mapped, new int[1] { 4530 }),
            new ResolvedBinding(new IndexComparer(65453), EntryFlags.Mapped, new int[1] { 4531 }),
            new ResolvedBinding(new IndexComparer(65454), EntryFlags.Mapped, new int[1] { 4532 }),
            new ResolvedBinding(new IndexComparer(65455), EntryFlags.Mapped, new int[1] { 4533 }),
            new ResolvedBinding(new IndexComparer(65456), EntryFlags.Mapped, new int[1] { 4378 }),
            new ResolvedBinding(new IndexComparer(65457), EntryFlags.Mapped, new int[1] { 4358 }),
            new ResolvedBinding(new IndexComparer(65458), EntryFlags.Mapped, new int[1] { 4359 }),
            new ResolvedBinding(new IndexComparer(65459), EntryFlags.Mapped, new int[1] { 4360 }),
            new ResolvedBinding(new IndexComparer(65460), EntryFlags.Mapped, new int[1] { 4385 }),
            new ResolvedBinding(new IndexComparer(65461), EntryFlags.Mapped, new int[1] { 4361 }),
            new ResolvedBinding(new IndexComparer(65462), EntryFlags.Mapped, new int[1] { 4362 }),
            new ResolvedBinding(new IndexComparer(65463), EntryFlags.Mapped, new int[1] { 4363 }),
            new ResolvedBinding(new IndexComparer(65464), EntryFlags.Mapped, new int[1] { 4364 }),
            new ResolvedBinding(new IndexComparer(65465), EntryFlags.Mapped, new int[1] { 4365 }),
            new ResolvedBinding(new IndexComparer(65466), EntryFlags.Mapped, new int[1] { 4366 }),
            new ResolvedBinding(new IndexComparer(65467), EntryFlags.Mapped, new int[1] { 4367 }),
            new ResolvedBinding(new IndexComparer(65468), EntryFlags.Mapped, new int[1] { 4368 }),
            new ResolvedBinding(new IndexComparer(65469), EntryFlags.Mapped, new int[1] { 4369 }),
            new ResolvedBinding(new IndexComparer(65470), EntryFlags.Mapped, new int[1] { 4370 }),
            new ResolvedBinding(new RangeValidator(65471, 65473), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(65474), EntryFlags.Mapped, new int[1] { 4449 }),
            new ResolvedBinding(new IndexComparer(65475), EntryFlags.Mapped, new int[1] { 4450 }),
            new ResolvedBinding(new IndexComparer(65476), EntryFlags.Mapped, new int[1] { 4451 }),
            new ResolvedBinding(new IndexComparer(65477), EntryFlags.Mapped, new int[1] { 4452 }),
            new ResolvedBinding(new IndexComparer(65478), EntryFlags.Mapped, new int[1] { 4453 })
        };
    }
}
