/*
 * Copies a resolved fill from a ShapeBase2 onto a presentation IFillFormat, with the work chosen
 * by the fill's FillType. Gradient fills read the first image of the BackgroundImageValue from the
 * fill's resolver and copy its shape, angle, color stops and, for radial-like shapes, a direction
 * picked from the gradient position. Picture fills add the first IImageResource to the image
 * collection and stretch it. Solid fills copy the resolved color's channels, and NoFill only sets
 * the type. Any other fill type leaves the target untouched.
 */
using GalnoRas.Editor.HtmlCss.Resources.Images;

using Aspose.Slides;

internal static class FillApplier
{
    internal static void ApplyFill(IFillFormat iFillFormat, ShapeBase2 fill)
    {
        // One resolver object feeds every branch: the gradient and picture branches read its
        // context value, and the solid branch resolves it to a color.
        var paint = fill.Resolver.drt;

        var fillType = fill.GetFillType();

        switch (fillType)
        {
            case FillType.Gradient:
            {
                iFillFormat.FillType = fillType;

                var shape = fill.GetGradientShape();
                // This is a hard cast, so another context type throws here; the picture branch
                // instead uses as and exits early.
                var paintGroup = (BackgroundImageValue) paint.FindContextValue();

                if (shape == GradientShape.Linear)
                {
                    // Only the first image is read. If it is not a BorderRadius, no shape or stops
                    // are set, although FillType is already Gradient.
                    if (paintGroup.GetImages()[0] is BorderRadius linear)
                    {
                        iFillFormat.GradientFormat.GradientShape = shape;
                        iFillFormat.RotateWithShape = NullableBool.True;
                        // Adds 270 to the angle's int value with no wrapping; for example, 90 is
                        // written as 360.
                        iFillFormat.GradientFormat.LinearGradientAngle = linear.GetAngle()
                            .GetIntValue() + 270;
                        for (var i = 0; i < linear.GetCount(); i++)
                        {
                            var stop = linear[i];
                            // Stop lengths are divided by 100, so a stop at 25 becomes position
                            // 0.25.
                            iFillFormat.GradientFormat.GradientStops.Add(stop.GetLength()
                                    .FloatValue / 100f,
                                stop.GetKeyword()
                                    .ToColor());
                        }
                    }
                }

                if (shape == GradientShape.Rectangle || shape == GradientShape.Radial || shape == GradientShape.Path)
                {
                    if (paintGroup.GetImages()[0] is RadialGradientShape radial)
                    {
                        iFillFormat.GradientFormat.GradientShape = shape;
                        iFillFormat.RotateWithShape = NullableBool.True;
                        for (var i = 0; i < radial.GetCount(); i++)
                        {
                            var stop = radial[i];
                            iFillFormat.GradientFormat.GradientStops.Add(stop.GetLength()
                                    .FloatValue / 100f,
                                stop.GetKeyword()
                                    .ToColor());
                        }

                        // Each position check may overwrite the direction: 50/50 gives FromCenter,
                        // 0/100 gives FromCorner2, 100/0 gives FromCorner3 and 100/100 gives
                        // FromCorner4. Any other position keeps the previous direction.
                        var position = radial.Position();
                        if (position.GetHorizontalLength()
                                .IntegerValue == 50 &&
                            position.GetVerticalLength()
                                .IntegerValue == 50)
                        {
                            iFillFormat.GradientFormat.GradientDirection = GradientDirection.FromCenter;
                        }

                        if (position.GetHorizontalLength()
                                .IntegerValue == 0 &&
                            position.GetVerticalLength()
                                .IntegerValue == 100)
                        {
                            iFillFormat.GradientFormat.GradientDirection = GradientDirection.FromCorner2;
                        }

                        if (position.GetHorizontalLength()
                                .IntegerValue == 100 &&
                            position.GetVerticalLength()
                                .IntegerValue == 0)
                        {
                            iFillFormat.GradientFormat.GradientDirection = GradientDirection.FromCorner3;
                        }

                        if (position.GetHorizontalLength()
                                .IntegerValue == 100 &&
                            position.GetVerticalLength()
                                .IntegerValue == 100)
                        {
                            iFillFormat.GradientFormat.GradientDirection = GradientDirection.FromCorner4;
                        }

                        // This check runs last, so a default position overrides any direction set
                        // above.
                        if (position.IsDefault)
                        {
                            iFillFormat.GradientFormat.GradientDirection = GradientDirection.FromCorner1;
                        }
                    }
                }

                break;
            }
            case FillType.NoFill:
            {
                iFillFormat.FillType = fillType;
                break;
            }
            case FillType.Picture:
            {
                iFillFormat.FillType = fillType;
                // The fill type and Stretch mode are set before the lookup, so they stay set when
                // the branch exits without an image.
                iFillFormat.PictureFillFormat.PictureFillMode = PictureFillMode.Stretch;
                var paintGroup = paint.FindContextValue() as BackgroundImageValue;
                if (paintGroup == null)
                {
                    break;
                }

                IImageResource image = null;

                // Takes the first item that is an IImageResource and skips any entries before it
                // that are not.
                foreach (var item in paintGroup.GetImages())
                {
                    image = item as IImageResource;
                    if (image != null)
                    {
                        break;
                    }
                }

                if (image == null)
                {
                    break;
                }

                // The System.Drawing image is disposed when this block ends, after AddImage has
                // returned the entry that is assigned to the fill.
                using (var img = System.Drawing.Image.FromStream(image.ByteContent))
                {
                    var imgx = fill.__n1e0cefa0aa427f49cbcafa13()
                        .Images.AddImage(img);
                    iFillFormat.PictureFillFormat.Picture.Image = imgx;
                }
                break;
            }

            case FillType.Solid:
                iFillFormat.FillType = fillType;
                // Only the red, blue and green channels of the resolved color are copied.
                var color = paint.ResolveContext();
                iFillFormat.SolidFillColor.R = color.GetRed();
                iFillFormat.SolidFillColor.B = color.GetBlue();
                iFillFormat.SolidFillColor.G = color.GetGreen();
                break;
        }
    }
}
