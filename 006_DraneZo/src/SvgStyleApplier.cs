/*
 * Applies a node's style declarations and attributes to a GraphicsPath2. ApplyStyles splits the
 * style attribute into name:value pairs, then walks either the node's own attributes or those of a
 * parent with one particular name, and passes every pair to ApplyProperty. ApplyProperty either
 * writes into one RenderSettings7 shared by all pairs of that call or sets the path directly. Once
 * every pair is in, ApplyStyles turns the collected values into opacity, an outline StrokeStyle5
 * with dashes, caps and joins, and a default black paint. ParseColor, ParseScalar, ParseFloatList
 * and the cap and join parsers turn value strings into numbers and colors, while
 * CreateGradientBrush, BuildColorBlend and RenderGradientImage turn gradient stops into a radial
 * brush and then into a bitmap-backed ImageFill2 sized to the path bounds.
 */
#pragma warning disable 114

using System;
using System.Collections.Generic;

internal sealed partial class SvgStyleApplier
{
    /// <summary>
    /// Converts length strings to points; used for the outline width, the dash offset and every
    /// dash length.
    /// </summary>
    private readonly FontSizeResolver fontSizeResolver;
    private readonly TransformParser transformParser;
    private PathDrawer pathDrawer;
    /// <summary>
    /// Element names that get an opaque black paint at the end of ApplyStyles when no paint was
    /// produced; List.Contains matches them exactly and case-sensitively.
    /// </summary>
    private readonly List<string> defaultFillElements = new List<string>(new string[5] { StringDecoder2.GetString(1580455488), StringDecoder2.GetString(1580584386), StringDecoder2.GetString(1580453923), StringDecoder2.GetString(1580454141), StringDecoder2.GetString(1580374483) });
    /// <summary>
    /// Returned as is by GetNamedStyles, so every caller shares this one dictionary and sees each
    /// other's changes.
    /// </summary>
    private readonly Dictionary<string, TreeNode9> namedStyles = new Dictionary<string, TreeNode9>();
    
    
    /// <summary>
    /// Only stores the three collaborators; nothing is parsed or checked here.
    /// </summary>
    internal SvgStyleApplier(PathDrawer pathDrawer, FontSizeResolver fontSizeResolver, TransformParser transformParser)
    {
        this.fontSizeResolver = fontSizeResolver;
        this.transformParser = transformParser;
        this.pathDrawer = pathDrawer;
    }
    
    /// <summary>
    /// Separators that cut the style attribute into declarations; being static, the array and its
    /// contents are shared by every instance.
    /// </summary>
    internal static string[] ValueSeparators = new[] { StringDecoder2.GetString(1580697006), StringDecoder2.GetString(1580706482), StringDecoder2.GetString(1580706464), StringDecoder2.GetString(1580709212) };
    
    /// <summary>
    /// Gets the named styles
    /// </summary>
    /// <returns>Named styles by their key</returns>
    public Dictionary<string, TreeNode9> GetNamedStyles()
    {
        // Returns the live dictionary, not a copy.
        return this.namedStyles;
    }
    
