/*
 * Wraps System.Drawing colors, carries parse diagnostics, and builds encryption parameters from
 * passwords. DrawingColor holds one Color value: its named-color factories, component and HSL
 * getters, packing, equality and hashing all go straight to that inner Color. DiagnosticMessage is
 * a ParseException carrying a message and two integer positions, and RecordContext pairs a
 * Transport with one replaceable pending BinaryRecord. HandshakeBuilder draws a random 32-byte
 * value at construction, then writes fixed parameter entries and, from the passwords, salted
 * digests, wrapped copies of that value and an encrypted 16-byte block. The user digest must exist
 * before the owner values are computed, since they read it; FlagHolder2 reports a fixed flag.
 */
using System;
using System.Drawing;

/// <summary>
/// Value type whose only state is one Color, so copying a DrawingColor copies the color, and
/// default(DrawingColor) equals Empty.
/// </summary>
internal struct DrawingColor

{

	private Color color;

	internal DrawingColor(Color value)
	{
		color = value;
	}

	/// <summary>
	/// Wraps default(Color), so IsEmpty() is true for it and all four components are zero; a color
	/// built with FromArgb(0, 0, 0, 0) is still not equal to it, because Color equality also
	/// compares whether the color was given by value or by name.
	/// </summary>
	public static readonly DrawingColor Empty = new DrawingColor(default(Color));

	internal Color ToColor()
	{
		return color;
	}

	/// <summary>
	/// Each factory builds a new wrapper around the matching Color property; these are methods, so
	/// callers write DrawingColor.Red(), not DrawingColor.Red. Transparent is the one named color
	/// here with alpha 0.
	/// </summary>
	public static DrawingColor Transparent()
	{
		return new DrawingColor(Color.Transparent);
	}

	public static DrawingColor AliceBlue()
	{
		return new DrawingColor(Color.AliceBlue);
	}

	public static DrawingColor AntiqueWhite()
	{
		return new DrawingColor(Color.AntiqueWhite);
	}

	public static DrawingColor Aqua()
	{
		return new DrawingColor(Color.Aqua);
	}

	public static DrawingColor Aquamarine()
	{
		return new DrawingColor(Color.Aquamarine);
	}

	public static DrawingColor Azure()
	{
		return new DrawingColor(Color.Azure);
	}

	public static DrawingColor Beige()
	{
		return new DrawingColor(Color.Beige);
	}

	public static DrawingColor Bisque()
	{
		return new DrawingColor(Color.Bisque);
	}

	public static DrawingColor Black()
	{
		return new DrawingColor(Color.Black);
	}

	public static DrawingColor BlanchedAlmond()
	{
		return new DrawingColor(Color.BlanchedAlmond);
	}

	public static DrawingColor Blue()
	{
		return new DrawingColor(Color.Blue);
	}

	public static DrawingColor BlueViolet()
	{
		return new DrawingColor(Color.BlueViolet);
	}

	public static DrawingColor Brown()
	{
		return new DrawingColor(Color.Brown);
	}

	public static DrawingColor BurlyWood()
	{
		return new DrawingColor(Color.BurlyWood);
	}

	public static DrawingColor CadetBlue()
	{
		return new DrawingColor(Color.CadetBlue);
	}

	public static DrawingColor Chartreuse()
	{
		return new DrawingColor(Color.Chartreuse);
	}

	public static DrawingColor Chocolate()
	{
		return new DrawingColor(Color.Chocolate);
	}

	public static DrawingColor Coral()
	{
		return new DrawingColor(Color.Coral);
	}

	public static DrawingColor CornflowerBlue()
	{
		return new DrawingColor(Color.CornflowerBlue);
	}

	public static DrawingColor Cornsilk()
	{
		return new DrawingColor(Color.Cornsilk);
	}

	public static DrawingColor Crimson()
	{
		return new DrawingColor(Color.Crimson);
	}

	public static DrawingColor Cyan()
	{
		return new DrawingColor(Color.Cyan);
	}

	public static DrawingColor DarkBlue()
	{
		return new DrawingColor(Color.DarkBlue);
	}

	public static DrawingColor DarkCyan()
	{
		return new DrawingColor(Color.DarkCyan);
	}

	public static DrawingColor DarkGoldenrod()
	{
		return new DrawingColor(Color.DarkGoldenrod);
	}

