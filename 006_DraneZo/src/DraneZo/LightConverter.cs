/*
 * Turns an SVG light-source element into a light object carrying the given color, chosen by the
 * element's runtime type. Distant lights become SphericalColor from azimuth and elevation,
 * FilterRegion elements become PointLight and SpotLightElement becomes SpotLight; null or any
 * other element gives null. Point and spot positions pass through ResolvePosition.
 */
using System;
using System.Drawing;

namespace DraneZo
{
    internal static class LightConverter
    {
        internal static NormalizedColor ToLightSource(SvgElement element, Color color, ushort primitiveUnits, RectangleF bounds)
        {
            if (element == null)
            {
                return null;
            }

            DistantLightElement distantLight = element as DistantLightElement;
            if (distantLight != null)
            {
                return new SphericalColor(distantLight.Azimuth.AnimVal, distantLight.Elevation.AnimVal, color);
            }

            FilterRegion pointLight = element as FilterRegion;
            if (pointLight != null)
            {
                ResolvePosition(pointLight.X, pointLight.Y, pointLight.Z, out var x, out var y, out var z, primitiveUnits, bounds);
                return new PointLight(x, y, z, color);
            }

            SpotLightElement spotLight = element as SpotLightElement;
            if (spotLight != null)
            {
                ResolvePosition(spotLight.X, spotLight.Y, spotLight.Z, out var x, out var y, out var z, primitiveUnits, bounds);
                return new SpotLight(x, y, z, spotLight.PointsAtX.AnimVal, spotLight.PointsAtY.AnimVal, spotLight.PointsAtZ.AnimVal, spotLight.SpecularExponent.AnimVal, spotLight.LimitingConeAngle.AnimVal, color);
            }

            return null;
        }

        /// <summary>
        /// Uses the animated values. When primitiveUnits is 2, x and y are fractions of bounds and
        /// z is scaled by the bounds diagonal over the square root of 2. With bounds at (10, 20)
        /// sized 100 by 50, x 0.5 becomes 60, y 0.5 becomes 45 and z is multiplied by about 79.06.
        /// Other values of primitiveUnits leave the coordinates unchanged.
        /// </summary>
        private static void ResolvePosition(AnimatedNumber xValue, AnimatedNumber yValue, AnimatedNumber zValue, out float x, out float y, out float z, ushort primitiveUnits, RectangleF bounds)
        {
            x = xValue.AnimVal;
            y = yValue.AnimVal;
            z = zValue.AnimVal;
            if (primitiveUnits == 2)
            {
                x *= bounds.Width;
                x += bounds.X;
                y *= bounds.Height;
                y += bounds.Y;
                z *= (float)(Math.Sqrt((double)(bounds.Width * bounds.Width + bounds.Height * bounds.Height)) / Math.Sqrt(2.0));
            }
        }
    }
}