    /// <summary>
    /// Applies the style declarations and attributes of a node to the given path
    /// </summary>
    /// <param name="g">Path to be styled</param>
    /// <param name="settings">Node holding the style attributes</param>
    /// <param name="fontSize">Font size used for converting lengths</param>
    /// <param name="imageData">Element specific data</param>
    internal void ApplyStyles(GraphicsPath2 g, TreeNode9 settings, System.Drawing.SizeF fontSize, StyledElement3 imageData)
    {
        RenderSettings7 imageSettings = default;
        // Any exception ends styling silently, and whatever was already set on the path before the
        // failure stays in place.
        try
        {
            // A fresh RenderSettings7 per call collects the values from every ApplyProperty call
            // below; later calls overwrite earlier ones, so an attribute wins over the same
            // property given in the style declarations.
            RenderSettings7 newSettings = new RenderSettings7();
            imageSettings = newSettings;
            if (settings.Attributes.ContainsKey(StringDecoder2.GetString(1580698838)))
            {
                // Empty entries are removed, so trailing or doubled separators give no empty
                // declarations.
                string[] parsedSettings = settings.Attributes[StringDecoder2.GetString(1580698838)].Split(ValueSeparators, StringSplitOptions.RemoveEmptyEntries);
                for (int k = 0; k < parsedSettings.Length; k++)
                {
                    // Each declaration has the format <NAME:VALUE>
                    string[] setting = parsedSettings[k].Split(':');
                    // A declaration without a colon is skipped.
                    if (setting.Length < 2)
                    {
                        continue;
                    }
                    // Only the first two parts are used, so a value holding another colon is cut
                    // there, e.g. "a:b:c" gives the value "b".
                    this.ApplyProperty(setting[0].Trim(), setting[1].Trim(), g, settings, fontSize, imageSettings, imageData);
                }
            }
            
            // Attributes taken from the parent node
            if ((settings.GetParent() != null) && settings.GetParent().Name == StringDecoder2.GetString(1580666699))
            {
                // When the parent has that name, its attributes are applied in place of the node's
                // own, and the node's own attributes are skipped entirely.
                foreach (var i in settings.GetParent().Attributes)
                {
                    this.ApplyProperty(i.Key.Trim(), i.Value.Trim(), g, settings, fontSize, imageSettings, imageData);
                }
            }
            else
            {
                // Keys and values are trimmed; names that match no case in ApplyProperty are
                // ignored there.
                foreach (var item in settings.Attributes)
                {
                    this.ApplyProperty(item.Key.Trim(), item.Value.Trim(), g, settings, fontSize, imageSettings, imageData);
                }
            }
            
            // Applying the opacity
            if (imageSettings.Opacity != 0)
            {
                // A nonzero opacity scales an existing stroke paint, and zero removes the paint in
                // the else branch.
                if (g.GetStrokePaint() != null)
                {
                    var gres = (g.GetStrokePaint() as SolidFillBrush);
                    if (gres != null)
                    {
                        // Only alpha is scaled, e.g. alpha 255 with opacity 0.4 gives 102 once the
                        // cast truncates.
                        gres.SetSource(new ColorValue9(((int)(gres.GetSource3().GetAlpha() * imageSettings.Opacity)), gres.GetSource3().GetRed(), gres.GetSource3().GetGreen(), gres.GetSource3().GetBlue()));
                    }
                    else
                    {
                        // Paints other than SolidFillBrush take the opacity as their scale
                        // instead.
                        g.GetStrokePaint().SetScale(imageSettings.Opacity);
                    }
                }
            }
            else
            {
                // Clearing the paint here also keeps the default black paint below from being
                // added, since that needs a nonzero opacity.
                g.SetStrokePaint(null);
            }
            
            // Setting the outline
            if ((imageSettings.Enabled && !imageSettings.Scale.Equals(0f)))
            {
                // The outline is built only when a color was enabled and a nonzero width
                // collected; Mode holds that color.
                ColorValue9 outlineColor = imageSettings.Mode;
                if (imageSettings.Weight != 0)
                {
                    // A nonzero Weight multiplies the color's alpha, e.g. 200 × 0.5 = 100; a zero
                    // Weight leaves the color as parsed.
                    outlineColor = new ColorValue9(((int)(imageSettings.Mode.GetAlpha() * imageSettings.Weight)), imageSettings.Mode.GetRed(), imageSettings.Mode.GetGreen(), imageSettings.Mode.GetBlue());
                }
                // Width is Scale times the absolute value of Alpha, so a negative Alpha cannot
                // give a negative width.
                StrokeStyle5 pen = new StrokeStyle5(outlineColor, (imageSettings.Scale * System.Math.Abs(imageSettings.Alpha)));
                // An odd-length list is repeated to give an even number of dashes and gaps.
                if (imageSettings.Values.Length > 0)
                {
                    // For example [5, 3, 2] becomes [5, 3, 2, 5, 3, 2]; an even-length list is
                    // used unchanged.
                    float[] dashes = imageSettings.Values;
                    if (dashes.Length % 2 == 1)
                    {
                        dashes = new float[imageSettings.Values.Length * 2];
                        imageSettings.Values.CopyTo(dashes, 0);
                        imageSettings.Values.CopyTo(dashes, imageSettings.Values.Length);
                    }
                    pen.DashPattern(dashes);
                    pen.Enabled(true);
                }
                
                // -1 marks the offset as not given; the value set by ApplyProperty is already
                // truncated to whole points.
                if (imageSettings.MinValue != -1)
                {
                    pen.DashOffset(imageSettings.MinValue);
                }
                
                // FirstIndex holds the code from ParseLineCap, with -1 meaning not set.
                if (imageSettings.FirstIndex != -1)
                {
                    // Code 1 gives a round dash cap and 3 a triangle cap; every other code, 0 and
                    // 2 included, falls to the flat cap.
                    switch (imageSettings.FirstIndex)
                    {
                        case 1:
                            pen.DashCap(System.Drawing.Drawing2D.DashCap.Round);
                            break;
                        case 3:
                            pen.DashCap(System.Drawing.Drawing2D.DashCap.Triangle);
                            break;
                        default:
                        // Flat cap
                        pen.DashCap(System.Drawing.Drawing2D.DashCap.Flat);
                            break;
                    }
                    
                    // The same integer that selects the dash cap also selects the line cap.
                    System.Drawing.Drawing2D.LineCap lineCap = (imageSettings.FirstIndex == 1) ? System.Drawing.Drawing2D.LineCap.Round : ((imageSettings.FirstIndex == 2) ? System.Drawing.Drawing2D.LineCap.Square : System.Drawing.Drawing2D.LineCap.Flat);
                    // Both ends get the same cap, e.g. code 2 gives square line caps while its
                    // dash cap stays flat.
                    pen.StartCap(lineCap);
                    pen.EndCap(lineCap);
                }
                
                if (imageSettings.SecondIndex != -1)
                {
                    // Codes from ParseLineJoin: 0 miter, 1 round, 2 bevel; any other value leaves
                    // the pen's join as it was.
                    switch (imageSettings.SecondIndex)
                    {
                        case 0:
                            pen.LineJoin(System.Drawing.Drawing2D.LineJoin.Miter);
                            break;
                        case 1:
                            pen.LineJoin(System.Drawing.Drawing2D.LineJoin.Round);
                            break;
                        case 2:
                            pen.LineJoin(System.Drawing.Drawing2D.LineJoin.Bevel);
                            break;
                        default:
                        break;
                    }
                }
                
                // The finished pen goes in through SetFillPaint; the stroke paint handled above is
                // not touched by this.
                g.SetFillPaint(pen);
            }
            
            // Default black paint for elements that declare none
            if ((g.GetStrokePaint() == null) && (settings.Attributes.ContainsKey(StringDecoder2.GetString(1580674877)) == false) && (settings.Attributes.ContainsKey(StringDecoder2.GetString(1580376797)) == false) && (this.defaultFillElements.Contains(settings.Name) == true) && (imageSettings.Opacity != 0))
            {
                // Reached only when no stroke paint exists, neither of the two attributes is on
                // the node itself (the parent is not checked), the element name is listed and
                // opacity is nonzero; alpha is 255 × opacity, e.g. 0.5 gives 127.
                g.SetStrokePaint(new SolidFillBrush(new ColorValue9(((int)(255f * imageSettings.Opacity)), 0, 0, 0)));
            }
        }
        catch (System.Exception)
        {
        }
    }
    