	public static DrawingColor DarkGray()
	{
		return new DrawingColor(Color.DarkGray);
	}

	public static DrawingColor DarkGreen()
	{
		return new DrawingColor(Color.DarkGreen);
	}

	public static DrawingColor DarkKhaki()
	{
		return new DrawingColor(Color.DarkKhaki);
	}

	public static DrawingColor DarkMagenta()
	{
		return new DrawingColor(Color.DarkMagenta);
	}

	public static DrawingColor DarkOliveGreen()
	{
		return new DrawingColor(Color.DarkOliveGreen);
	}

	public static DrawingColor DarkOrange()
	{
		return new DrawingColor(Color.DarkOrange);
	}

	public static DrawingColor DarkOrchid()
	{
		return new DrawingColor(Color.DarkOrchid);
	}

	public static DrawingColor DarkRed()
	{
		return new DrawingColor(Color.DarkRed);
	}

	public static DrawingColor DarkSalmon()
	{
		return new DrawingColor(Color.DarkSalmon);
	}

	public static DrawingColor DarkSeaGreen()
	{
		return new DrawingColor(Color.DarkSeaGreen);
	}

	public static DrawingColor DarkSlateBlue()
	{
		return new DrawingColor(Color.DarkSlateBlue);
	}

	public static DrawingColor DarkSlateGray()
	{
		return new DrawingColor(Color.DarkSlateGray);
	}

	public static DrawingColor DarkTurquoise()
	{
		return new DrawingColor(Color.DarkTurquoise);
	}

	public static DrawingColor DarkViolet()
	{
		return new DrawingColor(Color.DarkViolet);
	}

	public static DrawingColor DeepPink()
	{
		return new DrawingColor(Color.DeepPink);
	}

	public static DrawingColor DeepSkyBlue()
	{
		return new DrawingColor(Color.DeepSkyBlue);
	}

	public static DrawingColor DimGray()
	{
		return new DrawingColor(Color.DimGray);
	}

	public static DrawingColor DodgerBlue()
	{
		return new DrawingColor(Color.DodgerBlue);
	}

	public static DrawingColor Firebrick()
	{
		return new DrawingColor(Color.Firebrick);
	}

	public static DrawingColor FloralWhite()
	{
		return new DrawingColor(Color.FloralWhite);
	}

	public static DrawingColor ForestGreen()
	{
		return new DrawingColor(Color.ForestGreen);
	}

	public static DrawingColor Fuchsia()
	{
		return new DrawingColor(Color.Fuchsia);
	}

	public static DrawingColor Gainsboro()
	{
		return new DrawingColor(Color.Gainsboro);
	}

	public static DrawingColor GhostWhite()
	{
		return new DrawingColor(Color.GhostWhite);
	}

	public static DrawingColor Gold()
	{
		return new DrawingColor(Color.Gold);
	}

	public static DrawingColor Goldenrod()
	{
		return new DrawingColor(Color.Goldenrod);
	}

	public static DrawingColor Gray()
	{
		return new DrawingColor(Color.Gray);
	}

	public static DrawingColor Green()
	{
		return new DrawingColor(Color.Green);
	}

	public static DrawingColor GreenYellow()
	{
		return new DrawingColor(Color.GreenYellow);
	}

	public static DrawingColor Honeydew()
	{
		return new DrawingColor(Color.Honeydew);
	}

	public static DrawingColor HotPink()
	{
		return new DrawingColor(Color.HotPink);
	}

	public static DrawingColor IndianRed()
	{
		return new DrawingColor(Color.IndianRed);
	}

	public static DrawingColor Indigo()
	{
		return new DrawingColor(Color.Indigo);
	}

	public static DrawingColor Ivory()
	{
		return new DrawingColor(Color.Ivory);
	}

	public static DrawingColor Khaki()
	{
		return new DrawingColor(Color.Khaki);
	}

	public static DrawingColor Lavender()
	{
		return new DrawingColor(Color.Lavender);
	}

	public static DrawingColor LavenderBlush()
	{
		return new DrawingColor(Color.LavenderBlush);
	}

	public static DrawingColor LawnGreen()
	{
		return new DrawingColor(Color.LawnGreen);
	}

	public static DrawingColor LemonChiffon()
	{
		return new DrawingColor(Color.LemonChiffon);
	}

