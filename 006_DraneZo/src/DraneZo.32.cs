/*
 * Composites layer pixels onto a backdrop by blend mode and opacity, and reads a byte stream of
 * two-letter commands, handing each one to a handler looked up by name. The abstract compositor
 * finds the visible layer for a pixel, blends it into the shared four-byte PixelBuffer, and then
 * writes that buffer to the output lock, in that order for each pixel. ScriptStreamReader splits
 * the stream at semicolons, at letters that start a new command, and at escape bytes; its
 * separator state ties the terminator-setting command to the label command. The remaining types
 * are an interned char value, a port-note attribute, a typed formatter adapter, and a context
 * holding a font catalog, data source and graphics state stack. Defining DEBUG here keeps the
 * Debug.Assert call in BlendPixel compiled into this file.
 */
#define DEBUG

using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

/// <summary>
/// Base for compositors whose ComposeRegion walks a pixel rectangle. Every helper call on one
/// instance shares PixelBuffer, so each pixel's blended bytes must go through WritePixels before
/// the next pixel is composed.
/// </summary>
internal abstract class LayerCompositor2
{
    protected LayerCompositor.BlendOptions options;
    protected LayerCompositor.LayerBitmapLock output;
    protected LayerCompositor.LayerBitmapLock[] Layers;
    /// <summary>
    /// Holds one pixel's result: bytes 0–2 are colour channels and byte 3 is alpha, matching the x
    /// * 4 + 3 alpha offset used by FindVisibleLayer.
    /// </summary>
    protected byte[] PixelBuffer = new byte[4];
    protected bool IsGroup;
    protected int Depth;
    protected BitmapData bitmapData;
    /// <summary>
    /// Layer opacity as a byte. The constructor overwrites it from options.Opacity, and both blend
    /// paths read it.
    /// </summary>
    private byte opacity = 255;
    /// <summary>
    /// Indexed by alpha in CombineAlpha, and only when alpha is below 255. Each entry is used as
    /// the fixed-point factor for ScaleByAlpha.
    /// </summary>
    private static uint[] reciprocalTable;

    protected LayerCompositor2(LayerCompositor.BlendOptions options, LayerCompositor.LayerBitmapLock output, LayerCompositor.LayerBitmapLock[] layers, bool isGroup, int depth, BitmapData bitmapData)
    {
        this.options = options;
        // Maps the 0–1 float opacity to a byte. The cast truncates, so 1.0 gives 255 and 0.5 gives
        // 127 (not 128).
        opacity = (byte)(this.options.Opacity * 255f);
        this.output = output;
        Layers = layers;
        IsGroup = isGroup;
        Depth = depth;
        this.bitmapData = bitmapData;
    }

    public abstract void ComposeRegion(int left, int top, int right, int bottom);

    /// <summary>
    /// Selects row y on the output lock before writing column x, because WritePixel addresses the
    /// row chosen last.
    /// </summary>
    protected void WritePixels(int x, int y)
    {
        output.SetRowIndex(y);
        output.WritePixel(x, PixelBuffer);
    }

    /// <summary>
    /// When disabled, this does nothing. When enabled, it only asks the output lock to prefetch the
    /// row.
    /// </summary>
    protected void ApplyMask(bool enabled, int row)
    {
        if (enabled)
        {
            output.Prefetch(row);
        }
    }

    /// <summary>
    /// The layer's current row, chosen earlier by SetRowIndex (FindVisibleLayer does this), becomes
    /// the backdrop at offset, and destination at x becomes the source. BlendPixelTranslucent can
    /// rewrite destination's alpha byte in place.
    /// </summary>
    protected unsafe void ComposePixel(int x, LayerCompositor.LayerBitmapLock layer, bool isEmpty, int offset, Span<byte> destination)
    {
        BlendPixelTranslucent(destination, x, layer.GetRowPointer(), isEmpty, offset, PixelBuffer);
    }