    /// <summary>
    /// Applies a single style property
    /// </summary>
    /// <param name="settingName">Name of the property</param>
    /// <param name="value">Value of the property</param>
    /// <param name="g">Path to be styled</param>
    /// <param name="attachments">Node holding the property</param>
    /// <param name="fontSize">Font size</param>
    /// <param name="imageSettings">Collected render settings</param>
    /// <param name="imageData">Element specific data</param>
    internal void ApplyProperty(string settingName, string value, GraphicsPath2 g, TreeNode9 attachments, System.Drawing.SizeF fontSize, RenderSettings7 imageSettings, StyledElement3 imageData)
    {
        // Each property has its own try, so a bad value such as a non-numeric opacity drops only
        // that property while ApplyStyles carries on with the rest.
        try
        {
            // Dispatch on name length, then on one character, narrows the candidates before the
            // exact string comparison; a null name maps to length 0, which has no case, so nothing
            // happens.
            switch ((settingName != null) ? settingName.Length : 0)
            {
                case 12:
                    // The first letter tells the two twelve-character names apart.
                    if (settingName[0] == 'f')
                    {
                        if (settingName == StringDecoder2.GetString(1580376797))
                        {
                            // ParseScalar accepts a plain number or a percentage; "0.5" and "50%"
                            // both give 0.5.
                            imageSettings.Opacity = ParseScalar(value);
                        }
                        
                    }
                    else if (settingName[0] == 's')
                    {
                        if (settingName == StringDecoder2.GetString(1580377686))
                        {
                            // Converted with a fixed unit string passed along with the value and
                            // the node.
                            imageSettings.Scale = this.fontSizeResolver.ToPoints(value, StringDecoder2.GetString(1580272487), attachments);
                        }
                        
                    }
                    
                    break;
                case 14:
                    // The character at index 7 tells the three fourteen-character names apart.
                    switch (settingName[7])
                    {
                        case 'l':
                            if (settingName == StringDecoder2.GetString(1580379119))
                            {
                                imageSettings.FirstIndex = this.ParseLineCap(value);
                            }
                            
                            break;
                        case 'o':
                            if (settingName == StringDecoder2.GetString(1580379048))
                            {
                                imageSettings.Weight = ParseScalar(value);
                            }
                            
                            break;
                        case 'n':
                            if (settingName == StringDecoder2.GetString(1581165139))
                            {
                                // Stored in the path's resources under the property name itself,
                                // after passing through CodeWriter.ToDisplayName.
                                g.GetResources().SetValue(StringDecoder2.GetString(1581165139), CodeWriter.ToDisplayName(value));
                            }
                            
                            break;
                    }
                    
                    break;
                case 4:
                    if (settingName == StringDecoder2.GetString(1580674877))
                    {
                        // A value equal to the string ParseColor treats as transparent skips
                        // ApplyFill entirely, leaving any fill already on the path.
                        if (value != StringDecoder2.GetString(1580699529))
                        {
                            this.ApplyFill(g, attachments, value, fontSize, imageData);
                        }
                    }
                    
                    break;
                case 9:
                    if (settingName == StringDecoder2.GetString(1580376814))
                    {
                        if (value == StringDecoder2.GetString(1580457322))
                        {
                            // Only one value sets Alternate; any other value leaves the fill rule
                            // unchanged.
                            g.SetFillRule(System.Drawing.Drawing2D.FillMode.Alternate);
                        }
                    }
                    
                    break;
                case 7:
                    if (settingName == StringDecoder2.GetString(1580378549))
                    {
                        float opacity = ParseScalar(value);
                        // This one property sets both Opacity and Weight, so it affects the stroke
                        // paint's alpha and the outline's alpha together.
                        imageSettings.Opacity = opacity;
                        imageSettings.Weight = opacity;
                    }
                    
                    break;
                case 6:
                    if (settingName == StringDecoder2.GetString(1580455509))
                    {
                        // An empty or transparent value disables the outline even if an earlier
                        // pair enabled it.
                        if (value != StringDecoder2.GetString(1580699529) && value != string.Empty)
                        {
                            imageSettings.Enabled = true;
                            // ParseColor returns Transparent for a value it cannot parse, and that
                            // color is still enabled here.
                            imageSettings.Mode = ArgbColorConverter.FromColor(this.ParseColor(value));
                        }
                        else
                        {
                            imageSettings.Enabled = false;
                        }
                    }
                    
                    break;
                case 16:
                    if (settingName == StringDecoder2.GetString(1580378942))
                    {
                        imageSettings.Values = this.ParseFloatList(value, g, fontSize);
                    }
                    
                    break;
                case 17:
                    if (settingName == StringDecoder2.GetString(1580379079))
                    {
                        // Truncated toward zero, e.g. 4.7 becomes 4 and -2.5 becomes -2.
                        imageSettings.MinValue = ((float)(Math.Truncate((double)this.fontSizeResolver.ToPoints(value, string.Empty, attachments))));
                    }
                    
                    break;
                case 15:
                    if (settingName == StringDecoder2.GetString(1580379130))
                    {
                        imageSettings.SecondIndex = this.ParseLineJoin(value);
                    }
                    
                    break;
            }
        }
        catch (System.Exception)
        {
        }
    }
    