	public static DrawingColor LightBlue()
	{
		return new DrawingColor(Color.LightBlue);
	}

	public static DrawingColor LightCoral()
	{
		return new DrawingColor(Color.LightCoral);
	}

	public static DrawingColor LightCyan()
	{
		return new DrawingColor(Color.LightCyan);
	}

	public static DrawingColor LightGoldenrodYellow()
	{
		return new DrawingColor(Color.LightGoldenrodYellow);
	}

	public static DrawingColor LightGreen()
	{
		return new DrawingColor(Color.LightGreen);
	}

	public static DrawingColor LightGray()
	{
		return new DrawingColor(Color.LightGray);
	}

	public static DrawingColor LightPink()
	{
		return new DrawingColor(Color.LightPink);
	}

	public static DrawingColor LightSalmon()
	{
		return new DrawingColor(Color.LightSalmon);
	}

	public static DrawingColor LightSeaGreen()
	{
		return new DrawingColor(Color.LightSeaGreen);
	}

	public static DrawingColor LightSkyBlue()
	{
		return new DrawingColor(Color.LightSkyBlue);
	}

	public static DrawingColor LightSlateGray()
	{
		return new DrawingColor(Color.LightSlateGray);
	}

	public static DrawingColor LightSteelBlue()
	{
		return new DrawingColor(Color.LightSteelBlue);
	}

	public static DrawingColor LightYellow()
	{
		return new DrawingColor(Color.LightYellow);
	}

	public static DrawingColor Lime()
	{
		return new DrawingColor(Color.Lime);
	}

	public static DrawingColor LimeGreen()
	{
		return new DrawingColor(Color.LimeGreen);
	}

	public static DrawingColor Linen()
	{
		return new DrawingColor(Color.Linen);
	}

	public static DrawingColor Magenta()
	{
		return new DrawingColor(Color.Magenta);
	}

	public static DrawingColor Maroon()
	{
		return new DrawingColor(Color.Maroon);
	}

	public static DrawingColor MediumAquamarine()
	{
		return new DrawingColor(Color.MediumAquamarine);
	}

	public static DrawingColor MediumBlue()
	{
		return new DrawingColor(Color.MediumBlue);
	}

	public static DrawingColor MediumOrchid()
	{
		return new DrawingColor(Color.MediumOrchid);
	}

	public static DrawingColor MediumPurple()
	{
		return new DrawingColor(Color.MediumPurple);
	}

	public static DrawingColor MediumSeaGreen()
	{
		return new DrawingColor(Color.MediumSeaGreen);
	}

	public static DrawingColor MediumSlateBlue()
	{
		return new DrawingColor(Color.MediumSlateBlue);
	}

	public static DrawingColor MediumSpringGreen()
	{
		return new DrawingColor(Color.MediumSpringGreen);
	}

	public static DrawingColor MediumTurquoise()
	{
		return new DrawingColor(Color.MediumTurquoise);
	}

	public static DrawingColor MediumVioletRed()
	{
		return new DrawingColor(Color.MediumVioletRed);
	}

	public static DrawingColor MidnightBlue()
	{
		return new DrawingColor(Color.MidnightBlue);
	}

	public static DrawingColor MintCream()
	{
		return new DrawingColor(Color.MintCream);
	}

	public static DrawingColor MistyRose()
	{
		return new DrawingColor(Color.MistyRose);
	}

	public static DrawingColor Moccasin()
	{
		return new DrawingColor(Color.Moccasin);
	}

	public static DrawingColor NavajoWhite()
	{
		return new DrawingColor(Color.NavajoWhite);
	}

	public static DrawingColor Navy()
	{
		return new DrawingColor(Color.Navy);
	}

	public static DrawingColor OldLace()
	{
		return new DrawingColor(Color.OldLace);
	}

	public static DrawingColor Olive()
	{
		return new DrawingColor(Color.Olive);
	}

	public static DrawingColor OliveDrab()
	{
		return new DrawingColor(Color.OliveDrab);
	}

	public static DrawingColor Orange()
	{
		return new DrawingColor(Color.Orange);
	}

	public static DrawingColor OrangeRed()
	{
		return new DrawingColor(Color.OrangeRed);
	}

	public static DrawingColor Orchid()
	{
		return new DrawingColor(Color.Orchid);
	}

