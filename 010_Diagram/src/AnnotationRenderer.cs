//Draws the comments of a page onto a picture.
internal sealed class AnnotationRenderer : UnitConverter
{
    private Aspose.Diagram.AnnotationCollection annotations;
    private float fontSize;
    private TextMeasurer font;
    private Aspose.Diagram.Page page;
    private System.Drawing.PointF location;

    public AnnotationRenderer(Aspose.Diagram.Page page, Aspose.Diagram.AnnotationCollection annotations, float unitSize, double scaleFactor, string fontName, System.Drawing.PointF location) : base(unitSize, scaleFactor)
    {
        this.annotations = annotations;
        this.page = page;
        this.location = location;
        InitializeFont(fontName);
    }

    //Adds comments to the picture.
    //
    //Input.
    public void DrawAnnotations(PageSetup setup)
    {
        // A page with no comments adds nothing to the picture.
        if (annotations.Count == 0)
        {
            return;
        }

        ToScaledOffset(setup.GetWidth());
        ToScaledOffset(setup.GetHeight());

        foreach (Aspose.Diagram.Annotation annotation in annotations)
        {
            // Each comment is written as three lines, with the date and the author indented by 0.5
            // and the body at X 0, moving down 0.1 before each line.
            font.MeasureString(annotation.Comment.Value);

            //Move to the comment area.
            location.X = 0.5f;
            location.Y += 0.1f;

            //Append the comment modified date.
            AppendText(setup, location, DiagramValueConverter.FormatLocalDate(annotation.Date.Value));

            //Move to the comment area.
            location.Y += 0.1f;

            //Append the comment author.
            AppendText(setup, location, StringTable.GetString2(-231431227));

            //Move to the comment area.
            location.X = 0.0f;
            location.Y += 0.1f;

            //Append the comment body.
            AppendText(setup, location, annotation.Comment.Value);
        }
    }

    //Appends a string to the specified graphics content.
    private void AppendText(PageSetup setup, System.Drawing.PointF position, string text)
    {
        // Text is added only when the first item of the setup is a drawing, and otherwise it is
        // silently dropped.
        Drawing2 drawing = setup[0] as Drawing2;

        if (drawing == null)
        {
            return;
        }

        TextShape shape = new TextShape(font, ArgbColor.Black, ArgbColor.Empty, position, text, default(System.Drawing.SizeF), 0.0f);

        float height = setup.GetHeight();

        // This matrix flips the Y axis and shifts it by the page height, so text placed with Y
        // pointing up is drawn the right way up.
        shape.SetBrush(new TransformMatrix(1.0f, 0.0f, 0.0f, -1.0f, 0.0f, height));

        drawing.Add2(shape);
    }

    //Selects the font used for comments.
    private void InitializeFont(string fontName)
    {
        // The font size is 1/9 of a unit divided by the scale. For example, a scale of 0.5 gives
        // about 0.222.
        fontSize = (float)(0.1111111111111111 / scale);
        
        if (font == null && fontName != null && fontName.Length > 0)
        {
            font = FontCatalog.GetInstance().MeasureFont(fontName, fontSize, System.Drawing.FontStyle.Regular);
        }

        // When the named font is missing or cannot be found, a fixed fallback font is used, so
        // font is never null after this method.
        if (font == null)
        {
            font = FontCatalog.GetInstance().MeasureFont(StringTable.GetString2(-231461047), fontSize, System.Drawing.FontStyle.Regular);
        }
    }
}
