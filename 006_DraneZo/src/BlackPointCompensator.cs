/*
 * Finds the black point of an ICC profile for a given colour transform and turns it into a uniform
 * scale and an XYZ offset. Transform calls GetValues, which rejects unsupported intents and device
 * classes and then calls DetectBlackPoint. Inverse transforms use the darker-colorant estimate,
 * and forward ones use the destination estimate. The destination estimate sends Lab lightness
 * through the profile and back, then either accepts the colorant estimate or fits a quadratic to
 * the dark end of that curve. ToPcs and FromPcs translate Lab values to and from the profile's
 * connection-space encoding.
 */
using System;

internal sealed class BlackPointCompensator : IFloatTransform
{
   private readonly IccProfile profile;
   private readonly ColorTransform transform;
   public BlackPointCompensator(IccProfile profile, ColorTransform transform)
   {
       this.profile = profile;
       this.transform = transform;
       if (this.profile == null)
       {
           throw new ArgumentNullException(StringTable.GetString(1487273325));
       }
       if (this.transform == null)
       {
           throw new ArgumentNullException(StringTable.GetString(1487273336));
       }
   }
   public void Transform(float[] scale, float[] offset)
   {
       // array holds the black point as XYZ, so array[1] is its Y (luminance).
       float[] array = this.GetValues();
       if (this.transform.GetInverse())
       {
           // The inverse direction uses the reciprocal of the forward scale. For example, with
           // black Y = 0.1 the scale is 0.99653 / 0.9 ≈ 1.1073.
           scale[0] = (float)(0.9965268999803811 / (1.0 - (double)array[1]));
       }
       else
       {
           // Forward direction: with black Y = 0.1 the scale is 0.9 / 0.99653 ≈ 0.9031.
           scale[0] = (float)((1.0 - (double)array[1]) / 0.9965268999803811);
       }

       // All three channels share one scale. Each offset is (1 − scale) × the D50 white component,
       // so white maps to itself: s·W + (1 − s)·W = W. With s ≈ 0.9031, offset X ≈ 0.0934, Y ≈
       // 0.0969 and Z ≈ 0.0799.
       scale[1] = scale[0];
       scale[2] = scale[0];
       offset[0] = (float)((1.0 - (double)scale[0]) * 0.9642000198364258);
       offset[1] = (float)((1.0 - (double)scale[1]) * 1.0);
       offset[2] = (float)((1.0 - (double)scale[2]) * 0.8248999714851379);
       // Only the offsets are converted to the XYZ encoding; the scales stay plain ratios.
       LabConverter.EncodeXyz(offset);
   }
   [System.Runtime.CompilerServices.SpecialName]
   public float[] GetValues()
   {
       // Both checks run before any detection work, so unsupported cases throw
       // NotSupportedException without touching the profile's tags.
       if (this.transform.GetIntent() == RenderingIntent2.AbsoluteColorimetric)
       {
           throw new System.NotSupportedException(StringTable.GetString(1487273331));
       }
       if (this.profile.GetHeader().DeviceClass == DeviceModel.Link || this.profile.GetHeader().DeviceClass == DeviceModel.Abstract)
       {
           throw new System.NotSupportedException(StringTable.GetString(1487273098));
       }
       // A new array is allocated on each call, so callers may modify the result freely.
       float[] blackPoint = new float[3];
       float[] result;
       this.DetectBlackPoint(blackPoint);
       result = blackPoint;
       return result;
   }
   private void ToPcs(float[] values)
   {
       ColorSpaceType space = this.profile.GetHeader().ConnectionSpace;
       if (space != ColorSpaceType.LabData)
       {
           if (space != ColorSpaceType.XyzData)
           {
               return;
           }
       }
       else
       {
           LabConverter.EncodeLab(values);
           return;
       }
       LabConverter.LabToXyz(values, this.transform.GetWhitePoint());
       LabConverter.EncodeXyz(values);
   }
   private void FromPcs(float[] values)
   {
       ColorSpaceType space = this.profile.GetHeader().ConnectionSpace;
       if (space != ColorSpaceType.LabData)
       {
           if (space != ColorSpaceType.XyzData)
           {
               return;
           }
       }
       else
       {
           LabConverter.DecodeLab(values);
           return;
       }
       LabConverter.DecodeXyz(values);
       LabConverter.XyzToLab(values, this.transform.GetWhitePoint());
   }
   private float SumPowers(float[] x, float[] y, int count, int xPower, int yPower)
   {
       float num = 0f;
       if (xPower != 0 && yPower != 0)
       {
           for (int i = 0; i < count; i++)
           {
               num += (float)(Math.Pow((double)x[i], (double)xPower) * Math.Pow((double)y[i], (double)yPower));
           }
       }
       else
       {
           if (xPower != 0)
           {
               for (int j = 0; j < count; j++)
               {
                   num += (float)Math.Pow((double)x[j], (double)xPower);
               }
           }
           else
           {
               if (yPower != 0)
               {
                   for (int k = 0; k < count; k++)
                   {
                       num += (float)Math.Pow((double)y[k], (double)yPower);
                   }
               }
               else
               {
                   num = (float)count;
               }
           }
       }
       return num;
   }
   private float FitQuadraticRoot(float[] x, float[] y, int count)
   {
       float result = 0f;
       if (count > 3)
       {
           double[,] array = new double[4, 4];
           array[1, 1] = (double)count;
           array[1, 2] = (double)this.SumPowers(x, y, count, 1, 0);
           array[1, 3] = (double)this.SumPowers(x, y, count, 2, 0);
           array[2, 1] = (double)this.SumPowers(x, y, count, 1, 0);
           array[2, 2] = (double)this.SumPowers(x, y, count, 2, 0);
           array[2, 3] = (double)this.SumPowers(x, y, count, 3, 0);
           array[3, 1] = (double)this.SumPowers(x, y, count, 2, 0);
           array[3, 2] = (double)this.SumPowers(x, y, count, 3, 0);
           array[3, 3] = (double)this.SumPowers(x, y, count, 4, 0);
           double[,] array2 = MatrixMath.Invert(array);
           double[] array3 = new double[]
           {
               (double)this.SumPowers(x, y, count, 0, 1),
               (double)this.SumPowers(x, y, count, 1, 1),
               (double)this.SumPowers(x, y, count, 2, 1)
           };
           // num, num2 and num3 are the fitted a, b and c.
           double num = array2[1, 1] * array3[0] + array2[1, 2] * array3[1] + array2[1, 3] * array3[2];
           double num2 = array2[2, 1] * array3[0] + array2[2, 2] * array3[1] + array2[2, 3] * array3[2];
           double num3 = array2[3, 1] * array3[0] + array2[3, 2] * array3[1] + array2[3, 3] * array3[2];
           result = (float)((-1.0 * num2 + Math.Sqrt(num2 * num2 - 4.0 * num3 * num)) / (2.0 * num3));
       }
       return result;
   }
   private void RunTransform(float[] output, float[] input, bool flag, RenderingIntent2 intent, ColorSpaceType inputSpace)
   {
       ColorPipeline pipeline = new ColorPipeline(flag, inputSpace, ColorSpaceType.UnknownData);
       pipeline.AddProfile(this.profile, intent, false, false);
       pipeline.Apply(input, output);
   }
   private void DetectDarkerColorantBlackPoint(float[] blackPoint)
   {
       float[] array = new float[16];
       bool flag;
       // For CMYK output profiles, Lab black (0,0,0) is first sent through the profile with
       // perceptual intent to find the ink mix that actually prints darkest.
       if (this.profile.GetHeader().ColorSpace == ColorSpaceType.CmykData && this.profile.GetHeader().DeviceClass == DeviceModel.Output)
       {
           flag = !MatrixMath.IsSubtractive(this.profile.GetHeader().ConnectionSpace);
           array = new float[4];
           blackPoint[0] = 0f;
           blackPoint[1] = 0f;
           blackPoint[2] = 0f;
           this.ToPcs(blackPoint);
           this.RunTransform(array, blackPoint, flag, RenderingIntent2.Perceptual, this.profile.GetHeader().ConnectionSpace);
       }
       else
       {
           switch (this.profile.GetHeader().ColorSpace)
           {
           // Otherwise the darkest colour is assumed: gray 0, RGB 0,0,0, or full CMYK coverage
           // with every channel set to 1.
           case ColorSpaceType.GrayData:
           {
               array = new float[]
               {
                   0f
               };
               break;
           }
           case ColorSpaceType.RgbData:
           {
               array = new float[]
               {
                   0f,
                   0f,
                   0f
               };
               break;
           }
           case ColorSpaceType.CmykData:
           {
               array = new float[4];
               int count = MatrixMath.ChannelCount(ColorSpaceType.CmykData);
               for (int i = 0; i < count; i++)
               {
                   array[i] = 1f;
               }
               break;
           }
           }
       }
       flag = !MatrixMath.IsSubtractive(this.profile.GetHeader().ColorSpace);
       this.RunTransform(blackPoint, array, flag, this.transform.GetIntent(), this.profile.GetHeader().ColorSpace);
       this.FromPcs(blackPoint);
       // CMYK blacks are forced neutral by zeroing a and b.
       if (this.profile.GetHeader().ColorSpace == ColorSpaceType.CmykData)
       {
           blackPoint[1] = 0f;
           blackPoint[2] = 0f;
       }
       // Lightness is capped at 50; for example, L = 62 becomes 50.
       blackPoint[0] = Math.Min(50f, blackPoint[0]);
       LabConverter.LabToXyz(blackPoint, this.transform.GetWhitePoint());
   }
   private void DetectDestinationBlackPoint(float[] blackPoint)
   {
       float[] lab = new float[]
       {
           0f,
           0f,
           0f
       };
       float[] output = new float[]
       {
           0f,
           0f,
           0f
       };
       if (this.profile.GetTag(IccTagType.BtoA0Tag) != null && (this.profile.GetHeader().ColorSpace == ColorSpaceType.GrayData || this.profile.GetHeader().ColorSpace == ColorSpaceType.RgbData || this.profile.GetHeader().ColorSpace == ColorSpaceType.CmykData))
       {
           RenderingIntent2 intent = this.transform.GetIntent();
           ColorPipeline pipeline = this.CreateRoundTrip(intent);
           float[] initialLab = new float[3];
           // Relative colorimetric takes a and b from the colorant estimate. Other intents keep a
           // = b = 0.
           if (intent == RenderingIntent2.RelativeColorimetric)
           {
               this.DetectDarkerColorantBlackPoint(initialLab);
               LabConverter.XyzToLab(initialLab, this.transform.GetWhitePoint());
           }
           // The round-trip lightness of L = 0 and L = 100 sets the output range used below for
           // thresholds and normalisation.
           lab[0] = 0f;
           lab[1] = initialLab[1];
           lab[2] = initialLab[2];
           this.ToPcs(lab);
           pipeline.Apply(lab, output);
           this.FromPcs(output);
           float minLightness = output[0];
           lab[0] = 100f;
           lab[1] = initialLab[1];
           lab[2] = initialLab[2];
           this.ToPcs(lab);
           pipeline.Apply(lab, output);
           this.FromPcs(output);
           float maxLightness = output[0];
           if (intent == RenderingIntent2.RelativeColorimetric)
           {
               this.DetectDarkerColorantBlackPoint(initialLab);
               LabConverter.XyzToLab(initialLab, this.transform.GetWhitePoint());
               bool flag = true;
               // The 100.1 bound makes sure L = 100 is reached despite float steps. Any round-trip
               // value above the bottom 20% of the range that differs from its input by more than
               // 4 rejects the colorant estimate. For example, min 5 and max 95 give a threshold
               // of 23.
               for (float lightness = 0f; lightness <= 100.1f; lightness += 1f)
               {
                   lab[0] = lightness;
                   lab[1] = initialLab[1];
                   lab[2] = initialLab[2];
                   this.ToPcs(lab);
                   pipeline.Apply(lab, output);
                   this.FromPcs(output);
                   float roundTrip = output[0];
                   if ((double)roundTrip > (double)minLightness + 0.2 * (double)(maxLightness - minLightness) && (double)Math.Abs(roundTrip - lightness) > 4.0)
                   {
                       flag = false;
                       break;
                   }
               }
               // If the round trip stayed close, the colorant estimate is accepted as the black
               // point.
               if (flag)
               {
                   blackPoint[0] = initialLab[0];
                   blackPoint[1] = initialLab[1];
                   blackPoint[2] = initialLab[2];
                   LabConverter.LabToXyz(blackPoint, this.transform.GetWhitePoint());
                   return;
               }
           }
           // Samples L = 0..100 and stores each round-trip lightness normalised to 0..1 against
           // the min–max range.
           float[] array3 = new float[101];
           float[] array4 = new float[101];
           // Only samples with a normalised value in [lowLimit, highLimit) feed the fit: [0.03,
           // 0.25), or [0.1, 0.5) for relative colorimetric.
           float lowLimit = 0.03f;
           float highLimit = 0.25f;
           if (intent == RenderingIntent2.RelativeColorimetric)
           {
               lowLimit = 0.1f;
               highLimit = 0.5f;
           }
           for (int i = 0; i < array3.Length; i++)
           {
               array3[i] = (float)i;
               lab[0] = array3[i];
               lab[1] = initialLab[1];
               lab[2] = initialLab[2];
               this.ToPcs(lab);
               pipeline.Apply(lab, output);
               this.FromPcs(output);
               array4[i] = (output[0] - minLightness) / (maxLightness - minLightness);
           }
           int count = 0;
           // Compacts the kept samples to the front in place. count never exceeds j, so no sample
           // is overwritten before it is read.
           for (int j = 0; j < array4.Length; j++)
           {
               if ((double)array4[j] >= (double)lowLimit && (double)array4[j] < (double)highLimit)
               {
                   array3[count] = array3[j];
                   array4[count] = array4[j];
                   count++;
               }
           }
           // With no samples in the window there is nothing to fit, so detection fails with
           // ColorProfileException.
           if (count == 0)
           {
               throw new ColorProfileException(StringTable.GetString(1487273154));
           }
           // The root of the fitted curve is the input lightness where normalised output reaches
           // zero, which is taken as the black L. A negative root is clamped to 0.
           blackPoint[0] = this.FitQuadraticRoot(array3, array4, count);
           if ((double)blackPoint[0] < 0.0)
           {
               blackPoint[0] = 0f;
           }
           blackPoint[1] = initialLab[1];
           blackPoint[2] = initialLab[2];
           LabConverter.LabToXyz(blackPoint, this.transform.GetWhitePoint());
           return;
       }
       this.DetectDarkerColorantBlackPoint(blackPoint);
   }
   private void DetectBlackPoint(float[] blackPoint)
   {
       if (this.transform.GetInverse())
       {
           this.DetectDarkerColorantBlackPoint(blackPoint);
           return;
       }
       this.DetectDestinationBlackPoint(blackPoint);
   }
   private ColorPipeline CreateRoundTrip(RenderingIntent2 intent)
   {
       bool flag = false;
       ColorPipeline pipeline = new ColorPipeline(flag, this.profile.GetHeader().ConnectionSpace, ColorSpaceType.UnknownData);
       pipeline.AddProfile(this.profile, intent, false, false);
       pipeline.AddProfile(this.profile, RenderingIntent2.RelativeColorimetric, false, false);
       return pipeline;
   }
}