	public static DrawingColor PaleGoldenrod()
	{
		return new DrawingColor(Color.PaleGoldenrod);
	}

	public static DrawingColor PaleGreen()
	{
		return new DrawingColor(Color.PaleGreen);
	}

	public static DrawingColor PaleTurquoise()
	{
		return new DrawingColor(Color.PaleTurquoise);
	}

	public static DrawingColor PaleVioletRed()
	{
		return new DrawingColor(Color.PaleVioletRed);
	}

	public static DrawingColor PapayaWhip()
	{
		return new DrawingColor(Color.PapayaWhip);
	}

	public static DrawingColor PeachPuff()
	{
		return new DrawingColor(Color.PeachPuff);
	}

	public static DrawingColor Peru()
	{
		return new DrawingColor(Color.Peru);
	}

	public static DrawingColor Pink()
	{
		return new DrawingColor(Color.Pink);
	}

	public static DrawingColor Plum()
	{
		return new DrawingColor(Color.Plum);
	}

	public static DrawingColor PowderBlue()
	{
		return new DrawingColor(Color.PowderBlue);
	}

	public static DrawingColor Purple()
	{
		return new DrawingColor(Color.Purple);
	}

	public static DrawingColor Red()
	{
		return new DrawingColor(Color.Red);
	}

	public static DrawingColor RosyBrown()
	{
		return new DrawingColor(Color.RosyBrown);
	}

	public static DrawingColor RoyalBlue()
	{
		return new DrawingColor(Color.RoyalBlue);
	}

	public static DrawingColor SaddleBrown()
	{
		return new DrawingColor(Color.SaddleBrown);
	}

	public static DrawingColor Salmon()
	{
		return new DrawingColor(Color.Salmon);
	}

	public static DrawingColor SandyBrown()
	{
		return new DrawingColor(Color.SandyBrown);
	}

	public static DrawingColor SeaGreen()
	{
		return new DrawingColor(Color.SeaGreen);
	}

	public static DrawingColor SeaShell()
	{
		return new DrawingColor(Color.SeaShell);
	}

	public static DrawingColor Sienna()
	{
		return new DrawingColor(Color.Sienna);
	}

	public static DrawingColor Silver()
	{
		return new DrawingColor(Color.Silver);
	}

	public static DrawingColor SkyBlue()
	{
		return new DrawingColor(Color.SkyBlue);
	}

	public static DrawingColor SlateBlue()
	{
		return new DrawingColor(Color.SlateBlue);
	}

	public static DrawingColor SlateGray()
	{
		return new DrawingColor(Color.SlateGray);
	}

	public static DrawingColor Snow()
	{
		return new DrawingColor(Color.Snow);
	}

	public static DrawingColor SpringGreen()
	{
		return new DrawingColor(Color.SpringGreen);
	}

	public static DrawingColor SteelBlue()
	{
		return new DrawingColor(Color.SteelBlue);
	}

	public static DrawingColor Tan()
	{
		return new DrawingColor(Color.Tan);
	}

	public static DrawingColor Teal()
	{
		return new DrawingColor(Color.Teal);
	}

	public static DrawingColor Thistle()
	{
		return new DrawingColor(Color.Thistle);
	}

	public static DrawingColor Tomato()
	{
		return new DrawingColor(Color.Tomato);
	}

	public static DrawingColor Turquoise()
	{
		return new DrawingColor(Color.Turquoise);
	}

	public static DrawingColor Violet()
	{
		return new DrawingColor(Color.Violet);
	}

	public static DrawingColor Wheat()
	{
		return new DrawingColor(Color.Wheat);
	}

	public static DrawingColor White()
	{
		return new DrawingColor(Color.White);
	}

	public static DrawingColor WhiteSmoke()
	{
		return new DrawingColor(Color.WhiteSmoke);
	}

	public static DrawingColor Yellow()
	{
		return new DrawingColor(Color.Yellow);
	}

	public static DrawingColor YellowGreen()
	{
		return new DrawingColor(Color.YellowGreen);
	}

	/// <summary>
	/// The four component getters return bytes in 0..255; for Orange() they give red 255, green
	/// 165, blue 0 and alpha 255.
	/// </summary>
	public byte RedComponent()
	{
		return color.R;
	}

	public byte GreenComponent()
	{
		return color.G;
	}

	public byte BlueComponent()
	{
		return color.B;
	}