    /// <summary>
    /// Returns the line cap defined by a string
    /// </summary>
    /// <param name="value">String definition</param>
    /// <returns>Value corresponding to the line cap</returns>
    internal int ParseLineCap(string value)
    {
        // Yields 0, 1 or 2; an unknown string falls back to 0, the same code as the first match.
        // The string checked for code 1 is the same one ParseLineJoin checks for its code 1.
        if (value == StringDecoder2.GetString(1580454486))
        {
            return 0;
        }
        
        if (value == StringDecoder2.GetString(1580454572))
        {
            return 1;
        }
        
        if (value == StringDecoder2.GetString(1580454560))
        {
            return 2;
        }
        
        return 0;
    }
    
    /// <summary>
    /// Returns line join defined by string
    /// </summary>
    /// <param name="value">String definition</param>
    /// <returns>Value corresponding to line join</returns>
    internal int ParseLineJoin(string value)
    {
        // Yields 0, 1 or 2, with 0 also returned for any unknown string, so an unrecognized join
        // ends up as a miter in ApplyStyles.
        if (value == StringDecoder2.GetString(1580454507))
        {
            return 0;
        }
        
        if (value == StringDecoder2.GetString(1580454572))
        {
            return 1;
        }
        
        if (value == StringDecoder2.GetString(1580454583))
        {
            return 2;
        }
        
        return 0;
    }
    
