using System.Collections.Generic;
using System.Drawing;
using System.Threading;

internal sealed class GradientLayerBuilder : ImageFilterBase
{
    private readonly float offsetX;

    private readonly float offsetY;

    private readonly float width;

    private readonly float height;

    private readonly Color fillColor;

    private readonly float colorAmount;

    private readonly string sourceName;

    internal GradientLayerBuilder(string fontWeightText, string fontStyleText, float x, float y, float w, float h, Color color, float strokeWidth, bool trimLeft)
        : base(fontStyleText, trimLeft)
    {
        sourceName = fontWeightText;
        offsetX = x;
        offsetY = y;
        width = w;
        height = h;
        fillColor = color;
        colorAmount = strokeWidth;
    }

    internal override void Apply(RenderContext6 resources, Dimensions2 context, Dimensions2 tempContext, CancellationToken cancellationToken)
    {
        // Fresh Guid names keep the intermediate images of each call apart in the shared resource
        // list.
        string newName = System.Guid.NewGuid().ToString();
        // This registers a factory, not an image. The surface is built only when the factory is
        // called.
        resources.fsek().Add(new System.Tuple<string, System.Func<ImageSurface>>(newName, delegate
        {
            ImageSurface surface = resources.fsew(cubn(), context, sourceName, cancellationToken);
            // Keeps the value only for batch type 3 and sets every other batch type to 0.
            surface.cubd(context, (int batchType, float decoration) => (batchType == 3) ? decoration : 0f);
            return surface;
        }));
        string text = System.Guid.NewGuid().ToString();
        string text2 = System.Guid.NewGuid().ToString();
        // Order matters. The blur and the step that follows read text, then the filler and the
        // blend below overwrite text in place.
        new GaussianBlurEffect(newName, text, offsetX, offsetY, cubl()).Apply(resources, context, tempContext, cancellationToken);
        new aapx(text, text2, width, height, cubl()).Apply(resources, context, tempContext, cancellationToken);
        new SolidColorFiller(text, fillColor, colorAmount, cubl()).Apply(resources, context, tempContext, cancellationToken);
        // The blend writes its result back into text.
        new PixelBlendOperation(text, text2, text, new mrd(), cubl()).Apply(resources, context, tempContext, cancellationToken);
        new ChainedStepRunner(cubm(), new List<string>
        {
            text,
            (sourceName.Length == 0) ? StringTable5.Lookup(-843620343) : sourceName
        }, cubl()).ExecuteSteps(resources, context, tempContext, cancellationToken);
    }
}