	public byte AlphaComponent()
	{
		return color.A;
	}

	/// <summary>
	/// True only for a wrapper around default(Color), such as Empty, and not for colors whose ARGB
	/// value merely happens to be zero.
	/// </summary>
	public bool IsEmpty()
	{
		return color.IsEmpty;
	}

	/// <summary>
	/// True for the named factories and FromName, false for colors from the FromArgb overloads,
	/// even when their ARGB value matches a named color.
	/// </summary>
	public bool IsNamedColor()
	{
		return color.IsNamedColor;
	}

	public string ColorName()
	{
		return color.Name;
	}

	/// <summary>
	/// Unpacks 0xAARRGGBB: the top byte becomes alpha, so unchecked((int)0xFF0000FF) gives opaque
	/// blue and 0x000000FF gives fully transparent blue.
	/// </summary>
	public static DrawingColor FromArgb(int argb)
	{
		return new DrawingColor(Color.FromArgb(argb));
	}

	/// <summary>
	/// Color.FromArgb throws ArgumentException when any of the four values is outside 0..255;
	/// nothing here clamps them.
	/// </summary>
	public static DrawingColor FromArgb(int alpha, int red, int green, int blue)
	{
		return new DrawingColor(Color.FromArgb(alpha, red, green, blue));
	}

	/// <summary>
	/// Keeps the red, green and blue of baseColor and replaces only alpha, so WithAlpha(128, Red())
	/// gives ARGB 128, 255, 0, 0; the result is no longer a named color. Alpha outside 0..255
	/// throws.
	/// </summary>
	public static DrawingColor WithAlpha(int alpha, DrawingColor baseColor)
	{
		return new DrawingColor(Color.FromArgb(alpha, baseColor.ToColor()));
	}

	/// <summary>
	/// Alpha is fixed at 255, so FromArgb(0, 0, 255) equals FromArgb(255, 0, 0, 255) by value but
	/// not Blue(), which is named.
	/// </summary>
	public static DrawingColor FromArgb(int red, int green, int blue)
	{
		return new DrawingColor(Color.FromArgb(red, green, blue));
	}

	/// <summary>
	/// An unrecognised name does not throw; Color.FromName gives a color with the given name whose
	/// ARGB components are all zero.
	/// </summary>
	public static DrawingColor FromName(string name)
	{
		return new DrawingColor(Color.FromName(name));
	}

	/// <summary>
	/// The three HSL getters follow Color: hue in degrees from 0 up to 360, saturation and
	/// brightness from 0 to 1. Red() gives hue 0, saturation 1, brightness 0.5.
	/// </summary>
	public float GetBrightness()
	{
		return color.GetBrightness();
	}

	public float GetHue()
	{
		return color.GetHue();
	}

	public float GetSaturation()
	{
		return color.GetSaturation();
	}

	/// <summary>
	/// Packs back into 0xAARRGGBB as a signed int, so opaque colors come out negative: Red() gives
	/// unchecked((int)0xFFFF0000), which is -65536.
	/// </summary>
	public int ToArgb()
	{
		return color.ToArgb();
	}

	public override string ToString()
	{
		return color.ToString();
	}

	/// <summary>
	/// Compares the inner Colors with Color's operator, which looks at the name and kind as well as
	/// ARGB, so Red() == FromArgb(255, 0, 0) is false.
	/// </summary>
	public static bool operator ==(DrawingColor left, DrawingColor right)
	{
		return left.ToColor() == right.ToColor();
	}

	public static bool operator !=(DrawingColor left, DrawingColor right)
	{
		return !(left == right);
	}

	/// <summary>
	/// Returns the copy boxed as object; callers must unbox it back to DrawingColor.
	/// </summary>
	public object Clone()
	{
		return new DrawingColor(color);
	}

	/// <summary>
	/// Any non-DrawingColor, including a bare Color or null, compares unequal; otherwise the same
	/// rule as operator == applies.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (!(obj is DrawingColor))
		{
			return false;
		}
		DrawingColor other = (DrawingColor)obj;
		return color.Equals(other.ToColor());
	}

	/// <summary>
	/// Uses the inner Color's hash, so values that are equal under Equals hash alike.
	/// </summary>
	public override int GetHashCode()
	{
		return color.GetHashCode();
	}
}

