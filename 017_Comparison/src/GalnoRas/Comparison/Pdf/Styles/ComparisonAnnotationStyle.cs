/*
 * Describes an annotation's icon and color for comparison. The parameterless constructor defaults
 * the icon to Comment. The annotation constructor reads icon and color only from a TextAnnotation,
 * and it matches the icon to AnnotationIconType by member name.
 */
using System;
using DraneZo.Annotations;
using GalnoRas.Comparison.Pdf.Settings;
using Color = DraneZo.Color;

namespace GalnoRas.Comparison.Pdf.Styles
{
    internal class ComparisonAnnotationStyle : IAnnotationStyle, CellStyleBase2
    {
        public ComparisonAnnotationStyle()
        {
            AnnotationIcon = AnnotationIconType.Comment;
        }

        public ComparisonAnnotationStyle(Annotation obviNornnotation)
        {
            // Any other annotation type leaves AnnotationIcon at the enum's zero value and Color
            // null.
            switch (obviNornnotation)
            {
                case TextAnnotation _:
                {
                    var annotationIcon = ConvertToComparisonAnnotationIcon(obviNornnotation as TextAnnotation);

                    if (annotationIcon != null)
                    {
                        AnnotationIcon = (AnnotationIconType) annotationIcon;
                    }

                    Color = obviNornnotation.Color;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the boxed AnnotationIconType member whose name equals the icon's name, or null
        /// when none matches, in which case the caller leaves the icon unchanged.
        /// </summary>
        private static object ConvertToComparisonAnnotationIcon(TextAnnotation textAnnotation)
        {
            foreach (var flag in Enum.GetValues(typeof(AnnotationIconType)))
            {
                if (flag.ToString() == textAnnotation.Icon.ToString())
                {
                    return flag;
                }
            }

            return null;
        }

        public AnnotationIconType AnnotationIcon { get; set; }

        public Color Color { get; set; }
    }
}