    /// <summary>
    /// Blends one pixel with colour terms that carry alpha. If the backdrop is empty, all four
    /// source bytes are scaled by opacity and nothing else happens. Otherwise, the mode function
    /// fills the colour channels, the backdrop is added in weighted by 1 − source alpha, and a
    /// second term is added when the backdrop is not fully opaque. Each sum is clamped to 255.
    /// </summary>
    internal unsafe void BlendPixel(Span<byte> source, int sourceIndex, byte* backdrop, bool isEmpty, int backdropIndex, byte[] result)
    {
        byte layerOpacity = opacity;
        if (isEmpty)
        {
            for (int i = 0; i < 4; i++)
            {
                result[i] = MultiplyChannel(source[sourceIndex + i], layerOpacity);
            }
            return;
        }
        // Opacity is applied by rewriting the caller's source bytes in place, so the blend
        // function and the later terms read the scaled values. At opacity 255 this is skipped
        // because MultiplyChannel(v, 255) returns v.
        if (layerOpacity != 255)
        {
            for (int i = 0; i < 4; i++)
            {
                source[sourceIndex + i] = MultiplyChannel(source[sourceIndex + i], layerOpacity);
            }
        }
        // Alpha is set to 255 before dispatch. The mode functions receive result and fill its
        // channels; only the colour bytes 0–2 are summed afterwards.
        result[3] = 255;
        // Chooses the colour function by options.Mode. Any mode without its own case uses the same
        // function as Normal.
        switch (options.Mode)
        {
            case LayerCompositor.BlendMode2.Multiply:
                LayerCompositor.BlendMultiply(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Screen:
                LayerCompositor.BlendNegation(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Difference:
                LayerCompositor.BlendDifference(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Overlay:
                LayerCompositor.BlendReflect(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.ColorBurn:
                LayerCompositor.BlendColorBurn(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.ColorDodge:
                LayerCompositor.BlendColorDodgeAlt(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Darken:
                LayerCompositor.BlendDarken(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Exclusion:
                LayerCompositor.BlendExclusion(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.HardLight:
                LayerCompositor.BlendReflectSwapped(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Lighten:
                LayerCompositor.BlendLighten(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Normal:
                LayerCompositor.BlendDestinationIn(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.SoftLight:
                LayerCompositor.BlendSoftLight(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Hue:
                LayerCompositor.BlendSaturation(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Saturation:
                LayerCompositor.BlendHue(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Color:
                LayerCompositor.BlendColor(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Luminosity:
                LayerCompositor.BlendLuminosity(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            default:
                LayerCompositor.BlendDestinationIn(source, sourceIndex, backdrop, backdropIndex, result);
                break;
        }
        // Adds the source-over term. For example, with source alpha 255 the inverse is 0, so the
        // backdrop adds nothing. With source alpha 0 the whole backdrop channel is added.
        byte inverseSourceAlpha = (byte)(255 - source[sourceIndex + 3]);
        for (int i = 0; i < 3; i++)
        {
            int sum = result[i] + MultiplyChannel(backdrop[backdropIndex + i], inverseSourceAlpha);
            result[i] = (byte)Math.Min(sum, 255);
        }
        byte inverseBackdropAlpha = (byte)(255 - backdrop[backdropIndex + 3]);
        // A fully opaque backdrop (alpha 255) makes this weight 0, so the loop is skipped.
        if (inverseBackdropAlpha != 0)
        {
            for (int i = 0; i < 3; i++)
            {
                int sum = result[i] + MultiplyChannel((byte)(source[sourceIndex + i] + inverseSourceAlpha), inverseBackdropAlpha);
                // This assert stays active because of the DEBUG define at the top of the file. The
                // Math.Min on the next line still caps the stored byte at 255.
                Debug.Assert(sum < 256);
                result[i] = (byte)Math.Min(sum, 255);
            }
        }
    }

    /// <summary>
    /// Blends one pixel while keeping colour and alpha separate. An empty backdrop yields the
    /// source colour unchanged, with its alpha scaled by opacity. Otherwise, the alpha-aware mode
    /// function fills result. If the backdrop is not opaque, that result is then mixed by backdrop
    /// alpha with the source pre-composited over white.
    /// </summary>
    internal unsafe void BlendPixelTranslucent(Span<byte> source, int sourceIndex, byte* backdrop, bool isEmpty, int backdropIndex, byte[] result)
    {
        byte layerOpacity = opacity;
        if (isEmpty)
        {
            for (int i = 0; i < 3; i++)
            {
                result[i] = source[sourceIndex + i];
            }
            result[3] = MultiplyChannel(source[sourceIndex + 3], layerOpacity);
            return;
        }
        // Writes the opacity-scaled alpha back into the caller's span, so the mode function and
        // the lines below see the reduced alpha.
        source[sourceIndex + 3] = MultiplyChannel(source[sourceIndex + 3], layerOpacity);
        result[3] = 255;
        switch (options.Mode)
        {
            case LayerCompositor.BlendMode2.Multiply:
                LayerCompositor.BlendMultiplyAlpha(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Screen:
                LayerCompositor.BlendScreen(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Difference:
                LayerCompositor.BlendDifferenceAlpha(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Overlay:
                LayerCompositor.BlendHardLight(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.ColorBurn:
                LayerCompositor.BlendColorBurnAlpha(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.ColorDodge:
                LayerCompositor.BlendColorDodge(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Darken:
                LayerCompositor.BlendDarkenAlpha(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Exclusion:
                LayerCompositor.BlendXor(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.HardLight:
                LayerCompositor.BlendOverlayAlpha(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Lighten:
                LayerCompositor.BlendLightenAlpha(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Normal:
                LayerCompositor.BlendPixelWithAlpha(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.SoftLight:
                LayerCompositor.BlendSoftLightAlpha(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Hue:
                LayerCompositor.BlendSaturationAlpha(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Saturation:
                LayerCompositor.BlendHueAlpha(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Color:
                LayerCompositor.BlendColorAlpha(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            case LayerCompositor.BlendMode2.Luminosity:
                LayerCompositor.BlendLuminosityAlpha(source, sourceIndex, backdrop, backdropIndex, result);
                break;
            default:
                LayerCompositor.BlendPixelWithAlpha(source, sourceIndex, backdrop, backdropIndex, result);
                break;
        }
        byte backdropAlpha = backdrop[backdropIndex + 3];
        // A fully opaque backdrop keeps the mode function's result as it is. Only partly
        // transparent backdrops take the extra mix below.
        if (backdropAlpha != 255)
        {
            int inverseBackdropAlpha = 255 - backdropAlpha;
            byte sourceAlpha = source[sourceIndex + 3];
            int inverseSourceAlpha = 255 - sourceAlpha;
            for (int i = 0; i < 3; i++)
            {
                // Composites the source over white. For example, a black channel (0) with source
                // alpha 128 gives DivideBy255(0 + 255 * 127) = 127. Over a backdrop with alpha 0,
                // the next line then returns exactly that 127.
                byte composed = DivideBy255(source[sourceIndex + i] * sourceAlpha + 255 * inverseSourceAlpha);
                result[i] = DivideBy255(result[i] * backdropAlpha + composed * inverseBackdropAlpha);
            }
        }
    }

    /// <summary>
    /// Computes value * factor / 255, rounded, without a division. The +128 rounds, and adding
    /// product &gt;&gt; 8 corrects for dividing by 256 instead of 255. Example: 255 * 255 → 65153 →
    /// (65153 + 254) &gt;&gt; 8 = 255; 128 * 128 → 16512 → 64.
    /// </summary>
    public static byte MultiplyChannel(byte value, byte factor)
    {
        int product = value * factor + 128;
        return (byte)((product + (product >> 8)) >> 8);
    }

    /// <summary>
    /// Uses the same rounding trick as MultiplyChannel for a precomputed sum. The result fits a
    /// byte for inputs 0 to 65025 (255 * 255), which is the largest sum BlendPixelTranslucent
    /// forms.
    /// </summary>
    public static byte DivideBy255(int value)
    {
        int shifted = value + 128;
        return (byte)((shifted + (shifted >> 8)) >> 8);
    }

    /// <summary>
    /// Clamps to the byte range, so 300 becomes 255 and −5 becomes 0.
    /// </summary>
    internal static byte ClampToByte(int value)
    {
        if (value > 255)
        {
            return 255;
        }
        if (value < 0)
        {
            return 0;
        }
        return (byte)value;
    }

    /// <summary>
    /// Returns, in layer, the topmost layer that counts as visible at (x, y), with its row
    /// selected. isTransparent is false only when that layer's alpha byte at x is non-zero. If
    /// nothing qualifies, layer is null and isTransparent stays true.
    /// </summary>
    protected unsafe void FindVisibleLayer(int x, int y, out LayerCompositor.LayerBitmapLock layer, out bool isTransparent)
    {
        layer = null;
        isTransparent = true;
        // The last array entry is treated as the top of the stack, so Layers must not be empty; an
        // empty array makes this index throw.
        LayerCompositor.LayerBitmapLock topLayer = Layers[Layers.Length - 1];
        if (IsGroup)
        {
            // Group search runs from top to bottom and stops at the first layer it selects.
            for (int i = Layers.Length - 1; i >= 0; i--)
            {
                LayerCompositor.LayerBitmapLock current = Layers[i];
                if (current.layer.Properties != null)
                {
                    // A layer flagged opaque is taken without reading its pixel, but only while
                    // the blend opacity is exactly 1.
                    if (current.layer.Properties.IsOpaque() && options.Opacity == 1f)
                    {
                        current.SetRowIndex(y);
                        layer = current;
                    }
                    else if (ReferenceEquals(current, topLayer) && !topLayer.layer.Properties.IsIsolated() || !ReferenceEquals(current, topLayer))
                    {
                        current.SetRowIndex(y);
                        if (current.GetRowPointer()[x * 4 + 3] != 0)
                        {
                            layer = current;
                        }
                    }
                }
                else
                {
                    // A layer without Properties is taken as is, whatever its pixel alpha.
                    current.SetRowIndex(y);
                    layer = current;
                }
                if (layer != null)
                {
                    // The selected layer ends the search either way. A zero alpha here leaves
                    // isTransparent true, so the check after the loop runs again on the same
                    // pixel.
                    if (current.GetRowPointer()[x * 4 + 3] == 0)
                    {
                        break;
                    }
                    isTransparent = false;
                    break;
                }
            }
        }
        else
        {
            layer = topLayer;
        }
        // In the non-group path, the top layer is always chosen, and this is the only alpha test
        // that clears isTransparent.
        if (layer != null && isTransparent)
        {
            layer.SetRowIndex(y);
            if (layer.GetRowPointer()[x * 4 + 3] != 0)
            {
                isTransparent = false;
            }
        }
    }

    /// <summary>
    /// Treats value as a fixed-point factor with 24 fraction bits and rounds via + 2^23. For
    /// example, value 1 &lt;&lt; 24 with alpha 200 gives (200 &lt;&lt; 24 + 2^23) &gt;&gt; 24 =
    /// 200.
    /// </summary>
    public static byte ScaleByAlpha(uint value, byte alpha)
    {
        return (byte)((value * alpha + 8388608u) >> 24);
    }

    /// <summary>
    /// Alpha 255 returns value untouched and skips the table. Any other alpha multiplies value by
    /// reciprocalTable[alpha] through ScaleByAlpha.
    /// </summary>
    public static byte CombineAlpha(byte alpha, byte value)
    {
        if (alpha == 255)
        {
            return value;
        }
        return ScaleByAlpha(reciprocalTable[alpha], value);
    }
}

/// <summary>
/// Immutable wrapper for one char. Equals and GetHashCode look only at the char, so any two
/// instances holding the same char compare equal and hash alike.
/// </summary>
internal sealed class CachedChar : Value2
{
    private static PermissionGate cache = new PermissionGate();

    private readonly char value;

    private CachedChar(char value)
    {
        this.value = value;
    }

    public static CachedChar Intern(char value)
    {
        // Builds a fresh instance, passes it to the shared static cache's Filter, and casts what
        // Filter returns back to CachedChar.
        return (CachedChar)cache.Filter(new CachedChar(value));
    }

    public override object ToObject()
    {
        return value;
    }

    public override char ToChar()
    {
        return value;
    }

    public override string AsString()
    {
        return value.ToString();
    }

    public override bool Equals(object obj)
    {
        CachedChar other = obj as CachedChar;
        if (other == null)
        {
            return false;
        }
        return value == other.value;
    }

    public override int GetHashCode()
    {
        // Returns the char's code point, for example 'A' → 65.
        return value;
    }

    /// <summary>
    /// Resolves a value from only the first character of text and ignores the rest. Empty text
    /// throws IndexOutOfRangeException, and null throws NullReferenceException.
    /// </summary>
    internal sealed class Factory2 : ResolverNode
    {
        public override Value2 ResolveTarget(ParseContext context, string text, TreeNodeBase node)
        {
            return Intern(text[0]);
        }
    }
}

/// <summary>
/// Attribute for any target, allowed once per target and inherited. It stores a note string that
/// Note2 reads and replaces.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
[PortingNoteAttribute4("Autoporter attribute - not needed in java.")]
internal sealed class JavaPortNoteAttribute : Attribute
{
    private string note;

    public JavaPortNoteAttribute(string note)
    {
        this.note = note;
    }

    public string Note2
    {
        get { return note; }
        set { note = value; }
    }
}

/// <summary>
/// Parses a byte stream of two-letter command mnemonics with parameters, using separators, escape
/// sequences and a registry of handler types. Three mnemonics, LB, DT and PE, read their own
/// parameter text. Every other command goes to HandleCommand, which creates a handler by name and
/// executes it.
/// </summary>
internal sealed class ScriptStreamReader : ResourceLoader9
{
    /// <summary>
    /// Written by ReadTerminator. ReadLabel stops at its separator character, and HandleCommand
    /// gives each TerminatedText handler a clone of it.
    /// </summary>
    private SeparatorSpec separator;

    public ScriptStreamReader()
    {
        // Both constructors call Initialize, so separator exists before any ReadBlock.
        Initialize();
    }

    public ScriptStreamReader(DocumentLoader2 loader) : base(loader)
    {
        Initialize();
    }

    private void Initialize()
    {
        separator = new SeparatorSpec();
    }

    public override bool ReadBlock(int current, Stream stream)
    {
        bool commandHandled = false;
        StringBuilder command = new StringBuilder();
        try
        {
            char first;
            do
            {
                first = (char)stream.ReadByte();
            }
            while (char.IsWhiteSpace(first));
            command.Append(first);
            // Records the position just after the first character, so an escape can rewind to the
            // byte that follows the ESC.
            long position = stream.Position;
            command.Append((char)stream.ReadByte());
            if (!char.IsLetter(command[0]) || !char.IsLetter(command[1]))
            {
                // A non-letter start is accepted only when it is ESC (27), and processing
                // continues if the escape is not recognised. Any other non-letter pair throws
                // StringValue4 carrying the two characters.
                if (command[0] == 27)
                {
                    stream.Seek(position, SeekOrigin.Begin);
                    if (ProcessEscape(stream))
                    {
                        return true;
                    }
                }
                else
                {
                    throw new StringValue4(new string(new[] { command[0], command[1] }));
                }
            }
            while (current != -1)
            {
                int next;
                do
                {
                    next = stream.ReadByte();
                }
                while (next != -1 && char.IsWhiteSpace((char)next));
                current = next;
                if (command.Length > 1)
                {
                    // A letter straight after a complete command ends that command, except for the
                    // two names that ReadEncodedPolyline and ReadLabel dispatch under. The letter
                    // is pushed back with Seek(−1), and current becomes ';' so the branch below
                    // dispatches the command.
                    if (char.IsLetter((char)current)
                        && !command.ToString().Equals(StringDecoder2.GetString(1581197174))
                        && !command.ToString().Equals(StringDecoder2.GetString(1581196416)))
                    {
                        stream.Seek(-1L, SeekOrigin.Current);
                        current = ';';
                    }
                }
                if (command.Length == 0)
                {
                    if (current == 27 && ProcessEscape(stream))
                    {
                        break;
                    }
                }
                else if (command.Length == 1)
                {
                    // HandleCommand ignores strings shorter than two characters, so for a lone
                    // space, tab, ';' or digit this mostly marks it for discard. The buffer then
                    // restarts with current.
                    if ((char.IsLetter((char)current) || current == 27)
                        && (command[0] == ' ' || command[0] == '\t' || command[0] == ';' || char.IsDigit(command[0])))
                    {
                        HandleCommand(command.ToString(), stream);
                        commandHandled = true;
                        if (current == 27 && ProcessEscape(stream))
                        {
                            break;
                        }
                    }
                }
                else
                {
                    if (current == 27)
                    {
                        HandleCommand(command.ToString(), stream);
                        commandHandled = true;
                        if (ProcessEscape(stream))
                        {
                            break;
                        }
                    }
                    // For LB, DT and PE, current is already the first parameter byte. The special
                    // readers consume up to their terminator, and the buffer is cleared without
                    // appending anything.
                    if ((command[0] == 'L' || command[0] == 'l') && (command[1] == 'B' || command[1] == 'b'))
                    {
                        ReadLabel(current, stream);
                        command = new StringBuilder();
                        continue;
                    }
                    if ((command[0] == 'D' || command[0] == 'd') && (command[1] == 'T' || command[1] == 't'))
                    {
                        ReadTerminator(current, stream);
                        command = new StringBuilder();
                        continue;
                    }
                    if ((command[0] == 'P' || command[0] == 'p') && (command[1] == 'E' || command[1] == 'e'))
                    {
                        ReadEncodedPolyline(current, stream);
                        command = new StringBuilder();
                        continue;
                    }
                    // Two letters followed by a letter mark the command as handled, except for the
                    // name registered to CharacterToken. The buffer then restarts with that
                    // letter.
                    if (char.IsLetter((char)current) && char.IsLetter(command[0]) && char.IsLetter(command[1])
                        && !command.ToString().Equals(StringDecoder2.GetString(1581196890)))
                    {
                        HandleCommand(command.ToString(), stream);
                        commandHandled = true;
                    }
                    else if (current == ';')
                    {
                        HandleCommand(command.ToString(), stream);
                        command = new StringBuilder();
                        continue;
                    }
                }
                if (commandHandled)
                {
                    command = new StringBuilder();
                    command.Append((char)current);
                    commandHandled = false;
                }
                else
                {
                    command.Append((char)current);
                }
            }
        }
        catch (IOException exception)
        {
            HandleError(exception);
        }
        catch (UnauthorizedAccessException exception)
        {
            HandleError(exception);
        }
        return true;
    }

    private void HandleCommand(string command, Stream stream)
    {
        if (command.Length < 2)
        {
            return;
        }
        // The handler name is the first two characters, and the full string, parameters included,
        // still goes to Execute. Escape commands starting with '%' are named by a fixed prefix
        // plus their last character; for "%1A" that character is 'A'.
        string name = command.Substring(0, 2);
        if (command[0] == '%')
        {
            name = string.Concat(StringDecoder2.GetString(1580711229), command.Substring(command.Length - 1));
        }
        IBinaryData handler = CreateHandler(name);
        // For the name registered to TerminatedText, the case-insensitive match casts the handler
        // to TerminatedText before the null check below, and attaches a clone of the current
        // separator.
        if (name.ToUpper().Equals(StringDecoder2.GetString(1581196416).ToUpper()))
        {
            ((TerminatedText)handler).SetTerminator(separator.Clone());
        }
        if (handler != null)
        {
            Execute(handler, command, stream);
        }
    }

    /// <summary>
    /// Collects label text from current up to the separator character or end of stream. The
    /// separator byte is consumed and not kept. If current is already the separator, the label text
    /// is empty.
    /// </summary>
    private void ReadLabel(int current, Stream stream)
    {
        StringBuilder text = new StringBuilder();
        if (current != separator.GetSeparator() && current != -1)
        {
            text.Append((char)current);
            while (true)
            {
                current = stream.ReadByte();
                if (current == separator.GetSeparator() || current == -1)
                {
                    break;
                }
                text.Append((char)current);
            }
        }
        HandleCommand(StringDecoder2.GetString(1581196416) + text.ToString(), stream);
    }

    /// <summary>
    /// Collects text up to ';' and hands it to separator.Parse, which changes how later labels end.
    /// A ';' at once gives Parse an empty string.
    /// </summary>
    private void ReadTerminator(int current, Stream stream)
    {
        StringBuilder text = new StringBuilder();
        if (current != ';')
        {
            while (true)
            {
                text.Append((char)current);
                current = stream.ReadByte();
                if (current == ';' || current == -1)
                {
                    break;
                }
            }
        }
        separator.Parse(text.ToString());
    }

    /// <summary>
    /// Collects text up to ';' or end of stream, dropping the ';', and dispatches it under the name
    /// registered to TextNode4.
    /// </summary>
    private void ReadEncodedPolyline(int current, Stream stream)
    {
        StringBuilder text = new StringBuilder();
        if (current != ';')
        {
            text.Append((char)current);
            while (true)
            {
                current = stream.ReadByte();
                if (current == ';' || current == -1)
                {
                    break;
                }
                text.Append((char)current);
            }
        }
        HandleCommand(StringDecoder2.GetString(1581197174) + text.ToString(), stream);
    }

    /// <summary>
    /// Expects the stream just past an ESC byte and recognises '%', then '0' or '1', then 'A' or
    /// 'B'. It returns true only for those forms; bytes read on the way to a false result stay
    /// consumed.
    /// </summary>
    private bool ProcessEscape(Stream stream)
    {
        bool handled = false;
        StringBuilder text = new StringBuilder();
        long start = stream.Position;
        int value = stream.ReadByte();
        if (value == '%')
        {
            text.Append((char)value);
            value = stream.ReadByte();
            if (value == '0' || value == '1')
            {
                text.Append((char)value);
                if ((value = stream.ReadByte()) == 'A')
                {
                    text.Append((char)value);
                    handled = true;
                    // Dispatches "%0A" or "%1A" as read. HandleCommand maps the '%' form to its
                    // prefixed name.
                    HandleCommand(text.ToString(), stream);
                }
                else if (value == 'B')
                {
                    HandleCommand(StringDecoder2.GetString(1581201719), stream);
                    // start − 1 is the ESC byte itself, so the stream is left with the whole
                    // escape unread for the next read after this fixed command runs.
                    stream.Seek(start - 1L, SeekOrigin.Begin);
                    handled = true;
                }
            }
        }
        return handled;
    }

    /// <summary>
    /// Fills typeRegistry with name-to-type pairs, and CreateHandler receives these names. Several
    /// names are also compared directly in ReadBlock and HandleCommand, such as those registered to
    /// TextNode4, TerminatedText and CharacterToken.
    /// </summary>
    internal override void RegisterTypes()
    {
        typeRegistry.Add(StringDecoder2.GetString(1580396083), typeof(NullHandler));
        typeRegistry.Add(StringDecoder2.GetString(1581196483), typeof(FloatArrayValue2));
        typeRegistry.Add(StringDecoder2.GetString(1581196506), typeof(FloatSeries));
        typeRegistry.Add(StringDecoder2.GetString(1581196525), typeof(FloatArrayValue3));
        typeRegistry.Add(StringDecoder2.GetString(1581197302), typeof(NumberedToken3));
        typeRegistry.Add(StringDecoder2.GetString(1581197187), typeof(PathData2));
        typeRegistry.Add(StringDecoder2.GetString(1580384822), typeof(Vector4Data));
        typeRegistry.Add(StringDecoder2.GetString(1581196711), typeof(ViewBoxValue));
        typeRegistry.Add(StringDecoder2.GetString(1580446593), typeof(BoundingBox4));
        typeRegistry.Add(StringDecoder2.GetString(1581196734), typeof(RectangleValue));
        typeRegistry.Add(StringDecoder2.GetString(1581196721), typeof(CommandValue));
        typeRegistry.Add(StringDecoder2.GetString(1580393611), typeof(FloatArrayProperty));
        typeRegistry.Add(StringDecoder2.GetString(1581196355), typeof(FloatPair));
        typeRegistry.Add(StringDecoder2.GetString(1581196470), typeof(FloatArrayBlock));
        typeRegistry.Add(StringDecoder2.GetString(1581197129), typeof(FloatVector));
        typeRegistry.Add(StringDecoder2.GetString(1581197147), typeof(NumericArrayValue));
        typeRegistry.Add(StringDecoder2.GetString(1581197138), typeof(FloatArrayValue));
        typeRegistry.Add(StringDecoder2.GetString(1581197174), typeof(TextNode4));
        typeRegistry.Add(StringDecoder2.GetString(1581196397), typeof(EmptyTemplate));
        typeRegistry.Add(StringDecoder2.GetString(1581196414), typeof(FloatPair2));
        typeRegistry.Add(StringDecoder2.GetString(1581196401), typeof(FloatRange));
        typeRegistry.Add(StringDecoder2.GetString(1581196296), typeof(Point42));
        typeRegistry.Add(StringDecoder2.GetString(1581196291), typeof(ModeSetting3));
        typeRegistry.Add(StringDecoder2.GetString(1581196314), typeof(Offset));
        typeRegistry.Add(StringDecoder2.GetString(1581196333), typeof(FloatPairAttribute));
        typeRegistry.Add(StringDecoder2.GetString(1581196351), typeof(SpacingSpec));
        typeRegistry.Add(StringDecoder2.GetString(1581197157), typeof(DigitCommand));
        typeRegistry.Add(StringDecoder2.GetString(1581196890), typeof(CharacterToken));
        typeRegistry.Add(StringDecoder2.GetString(1581196716), typeof(Vector2Data));
        typeRegistry.Add(StringDecoder2.GetString(1581196324), typeof(SlotData));
        typeRegistry.Add(StringDecoder2.GetString(1581196434), typeof(ShapeStyle));
        typeRegistry.Add(StringDecoder2.GetString(1580355077), typeof(PatternSetCommand));
        typeRegistry.Add(StringDecoder2.GetString(1581196453), typeof(LineColumnSpec));
        typeRegistry.Add(StringDecoder2.GetString(1581197120), typeof(ClampSpec));
        typeRegistry.Add(StringDecoder2.GetString(1581197059), typeof(BitmapCommand));
        typeRegistry.Add(StringDecoder2.GetString(1581197229), typeof(VersionedProperty));
        typeRegistry.Add(StringDecoder2.GetString(1580449318), typeof(IndexOperand));
        typeRegistry.Add(StringDecoder2.GetString(1580442423), typeof(Equalizer));
        typeRegistry.Add(StringDecoder2.GetString(1581196921), typeof(IndexedItem10));
        typeRegistry.Add(StringDecoder2.GetString(1581196680), typeof(FloatPairSetting));
        typeRegistry.Add(StringDecoder2.GetString(1581196693), typeof(NullLabel));
        typeRegistry.Add(StringDecoder2.GetString(1581196360), typeof(PositionTracker));
        typeRegistry.Add(StringDecoder2.GetString(1581196516), typeof(CoordinatePair3));
        typeRegistry.Add(StringDecoder2.GetString(1581196543), typeof(ModeOption));
        typeRegistry.Add(StringDecoder2.GetString(1581196534), typeof(OffsetPair));
        typeRegistry.Add(StringDecoder2.GetString(1581196425), typeof(PointValue));
        typeRegistry.Add(StringDecoder2.GetString(1581196416), typeof(TerminatedText));
        typeRegistry.Add(StringDecoder2.GetString(1581196443), typeof(IntegerValue2));
        typeRegistry.Add(StringDecoder2.GetString(1580441815), typeof(SeparatorSpec));
        typeRegistry.Add(StringDecoder2.GetString(1581197311), typeof(RelativeSize));
        typeRegistry.Add(StringDecoder2.GetString(1581197210), typeof(StatementNode));
        typeRegistry.Add(StringDecoder2.GetString(1581197246), typeof(OperatorToken2));
        typeRegistry.Add(StringDecoder2.GetString(1581197233), typeof(LineCommand));
        typeRegistry.Add(StringDecoder2.GetString(1581196872), typeof(SemicolonSeparator));
        typeRegistry.Add(StringDecoder2.GetString(1581196867), typeof(LabeledToken));
        typeRegistry.Add(StringDecoder2.GetString(1581196378), typeof(ColorTransform));
        typeRegistry.Add(StringDecoder2.GetString(1580472762), typeof(TaskCountOption));
        typeRegistry.Add(StringDecoder2.GetString(1580394770), typeof(LayoutParams));
        typeRegistry.Add(StringDecoder2.GetString(1581200884), typeof(ParityToken));
    }
}

/// <summary>
/// Bridges the untyped formatter interface to the typed one. The object overload casts to T, so a
/// value of another type throws InvalidCastException, and null throws when T is a value type.
/// </summary>
internal abstract class TypedHandler<T> : IGenericFormatter<T>, IFormatter2
{
    public abstract string Format(T value, TextState2 state);

    public string Format(object value, TextState2 state)
    {
        return Format((T)value, state);
    }
}

/// <summary>
/// Bundles a data source, a font catalog and a graphics state stack that the context owns. Chaining
/// to this() ensures both constructors create the stack. The parameterless one leaves source and
/// catalog null.
/// </summary>
internal sealed class ProcessingContext
{
    private readonly IFontCatalog fontCatalog;
    private readonly DataSource dataSource;
    private readonly GraphicsStateStack stateStack;

    public ProcessingContext(DataSource dataSource, IFontCatalog fontCatalog) : this()
    {
        this.dataSource = dataSource;
        this.fontCatalog = fontCatalog;
    }

    public ProcessingContext()
    {
        stateStack = new GraphicsStateStack();
    }

    public GraphicsStateStack GetBuffer()
    {
        return stateStack;
    }

    public DataSource GetSource()
    {
        return dataSource;
    }

    public IFontCatalog GetWriter()
    {
        return fontCatalog;
    }

    /// <summary>
    /// Reads the length from the state on top of the stack, so a state must have been pushed before
    /// this is called.
    /// </summary>
    public double GetLength()
    {
        return GetBuffer().PeekState().GetLength();
    }
}