/// <summary>
/// Exception for parse problems holding a message string and two integer positions; the cursor goes
/// to ParseException's constructor.
/// </summary>
internal sealed class DiagnosticMessage : ParseException
{
    public string Message;

    public int Index;

    public int Offset;

    public DiagnosticMessage(string message, int index, int offset, IBufferCursor cursor)
        : base(cursor)
    {
        Message = message;
        Index = index;
        Offset = offset;
    }

    public override string ToString()
    {
        // The rendered text depends on byig's runtime type: when it is an IIndexedCollection3 the
        // value from __nad3d2b4c3bd7d116b939d13d is cast to char and shown as a character,
        // otherwise it is concatenated as returned, as a number. Both branches put Message between
        // looked-up strings and end with the same suffix.
        if (byig is IIndexedCollection3)
        {
            return StringTable5.Lookup(-844754687) + (char)__nad3d2b4c3bd7d116b939d13d() + StringTable5.Lookup(-844754652) + Message + StringTable5.Lookup(-844754883);
        }
        return StringTable5.Lookup(-844754646) + __nad3d2b4c3bd7d116b939d13d() + StringTable5.Lookup(-844754482) + this.Message + StringTable5.Lookup(-844754883);
    }
}

/// <summary>
/// Single-slot holder tying one pending BinaryRecord to the Transport it was created with; the
/// owner cannot change after construction.
/// </summary>
internal sealed class RecordContext
{
    private readonly Transport owner;

    /// <summary>
    /// Starts as null, so GetPendingItem returns null until SetPendingItem is called; each set
    /// replaces the earlier item, and null may be stored to clear it.
    /// </summary>
    private BinaryRecord pendingItem;

    public RecordContext(Transport owner)
    {
        this.owner = owner;
        this.pendingItem = null;
    }

    public Transport GetOwner()
    {
        return this.owner;
    }

    public BinaryRecord GetPendingItem()
    {
        return this.pendingItem;
    }

    public void SetPendingItem(BinaryRecord item)
    {
        this.pendingItem = item;
    }
}

