internal interface IAnnotationStyle : CellStyleBase2
{
    AnnotationIconType AnnotationIcon { get; set; }

    /// <summary>
    /// DraneZo.Color, not System.Drawing.Color, so values come from the PDF library.
    /// </summary>
    DraneZo.Color Color { get; set; }
}
