/*
 * Classifies the colors used on a document page as Rgb, Grayscale, BlackAndWhite or Undefined.
 * GetPageColorType checks the page background first, then renders the page at resolution 75 and
 * stops if the raster is Rgb. Otherwise it merges results from annotations, form fields, images,
 * forms and content-stream color operators, skipping the rest once Rgb is reached. Each source
 * reduces its colors through MergeColorType and ClassifyColorComponents. Form scanning recurses
 * through nested forms and relies on the static visitedForms list, which GetFormsColorType must
 * reset before GetFormColorType runs.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Devices;
using DraneZo.Forms;
using DraneZo.Operators;

/// <summary>
/// Determines the color type used on a page.
/// </summary>
internal static class PageColorAnalyzer
{
    /// <summary>
    /// Forms already visited during the current GetFormsColorType call, used by GetFormColorType to
    /// scan each form once and to end reference cycles; being static, it is shared by all callers.
    /// </summary>
    private static List<XForm> visitedForms;

    /// <summary>
    /// Gets the color type of the page, checking its background, rendering and content.
    /// </summary>
    public static ColorType GetPageColorType(Page page)
    {
        // A background already classified Rgb is final, so nothing else is scanned.
        ColorType backgroundType = GetColorTypeOf(page.Background);
        if (backgroundType == ColorType.Rgb)
        {
            return backgroundType;
        }
        // The rendered raster serves only as an early exit: any non-Rgb outcome is dropped,
        // because result restarts from the background type on the next step.
        ColorType result = RenderPageColorType(page, 75);
        if (result == ColorType.Rgb)
        {
            return result;
        }
        result = backgroundType;
        ColorType annotationsType = GetAnnotationsColorType(page);
        result = MergeColorType(result, annotationsType);
        // Each remaining check runs only while the merged result is not Rgb, in the fixed order
        // annotations, fields, images, forms, content operators.
        if (result != ColorType.Rgb)
        {
            ColorType fieldsType = GetFieldsColorType(page);
            result = MergeColorType(result, fieldsType);
        }
        if (result != ColorType.Rgb)
        {
            ColorType imagesType = GetImagesColorType(page);
            result = MergeColorType(result, imagesType);
        }
        if (result != ColorType.Rgb)
        {
            ColorType formsType = GetFormsColorType(page);
            result = MergeColorType(result, formsType);
        }
        if (result != ColorType.Rgb)
        {
            ColorType operatorsType = GetOperatorsColorType(page.Contents);
            result = MergeColorType(result, operatorsType);
        }
        return result;
    }

    /// <summary>
    /// Renders the page at the given resolution and detects the color type of the image.
    /// </summary>
    public static ColorType RenderPageColorType(Page page, int resolution)
    {
        ColorType result = ColorType.Undefined;
        // The rendered bitmap is disposed by the using block as soon as DetectColorType has
        // classified it.
        PngDevice device = new PngDevice(new Resolution(resolution));
        using (System.Drawing.Bitmap bitmap = (device.RenderBitmapPage(page).GetImage() as BitmapWrapper).GetBitmap())
        {
            result = XImage.DetectColorType(bitmap);
        }
        return result;
    }

    private static ColorType GetAnnotationsColorType(Page page)
    {
        ColorType result = ColorType.Undefined;
        // A null or empty annotation list yields Undefined.
        if (page.Annotations == null || page.Annotations.Count == 0)
        {
            return result;
        }
        foreach (Annotation annotation in page.Annotations)
        {
            ColorType annotationType = GetColorTypeOf(annotation.Color);
            result = MergeColorType(result, annotationType);
            // Free-text annotations also carry a text color, held as a System.Drawing.Color, so it
            // is converted before it is classified.
            FreeTextAnnotation freeText = annotation as FreeTextAnnotation;
            if (freeText != null)
            {
                ColorType textType = GetColorTypeOf(ToPdfColor(freeText.TextStyle.Color));
                result = MergeColorType(result, textType);
            }
            // Rgb is treated as final, so the loop stops without looking at later annotations.
            if (result == ColorType.Rgb)
            {
                break;
            }
        }
        return result;
    }

    private static ColorType GetFieldsColorType(Page page)
    {
        ColorType result = ColorType.Undefined;
        if (page.FieldsInTabOrder == null || page.FieldsInTabOrder.Count == 0)
        {
            return result;
        }
        foreach (Field field in page.FieldsInTabOrder)
        {
            ColorType fieldType = GetColorTypeOf(field.Color);
            result = MergeColorType(result, fieldType);
            // Background and border colors with zero alpha are transparent and skipped, so
            // invisible styling does not count toward the field's color type.
            if (field.Characteristics.Background.A != 0)
            {
                ColorType backgroundType = GetColorTypeOf(ToPdfColor(field.Characteristics.Background));
                result = MergeColorType(result, backgroundType);
            }
            if (field.Characteristics.Border.A != 0)
            {
                ColorType borderType = GetColorTypeOf(ToPdfColor(field.Characteristics.Border));
                result = MergeColorType(result, borderType);
            }
            if (result == ColorType.Rgb)
            {
                break;
            }
        }
        return result;
    }

    private static ColorType GetImagesColorType(Page page)
    {
        ColorType result = ColorType.Undefined;
        if (page.Resources == null || page.Resources.Images == null || page.Resources.Images.Count == 0)
        {
            return result;
        }
        // Names drawn by Do operators in the page content; mapped image resources whose names
        // never appear here are skipped below.
        List<string> usedNames = new List<string>();
        CollectXObjectNames(page.Contents, usedNames);
        Dictionary<int, string> imageNames = new Dictionary<int, string>();
        Dictionary<int, string> formNames = new Dictionary<int, string>();
        // Reads one sub-dictionary of the resource dictionary and maps each referenced entry's
        // object number to its resource name, sorted into imageNames or formNames by its subtype
        // value.
        INamedValueMap xObjects = page.Resources.GetResourceDictionary()[StringDecoder2.GetString(1580250535)].AsNamedValueMap();
        foreach (KeyValuePair<string, IStreamObject> entry in xObjects)
        {
            // Only entries for which HasWav is true are considered; their object number is taken
            // from GetWav.
            if (entry.Value.HasWav())
            {
                INamedValueMap dictionary = xObjects[entry.Key].AsNamedValueMap();
                if (dictionary.ContainsKey(StringDecoder2.GetString(1580230355)))
                {
                    string subtype = dictionary[StringDecoder2.GetString(1580230355)].ToString();
                    if (subtype == StringDecoder2.GetString(1580461630))
                    {
                        IChannelState reference = entry.Value.GetWav();
                        // Dictionary.Add throws if two entries share the same object number.
                        imageNames.Add(reference.GetObjectNumber(), entry.Key);
                    }
                    else if (subtype == StringDecoder2.GetString(1581228805))
                    {
                        IChannelState reference = entry.Value.GetWav();
                        formNames.Add(reference.GetObjectNumber(), entry.Key);
                    }
                }
            }
        }
        foreach (XImage image in page.Resources.Images)
        {
            int objectNumber = image.GetObjectReference().GetObjectNumber();
            // An image whose object number is not in imageNames is always classified; a mapped
            // image is skipped when its name was never drawn.
            if (imageNames.ContainsKey(objectNumber))
            {
                string name = imageNames[objectNumber];
                if (!usedNames.Contains(name))
                {
                    continue;
                }
            }
            // Images are combined by hand. Rgb stops the scan, Grayscale overrides BlackAndWhite,
            // and BlackAndWhite is set only if Grayscale has not been seen; any other type leaves
            // result unchanged.
            ColorType imageType = image.GetColorType();
            if (imageType == ColorType.Rgb)
            {
                result = ColorType.Rgb;
                break;
            }
            if (imageType == ColorType.Grayscale)
            {
                result = ColorType.Grayscale;
            }
            else if (imageType == ColorType.BlackAndWhite && result != ColorType.Grayscale)
            {
                result = ColorType.BlackAndWhite;
            }
        }
        return result;
    }

    private static void CollectXObjectNames(OperatorCollection operators, List<string> names)
    {
        if (operators != null)
        {
            foreach (Operator op in operators)
            {
                // Only Do operators are collected, and a name drawn twice is added twice, which
                // the later Contains checks tolerate.
                Do doOperator = op as Do;
                if (doOperator == null)
                {
                    continue;
                }
                names.Add(doOperator.Name);
            }
        }
    }

    private static ColorType GetFormsColorType(Page page)
    {
        ColorType result = ColorType.Undefined;
        if (page.Resources == null || page.Resources.Forms == null || page.Resources.Forms.Count == 0)
        {
            return result;
        }
        // Starts a fresh visited list for this page, so forms seen on an earlier call are scanned
        // again.
        visitedForms = new List<XForm>();
        // The form collection is indexed from 1 up to and including Count.
        for (int i = 1; i <= page.Resources.Forms.Count; i++)
        {
            ColorType formType = GetFormColorType(page.Resources.Forms[i]);
            if (formType == ColorType.Rgb)
            {
                // Returning here skips the Clear below; the list is replaced on the next call
                // anyway.
                return formType;
            }
            result = MergeColorType(result, formType);
        }
        visitedForms.Clear();
        return result;
    }

    private static ColorType GetFormColorType(XForm form)
    {
        // A form already visited, whether shared by several parents or part of a cycle,
        // contributes Undefined instead of being scanned again.
        if (visitedForms.Contains(form))
        {
            return ColorType.Undefined;
        }
        // The form is marked before any recursion, so a form that reaches itself through nested
        // forms stops there.
        visitedForms.Add(form);
        ColorType result = ColorType.Undefined;
        List<string> usedNames = new List<string>();
        CollectXObjectNames(form.Contents, usedNames);
        Resources resources = form.GetResources(false);
        // Content operators are checked before resources, so a form without resources still
        // reports its operator colors.
        ColorType operatorsType = GetOperatorsColorType(form.Contents);
        if (operatorsType == ColorType.Rgb)
        {
            return operatorsType;
        }
        result = MergeColorType(result, operatorsType);
        if (resources == null)
        {
            return result;
        }
        // Images are scanned only when the form's content draws at least one named object, and
        // then every image in its resources counts, whether drawn or not.
        if (usedNames.Count > 0)
        {
            for (int i = 1; i <= resources.Images.Count; i++)
            {
                ColorType imageType = resources.Images[i].GetColorType();
                if (imageType == ColorType.Rgb)
                {
                    return imageType;
                }
                result = MergeColorType(result, imageType);
            }
        }
        XFormCollection forms = resources.Forms;
        // Nested forms recurse through GetFormColorType and share visitedForms; an Rgb child ends
        // the whole scan.
        for (int i = 1; i <= forms.Count; i++)
        {
            ColorType nestedType = GetFormColorType(forms[i]);
            if (nestedType == ColorType.Rgb)
            {
                return nestedType;
            }
            result = MergeColorType(result, nestedType);
        }
        return result;
    }

    private static ColorType GetOperatorsColorType(OperatorCollection operators)
    {
        ColorType result = ColorType.Undefined;
        // The collection is enumerated without a null check, so callers must pass non-null
        // contents.
        foreach (Operator op in operators)
        {
            // Color-space operators pass this filter but match neither branch below, so they
            // contribute Undefined.
            if (!IsColorSettingOperator(op))
            {
                continue;
            }
            ColorType operatorType = ColorType.Undefined;
            SetAdvancedColor advancedColor = op as SetAdvancedColor;
            if (advancedColor != null)
            {
                // Advanced color operands are classified from their raw components; lengths other
                // than 1 or 3 give Undefined.
                operatorType = ClassifyColorComponents(advancedColor.Color);
            }
            else
            {
                SetRGBColor rgbColor = op as SetRGBColor;
                if (rgbColor != null)
                {
                    // RGB operators expose a System.Drawing.Color, which is converted and
                    // classified like any other color.
                    operatorType = GetColorTypeOf(ToPdfColor(rgbColor.getColor()));
                }
            }
            result = MergeColorType(result, operatorType);
            if (result == ColorType.Rgb)
            {
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Checks whether the operator sets a color or a color space.
    /// </summary>
    internal static bool IsColorSettingOperator(Operator op)
    {
        return op is SetColorOperator || op is SetColorSpace || op is SetColorSpaceStroke;
    }

    /// <summary>
    /// Returns the richer of two color types.
    /// </summary>
    internal static ColorType MergeColorType(ColorType first, ColorType second)
    {
        // Returns the operand with the lower underlying enum value, so the declaration order of
        // ColorType decides which type wins; equal inputs come back unchanged.
        return first <= second ? first : second;
    }

    internal static Color ToPdfColor(System.Drawing.Color color)
    {
        // Copies alpha and the three channels into the document Color type through FromArgb.
        return Color.FromArgb(color.A, color.R, color.G, color.B);
    }

    internal static Color ToPdfColor(double[] components)
    {
        // One component becomes a gray color and three an RGB color; any other count, such as
        // four, yields null, which GetColorTypeOf classifies as Undefined.
        if (components.Length == 1)
        {
            return Color.FromGray(components[0]);
        }
        if (components.Length == 3)
        {
            return Color.FromRgb(components[0], components[1], components[2]);
        }
        return null;
    }

    internal static ColorType GetColorTypeOf(Color color)
    {
        // A missing color, or one without component data, counts as Undefined.
        if (color == null || color.Data == null)
        {
            return ColorType.Undefined;
        }
        return ClassifyColorComponents(color.Data);
    }

    /// <summary>
    /// Classifies gray or RGB color components.
    /// </summary>
    internal static ColorType ClassifyColorComponents(double[] components)
    {
        if (components.Length == 1)
        {
            // Gray values at 0 or 1 within epsilon are BlackAndWhite; anything between, such as
            // 0.5, is Grayscale.
            if (CommonHelpers.IsWithinEpsilon(components[0], 0d))
            {
                return ColorType.BlackAndWhite;
            }
            if (CommonHelpers.IsWithinEpsilon(components[0], 1d))
            {
                return ColorType.BlackAndWhite;
            }
            return ColorType.Grayscale;
        }
        if (components.Length == 3)
        {
            if (CommonHelpers.IsWithinEpsilon(components[0], 0d) && CommonHelpers.IsWithinEpsilon(components[1], 0d) && CommonHelpers.IsWithinEpsilon(components[2], 0d))
            {
                return ColorType.BlackAndWhite;
            }
            if (CommonHelpers.IsWithinEpsilon(components[0], 1d) && CommonHelpers.IsWithinEpsilon(components[1], 1d) && CommonHelpers.IsWithinEpsilon(components[2], 1d))
            {
                return ColorType.BlackAndWhite;
            }
            // Near-gray RGB: each channel must lie strictly within 0.02 of the mean. Example:
            // (0.50, 0.51, 0.52) has mean 0.51 and no channel is more than 0.01 away, so
            // Grayscale; (0.4, 0.5, 0.6) has mean 0.5 and 0.4 is below 0.48, so Rgb.
            double average = (components[0] + components[1] + components[2]) / 3d;
            if (components[0] > average - 0.02 && components[0] < average + 0.02
                && components[1] > average - 0.02 && components[1] < average + 0.02
                && components[2] > average - 0.02 && components[2] < average + 0.02)
            {
                return ColorType.Grayscale;
            }
            return ColorType.Rgb;
        }
        // Component counts other than 1 or 3, such as four-component colors, are Undefined.
        return ColorType.Undefined;
    }
}