/// <summary>
/// Call order matters: the constructor fills dwzc, the password method then sets dwzg, dwzf, dwze
/// and dwzd in that order, and BuildHandshake encrypts a block with dwzc.
/// </summary>
internal class HandshakeBuilder : HandshakeBase
{
    internal HandshakeBuilder(EncryptionSettings settings)
        : base(settings)
    {
        // Fills dwzc with 32 random bytes once per instance; every key and the block built later
        // are wrapped or encrypted with this same value, so a new builder gives unrelated output.
        System.Security.Cryptography.RNGCryptoServiceProvider rNGCryptoServiceProvider = new System.Security.Cryptography.RNGCryptoServiceProvider();
        this.dwzc = new byte[32];
        rNGCryptoServiceProvider.GetBytes(this.dwzc);
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override int GetRecordVersion()
    {
        // Returns 5, the same number written by the first entry in WriteParameters.
        return 5;
    }

    /// <summary>
    /// Adds four top-level entries: the numbers 5 and 256, then two names that share one looked-up
    /// value. It then nests a dictionary under that same shared name as its key.
    /// </summary>
    protected override void WriteParameters(INamedNodeCollection parameters)
    {
        parameters.Add(StringTable5.Lookup(-844883851), (PdfObject)new PdfNumber(5.0));
        parameters.Add(StringTable5.Lookup(-844915297), (PdfObject)new PdfNumber(256.0));
        parameters.Add(StringTable5.Lookup(-844349707), (PdfObject)new PdfName(StringTable5.Lookup(-844351081)));
        parameters.Add(StringTable5.Lookup(-844349702), (PdfObject)new PdfName(StringTable5.Lookup(-844351081)));
        // The inner dictionary gets two name entries and the length 32, then is wrapped in a
        // second dictionary. Both dictionaries are built from this.dwyz.akmo().
        PdfDictionary value = new PdfDictionary(this.dwyz.akmo());
        value.Add(StringTable5.Lookup(-844350987), (PdfObject)new PdfName(StringTable5.Lookup(-844351099)));
        value.Add(StringTable5.Lookup(-844351703), (PdfObject)new PdfName(StringTable5.Lookup(-844349754)));
        value.Add(StringTable5.Lookup(-844915297), (PdfObject)new PdfNumber(32.0));
        PdfDictionary value2 = new PdfDictionary(this.dwyz.akmo());
        value2.Add(StringTable5.Lookup(-844351081), (PdfObject)value);
        parameters.Add(StringTable5.Lookup(-844202184), (PdfObject)value2);
    }

    protected override void __n65b878de6496f76deedaa636(string userPassword, string ownerPassword, INamedNodeCollection parameters)
    {
        // Passwords are cut to 127 UTF-16 chars before apbu encodes them. The encoded user
        // password is then cut to 127 bytes as well.
        if (userPassword.Length > 127)
        {
            userPassword = userPassword.Substring(0, 127);
        }
        byte[] userBytes = MathHelper.apbu(userPassword, true);
        if (userBytes.Length > 127)
        {
            System.Array.Resize(ref userBytes, 127);
        }
        // dwzg must be set before ComputeUserKey runs, since that method reads bytes 40..47 of
        // dwzg as its salt.
        this.dwzg = this.ComputeUserHash(userBytes);
        this.dwzf = this.ComputeUserKey(userBytes);
        parameters.Add(StringTable5.Lookup(-844351077), (PdfObject)PdfObjectFactory.fpxv(MathHelper.apbv(this.dwzf), this.dwyz.akmo()));
        if (ownerPassword.Length > 127)
        {
            ownerPassword = ownerPassword.Substring(0, 127);
        }
        // ComputeOwnerHash mixes in all 48 bytes of dwzg, so it has to follow the user steps
        // above.
        this.dwze = this.ComputeOwnerHash(MathHelper.apbu(ownerPassword, true));
        // Reads both dwze and dwzg, so it comes last of the four computed values.
        this.dwzd = this.ComputeOwnerKey(ownerPassword);
        parameters.Add(StringTable5.Lookup(-844882947), (PdfObject)PdfObjectFactory.fpxv(MathHelper.apbv(this.dwzd), this.dwyz.akmo()));
        // The block depends only on dwyz, dwzb and dwzc, not on either password; it is stored
        // under a third looked-up key.
        byte[] array = this.BuildHandshake();
        parameters.Add(StringTable5.Lookup(-844160903), (PdfObject)PdfObjectFactory.fpxv(MathHelper.apbv(array), this.dwyz.akmo()));
    }

    /// <summary>
    /// Lays out a 16-byte plaintext: four bytes from dwyz.akne(), four 0xFF bytes, one byte chosen
    /// by dwzb, three fixed bytes and four random bytes, then encrypts it with dwzc in CBC mode.
    /// </summary>
    protected byte[] BuildHandshake()
    {
        byte[] array = new byte[16];
        // Low byte first: if akne() returns 0x12345678, bytes 0..3 are 0x78, 0x56, 0x34, 0x12; a
        // negative value keeps its sign bits in byte 3.
        array[0] = (byte)this.dwyz.akne();
        array[1] = (byte)(this.dwyz.akne() >> 8);
        array[2] = (byte)(this.dwyz.akne() >> 16);
        array[3] = (byte)(this.dwyz.akne() >> 24);
        array[4] = byte.MaxValue;
        array[5] = byte.MaxValue;
        array[6] = byte.MaxValue;
        array[7] = byte.MaxValue;
        // 84 when dwzb is true, 70 when it is false.
        array[8] = (byte)((!this.dwzb) ? 70 : 84);
        array[9] = 97;
        array[10] = 100;
        array[11] = 98;
        // Bytes 12..15 come from SecureStringUtil.NextRandomInt rather than from the random source
        // the rest of the class uses.
        array[12] = (byte)SecureStringUtil.NextRandomInt(0, 255);
        array[13] = (byte)SecureStringUtil.NextRandomInt(0, 255);
        array[14] = (byte)SecureStringUtil.NextRandomInt(0, 255);
        array[15] = (byte)SecureStringUtil.NextRandomInt(0, 255);
        return AesCbcHelper.EncryptWithMode(array, null, this.dwzc, false, System.Security.Cryptography.CipherMode.CBC);
    }

    /// <summary>
    /// Returns 48 bytes: the first 32 bytes of dwza's digest, followed by all 16 fresh random salt
    /// bytes. Only salt bytes 0..7 go into the digest; bytes 8..15, at offsets 40..47, are the salt
    /// ComputeUserKey reads later.
    /// </summary>
    private byte[] ComputeUserHash(byte[] password)
    {
        byte[] array = new byte[48];
        dwza.Initialize();
        byte[] array3 = new byte[16];
        new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(array3);
        byte[] array4 = new byte[password.Length + 8];
        System.Array.Copy((System.Array)password, 0, (System.Array)array4, 0, password.Length);
        // Example: a 10-byte password makes an 18-byte input, password in bytes 0..9 and the first
        // 8 salt bytes in 10..17.
        System.Array.Copy((System.Array)array3, 0, (System.Array)array4, password.Length, 8);
        array4 = dwza.ComputeHash(array4);
        // dwza's digest must be at least 32 bytes long, or this copy throws.
        System.Array.Copy((System.Array)array4, 0, (System.Array)array, 0, 32);
        System.Array.Copy((System.Array)array3, 0, (System.Array)array, 32, 16);
        return array;
    }

    /// <summary>
    /// Same 48-byte layout as ComputeUserHash, but the digest input also ends with all of dwzg, so
    /// dwzg must already hold its 48 bytes.
    /// </summary>
    private byte[] ComputeOwnerHash(byte[] password)
    {
        dwza.Initialize();
        byte[] array = new byte[48];
        byte[] dst = array;
        byte[] array3 = new byte[16];
        new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(array3);
        // For a 10-byte password the input is 66 bytes: password at 0..9, salt at 10..17 and dwzg
        // at 18..65.
        byte[] array4 = new byte[password.Length + 8 + 48];
        System.Array.Copy((System.Array)password, 0, (System.Array)array4, 0, password.Length);
        System.Array.Copy((System.Array)array3, 0, (System.Array)array4, password.Length, 8);
        System.Array.Copy((System.Array)this.dwzg, 0, (System.Array)array4, password.Length + 8, 48);
        array4 = this.dwza.ComputeHash(array4);
        System.Array.Copy((System.Array)array4, 0, (System.Array)dst, 0, 32);
        System.Array.Copy((System.Array)array3, 0, (System.Array)dst, 32, 16);
        return array;
    }

    /// <summary>
    /// Hashes the password with the second salt half of dwzg, offsets 40..47, then passes dwzc with
    /// that digest to AesCbcHelper.Encrypt; the result is kept in dwzf.
    /// </summary>
    private byte[] ComputeUserKey(byte[] password)
    {
        byte[] array = new byte[password.Length + 8];
        System.Array.Copy((System.Array)password, 0, (System.Array)array, 0, password.Length);
        System.Array.Copy((System.Array)this.dwzg, 40, (System.Array)array, password.Length, 8);
        array = dwza.ComputeHash(array);
        return AesCbcHelper.Encrypt(this.dwzc, null, array, false);
    }

    /// <summary>
    /// Like ComputeUserKey, but the salt comes from dwze offsets 40..47 and all of dwzg follows it
    /// in the digest input, so both must already be set.
    /// </summary>
    private byte[] ComputeOwnerKey(byte[] password)
    {
        byte[] array = new byte[password.Length + 8 + 48];
        System.Array.Copy((System.Array)password, 0, (System.Array)array, 0, password.Length);
        System.Array.Copy((System.Array)this.dwze, 40, (System.Array)array, password.Length, 8);
        System.Array.Copy((System.Array)this.dwzg, 0, (System.Array)array, password.Length + 8, this.dwzg.Length);
        // Resets dwza before hashing; ComputeUserKey does not make this call.
        this.dwza.Initialize();
        array = dwza.ComputeHash(array);
        return AesCbcHelper.Encrypt(this.dwzc, null, array, false);
    }

    /// <summary>
    /// Encodes with MathHelper.apbu using the same true flag as the owner hash, so both owner
    /// values are derived from identical bytes.
    /// </summary>
    private byte[] ComputeOwnerKey(string password)
    {
        return this.ComputeOwnerKey(MathHelper.apbu(password, true));
    }
}

/// <summary>
/// IValidatable whose answer is fixed at construction: the private flag is set only in the
/// constructor, so IsValid returns that value on every call.
/// </summary>
internal sealed class FlagHolder2 : IValidatable
{
    private bool flag;

    public FlagHolder2(bool flag)
    {
        this.flag = flag;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsValid()
    {
        return this.flag;
    }
}