    /// <summary>
    /// Converts a string into System.Drawing.Color
    /// </summary>
    /// <param name="a">String value of the color</param>
    /// <returns>System.Drawing.Color of the string</returns>
    internal System.Drawing.Color ParseColor(string a)
    {
        string[] parsedColor = default;
        // The result starts as Transparent, so a hex length other than 4, 7 or 9, or any failure
        // inside the try, returns transparent.
        System.Drawing.Color result = System.Drawing.Color.Transparent;
        
        // Transparent color
        if ((a.ToLower() == StringDecoder2.GetString(1580699529)))
        {
            // The case-insensitive check runs before the try, so a null argument throws
            // NullReferenceException here instead of being caught.
            return System.Drawing.Color.Transparent;
        }
        
        try
        {
            string str = a.ToLower();
            // Lowercasing once lets the prefix checks and the named lookup see a single case.
            a = str;
            
            if (a.StartsWith(StringDecoder2.GetString(1580679879)))
            {
                // RGB colors
                string str2 = a.Replace(StringDecoder2.GetString(1580679879), string.Empty);
                // Replace removes the prefix wherever it occurs in the string, not only at the
                // start.
                a = str2;
                
                if (a.EndsWith(StringDecoder2.GetString(1580704161)))
                {
                    string str3 = a.Replace(StringDecoder2.GetString(1580704161), string.Empty);
                    a = str3;
                }
                
                string[] tmp = a.Split(new[] { StringDecoder2.GetString(1580709144) }, StringSplitOptions.RemoveEmptyEntries);
                
                parsedColor = tmp;
                ScalePercentages(parsedColor);
                // Alpha is fixed at 255 and percentages are already 0–255 integers; a decimal
                // component such as "12.5" or fewer than three components makes this throw, and
                // the result stays Transparent.
                result = System.Drawing.Color.FromArgb(255, Convert.ToInt32(parsedColor[0]), Convert.ToInt32(parsedColor[1]), Convert.ToInt32(parsedColor[2]));
            }
            else if (a.StartsWith(StringDecoder2.GetString(1580711850)))
            {
                if (a.Length == 9)
                {
                    // Nine characters are a one-character prefix followed by four hex pairs, with
                    // alpha taken from the last pair, e.g. the pairs ff 00 00 80 give red at alpha
                    // 128.
                    result = System.Drawing.Color.FromArgb(int.Parse(a.Substring(7, 2), System.Globalization.NumberStyles.AllowHexSpecifier), int.Parse(a.Substring(1, 2), System.Globalization.NumberStyles.AllowHexSpecifier), int.Parse(a.Substring(3, 2), System.Globalization.NumberStyles.AllowHexSpecifier), int.Parse(a.Substring(5, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
                }
                
                // Seven characters are three hex pairs with full alpha.
                if (a.Length == 7)
                {
                    result = System.Drawing.Color.FromArgb(255, int.Parse(a.Substring(1, 2), System.Globalization.NumberStyles.AllowHexSpecifier), int.Parse(a.Substring(3, 2), System.Globalization.NumberStyles.AllowHexSpecifier), int.Parse(a.Substring(5, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
                }
                else if (a.Length == 4)
                {
                    // Each single hex digit is multiplied by 17 to repeat it, e.g. digit a (10)
                    // gives 170 and f gives 255.
                    result = System.Drawing.Color.FromArgb(255, (17 * int.Parse(a.Substring(1, 1), System.Globalization.NumberStyles.AllowHexSpecifier)), (17 * int.Parse(a.Substring(2, 1), System.Globalization.NumberStyles.AllowHexSpecifier)), (17 * int.Parse(a.Substring(3, 1), System.Globalization.NumberStyles.AllowHexSpecifier)));
                }
            }
            else
            {
                // Named colors
                System.Drawing.Color color = System.Drawing.Color.FromName(a);
                // Color.FromName yields zero components for a name it does not know, so such a
                // value comes back as opaque black; known names always get alpha 255 here.
                return System.Drawing.Color.FromArgb(((int)(color).R), ((int)(color).G), ((int)(color).B));
            }
        }
        catch
        {
        }
        
        // Rebuilding from the ARGB components returns a plain color with no known-color name
        // attached.
        return System.Drawing.Color.FromArgb(((int)(result).A), ((int)(result).R), ((int)(result).G), ((int)(result).B));
    }
    
    /// <summary>
    /// Converts a string representing a list of lengths into float[].
    /// </summary>
    /// <param name="a">String representation of the list</param>
    /// <param name="g">Path being styled</param>
    /// <param name="fontSize">Font size</param>
    /// <returns>Float array from the string representation</returns>
    internal float[] ParseFloatList(string a, GraphicsPath2 g, System.Drawing.SizeF fontSize)
    {
        // Empty pieces are removed, so an empty string gives a zero-length array, which
        // ApplyStyles treats as no dashes.
        string[] dashLengthStr = a.Split(new[] { StringDecoder2.GetString(1580706615), StringDecoder2.GetString(1580709144) }, StringSplitOptions.RemoveEmptyEntries);
        if (dashLengthStr.Length == 1)
        {
            // A single token equal to one particular string also means no dashes.
            if (dashLengthStr[0] == StringDecoder2.GetString(1580709356))
            {
                return new float[0];
            }
        }
        
        float[] lengths = new float[dashLengthStr.Length];
        for (int i = 0; (i < dashLengthStr.Length); i++)
        {
            // Each length is converted with an empty unit and no node; if a conversion throws, the
            // catch in ApplyProperty leaves Values as it was.
            lengths[i] = this.fontSizeResolver.ToPoints(dashLengthStr[i], string.Empty, null);
        }
        
        return lengths;
    }
    
    /// <summary>
    /// Renders the path gradient into an image fill that covers the path bounds.
    /// </summary>
    /// <param name="a">Whether the brush is moved along with the path</param>
    /// <param name="g">Path to be filled</param>
    /// <param name="b">Path gradient brush</param>
    /// <param name="c">Scale of the resulting fill</param>
    /// <returns>An image fill that corresponds to the settings</returns>
    internal static ImageFill2 RenderGradientImage(bool a, GraphicsPath2 g, System.Drawing.Drawing2D.PathGradientBrush b, float c)
    {
        // Records the path into a System.Drawing path so its bounds can be measured.
        PathRecorder3 p = new PathRecorder3();
        g.Accept(p);
        System.Drawing.RectangleF bounds = p.GetPath().GetBounds();
        
        // The bitmap size is the bounds rounded up, e.g. 10.2 × 4.0 gives 11 × 4; bounds with zero
        // width or height give a size that Bitmap rejects with ArgumentException.
        System.Drawing.Bitmap textureBmp = new System.Drawing.Bitmap(((int)(System.Math.Ceiling(bounds.Width))), ((int)(System.Math.Ceiling(bounds.Height))));
        using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(textureBmp))
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                // Translating by minus the bounds origin moves the path to the bitmap's top-left
                // corner, e.g. bounds at (30, 40) shift every point by (-30, -40).
                System.Drawing.Drawing2D.Matrix transform = new System.Drawing.Drawing2D.Matrix(1, 0, 0, 1, -bounds.X, -bounds.Y);
                p.GetPath().Transform(transform);
                // When the flag is set, the brush gets the same translation appended so the
                // gradient moves with the path; this changes the caller's brush. Otherwise the
                // brush keeps its original coordinates.
                if (a)
                {
                    b.MultiplyTransform(transform, System.Drawing.Drawing2D.MatrixOrder.Append);
                }
                transform.Dispose();
                
                // Filling with the first interpolation color makes pixels outside the gradient's
                // ellipse show the start color; this needs InterpolationColors to be set, as
                // CreateGradientBrush does.
                using (System.Drawing.SolidBrush startBrush = new System.Drawing.SolidBrush(b.InterpolationColors.Colors[0]))
                {
                    gr.FillRectangle(startBrush, 0, 0, textureBmp.Width, textureBmp.Height);
                }
                gr.FillPath(b, p.GetPath());
                
                // The bitmap is handed to the fill and is not disposed here.
                ImageFill2 texBrush = new ImageFill2(textureBmp);
                texBrush.SetImageFormat(System.Drawing.Imaging.ImageFormat.Png);
                // Clamp stops the image from tiling past its edges.
                texBrush.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Clamp);
                texBrush.SetScale(c);
                // Translates back by the bounds origin so the image lands where the path was.
                texBrush.SetTransform(new TransformMatrix4(1, 0, 0, 1, bounds.X, bounds.Y));
                
                return texBrush;
            }
        }
    }
    
    /// <summary>
    /// Creates a radial gradient brush based on the given stops.
    /// </summary>
    /// <param name="x">x coordinate of the center of the ellipse</param>
    /// <param name="y">y coordinate of the center of the ellipse</param>
    /// <param name="r">Radius of the path gradient</param>
    /// <param name="centerX">x coordinate of the center of the gradient</param>
    /// <param name="centerY">y coordinate of the center of the gradient</param>
    /// <param name="opacity">Opacity applied to all stops</param>
    /// <param name="stops">Gradient stops</param>
    /// <param name="positions">Positions of the stops</param>
    /// <returns>PathGradientBrush based on the given settings</returns>
    internal System.Drawing.Drawing2D.PathGradientBrush CreateGradientBrush(float x, float y, float r, float centerX, float centerY, float opacity, GradientStop2[] stops, float[] positions)
    {
        // A zero or negative radius returns null without building a brush, so callers must handle
        // null.
        if ((r <= 0))
        {
            return null;
        }
        
        System.Drawing.Drawing2D.GraphicsPath pathGradient = new System.Drawing.Drawing2D.GraphicsPath();
        // The ellipse is the circle's bounding square, e.g. center (50, 50) and radius 20 give the
        // square at (30, 30) with side 40.
        pathGradient.AddEllipse((x - r), (y - r), (r * 2), (r * 2));
        System.Drawing.Drawing2D.PathGradientBrush pathBrush = new System.Drawing.Drawing2D.PathGradientBrush(pathGradient);
        pathGradient.Dispose();
        // The center point may differ from the ellipse center, which moves the gradient's focus.
        pathBrush.CenterPoint = new System.Drawing.PointF(centerX, centerY);
        
        pathBrush.InterpolationColors = this.BuildColorBlend(opacity, stops, positions);
        
        return pathBrush;
    }
    
    /// <summary>
    /// Converts gradient stops to System.Drawing.Drawing2D.ColorBlend
    /// </summary>
    /// <param name="a">Opacity applied to all stops</param>
    /// <param name="b">List of stops</param>
    /// <param name="c">List of positions of the stops</param>
    /// <returns>System.Drawing.Drawing2D.ColorBlend corresponding to the given stops</returns>
    private System.Drawing.Drawing2D.ColorBlend BuildColorBlend(float a, GradientStop2[] b, float[] c)
    {
        System.Drawing.Drawing2D.ColorBlend result = new System.Drawing.Drawing2D.ColorBlend();
        int index;
        // Stops and positions are parallel arrays matched by index; the last position is read at
        // b.Length - 1.
        int positionNums = b.Length;
        int clrStop = 0;
        System.Drawing.Color color;
        bool addStartPos = false;
        bool addEndPos = false;
        
        // A first position above 0 adds an extra entry at 0 in the first stop's color.
        if ((c[0] > 0))
        {
            positionNums++;
            addStartPos = true;
        }
        
        // A last position below 1 adds an extra entry at 1 in the last stop's color.
        if ((c[(b.Length - 1)] < 1))
        {
            positionNums++;
            addEndPos = true;
        }
        
        result.Positions = new float[positionNums];
        result.Colors = new System.Drawing.Color[positionNums];
        clrStop = 0;
        float position = 0;
        color = System.Drawing.Color.Black;
        // Worked trace: stops at 0.2 and 0.8 give 4 entries; the first pass writes 0 and then 0.2,
        // the second writes 0.8 and then 1, giving positions [0, 0.2, 0.8, 1].
        for (index = 0; (index < positionNums); index++)
        {
            
            // Blend opacity times stop opacity, e.g. 0.5 × 0.8 × 255 = 102.
            float alpha = (a * b[clrStop].Opacity);
            position = c[clrStop];
            color = System.Drawing.Color.FromArgb(((int)(alpha * 255)), b[clrStop++].Color);
            
            if ((addStartPos && (index == 0)))
            {
                result.Positions[index] = 0;
                // The index is advanced inside the body, so the loop's own increment skips the
                // slot just filled and the stop still lands in the next one.
                result.Colors[index++] = color;
            }
            
            result.Positions[index] = position;
            result.Colors[index] = color;
            
            // The end entry is written when index reaches the next-to-last slot; assigning index
            // there makes the loop stop after this pass.
            if ((addEndPos && (index == (positionNums - 2))))
            {
                result.Positions[(index + 1)] = 1;
                result.Colors[(index = (index + 1))] = color;
            }
        }
        
        // Forces the last position to exactly 1, since System.Drawing requires a blend to end at
        // 1.
        if ((result.Positions[(result.Positions.Length - 1)] != 1))
        {
            result.Positions[(result.Positions.Length - 1)] = 1;
        }
        
        return result;
    }
    
    /// <summary>
    /// Scales all the percentage values found inside an array of string.
    /// </summary>
    /// <param name="a">Array containing strings</param>
    private static void ScalePercentages(string[] a)
    {
        // Works in place, e.g. "50%" becomes 255 × 50 / 100 = 127.5, truncated to "127"; a decimal
        // percentage makes int.Parse throw, which ParseColor catches.
        for (int i = 0; i < a.Length; i++)
        {
            if (a[i].EndsWith(StringDecoder2.GetString(1580711229)))
            {
                int tmpC = ((int)((255f * int.Parse(a[i].TrimEnd('%'))) / 100f));
                a[i] = tmpC.ToString();
            }
        }
    }
    
    /// <summary>
    /// Convert a number or percentage string to float.
    /// </summary>
    /// <param name="a">String to be converted</param>
    /// <returns>Float value of parameter</returns>
    public static float ParseScalar(string a)
    {
        // The invariant culture makes "0.5" parse the same under any locale; "50%" gives 0.5 and
        // "150%" gives 1.5 with no clamping, and a null argument throws at EndsWith.
        if (((a).EndsWith(StringDecoder2.GetString(1580711229)) == true))
        {
            float inv = System.Convert.ToSingle((a).TrimEnd('%'), System.Globalization.CultureInfo.InvariantCulture);
            return (inv / 100);
        }
        else
        {
            return System.Convert.ToSingle((a), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

#pragma warning restore 114
