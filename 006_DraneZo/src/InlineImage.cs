/*
 * An inline-image operator whose single operand is either a byte payload or a number stored as a
 * scale. ExecuteCore asks CreateResources for a stream and renders it onto the page canvas.
 * CreateResources takes the entry on top of the model's font stack, copies its key/value entries
 * into a new stream, and resolves one name-valued key against known color space kinds and the
 * page's color spaces. It then writes this operator's payload, or its scale as a real number, as
 * the stream content. Each call to CreateResources pops one stack entry, so the stack must hold
 * the matching entry before the image is executed.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DraneZo;

internal sealed partial class InlineImage : OperatorBase
{
    private byte[] _data;
    private double? _scale;

    public InlineImage(byte[] imageData)
        : this()
    {
        SetData(imageData);
    }

    public byte[] GetData()
    {
        return _data;
    }

    private void SetData(byte[] imageData)
    {
        _data = imageData;
    }

    public double? GetScale()
    {
        return _scale;
    }

    private void SetScale(double? scale)
    {
        _scale = scale;
    }

    /// <summary>
    /// Writes the data when present; otherwise writes the scale, or 0 when no scale was set.
    /// </summary>
    protected override void WriteOperands(IByteWriter writer)
    {
        if (GetData() != null)
        {
            WriteStream(writer, GetData());
            return;
        }

        WriteReal(writer, GetScale().GetValueOrDefault());
    }

    /// <summary>
    /// With exactly one operand, binary data becomes the data and any other kind is read as a
    /// double for the scale. Setting one does not clear the other, and WriteOperands and
    /// CreateResources prefer the data. Any other operand count disables the operator.
    /// </summary>
    public override void SetOperators(IList<PdfValue> arguments)
    {
        if (arguments.Count == 1)
        {
            if (arguments[0].Kind == ValueKind.BinaryData)
            {
                SetData(arguments[0].GetBytes());
                return;
            }
            SetScale(arguments[0].GetDouble());
            return;
        }
        enabled = false;
    }

    protected override void ExecuteCore(PageRenderer2 model)
    {
        IPdfPageRenderer imageRenderer;
        // A null stream, from an empty stack or a null entry, skips rendering entirely.
        PdfStream imageStream = CreateResources(model, null);
        if (imageStream != null)
        {
            imageRenderer = PdfObjectFactory.CreateImageRenderer(imageStream);
            // The color space is reset both before and after rendering, so the image starts from,
            // and leaves behind, a reset color space.
            model.GetColorSpace().Reset();
            Bitmap bmp;
            IImageSource2 image;
            double elapsed;
            bmp = XObjectImageOperator.RenderImage(model.GetCanvas().GetGraphics(), model.GetColorSpace(), model.GetCanvas().GetState().GetMatrix(), model.GetCanvas().GetState().GetClip(), imageRenderer, true, false, model.GetDrawState().GetOptions(), model.IsEmbedded(), out elapsed);
            // The last argument is true only when the renderer has a filter that implements
            // IDoubleArrayProvider.
            image = ObjectFactory6.CreateImageSimple(model.GetCanvas().GetGraphics(), bmp, imageRenderer.GetFilter() != null && imageRenderer.GetFilter() is IDoubleArrayProvider);
            model.GetCanvas().DrawImage(image);
            // The elapsed time reported by RenderImage is added to the resource cache's running
            // total.
            model.GetResourceCache().RenderTime += elapsed;
            model.GetColorSpace().Reset();
        }
    }

    /// <summary>
    /// Passes a null context, so the overload below works out a context from the model.
    /// </summary>
    internal PdfStream CreateResources(PageRenderer2 model, Resources res)
    {
        return CreateResources(model, null, res);
    }

    internal PdfStream CreateResources(PageRenderer2 model, DocumentContext context, Resources res)
    {
        PdfStream imageStream = null;
        if (model.GetFontStack().Count > 0)
        {
            // The entry is popped, not peeked, so each call consumes one stack entry even if later
            // steps fail.
            InlineImageOperator image = model.GetFontStack().Pop();
            if (image != null)
            {
                if (context == null)
                {
                    DocumentContext localVar;

                    // Chooses the context in this order: the page's context, then the model's
                    // content, then ServiceContainer4.GetInstance().
                    if (model.GetPage() == null || model.GetPage().GetContext() == null)
                    {
                        if (model.GetContent() == null)
                        {
                            localVar = ServiceContainer4.GetInstance();
                        }
                        else
                        {
                            localVar = model.GetContent();
                        }
                    }
                    else
                    {
                        localVar = model.GetPage().GetContext();
                    }
                    context = localVar;
                }
                imageStream = PdfObjectFactory.CreateEmptyStream(context);
                // The stream is set up with the next id taken from the context's object pool.
                PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectPool().NextId(), 0, (IStreamObject)imageStream);
                DefaultValueDictionary<string, PdfValue?> content = image.GetEntries();
                foreach (string blockKey in content.Keys)
                {
                    PdfValue? currPdfObject = content[blockKey];
                    IStreamObject currPdfIObject;
                    // Only this key, and only when it holds a name, gets color space resolution.
                    // Every other entry is converted directly, and a missing value becomes a null
                    // object.
                    if (blockKey == StringDecoder2.GetString(1580231921) && currPdfObject.HasValue && currPdfObject.Value.Kind == ValueKind.Name)
                    {
                        string name = currPdfObject.Value.GetString();
                        ColorSpaceKind internalColorSpace;
                        IImageProcessor knownColorSpace;
                        // A name that parses to a known kind and yields a color space is converted
                        // as is. Otherwise it is looked up in the content's color spaces, then in
                        // the resource context's, and if found in neither it is converted
                        // directly.
                        if (!PdfUtility.TryParseColorSpace(name, out internalColorSpace) || !PdfObjectFactory.TryCreateColorSpaceByKind(internalColorSpace, out knownColorSpace))
                        {
                            if (model.GetContent() != null && model.GetContent().GetColorSpaces() != null && model.GetContent().GetColorSpaces().ContainsKey(name))
                            {
                                currPdfIObject = model.GetContent().GetColorSpaces().GetChild(name);
                            }
                            else if (res != null && res.GetContext().GetColorSpaces().ContainsKey(name))
                            {
                                currPdfIObject = res.GetContext().GetColorSpaces()[name];
                            }
                            else
                            {
                                currPdfIObject = NodeConversion.ToNode(currPdfObject.Value, imageStream);
                            }
                        }
                        else
                        {
                            currPdfIObject = NodeConversion.ToNode(currPdfObject.Value, imageStream);
                        }
                    }
                    else
                    {
                        currPdfIObject = currPdfObject.HasValue ? NodeConversion.ToNode(currPdfObject.Value, imageStream) : PdfObjectFactory.CreateNull();
                    }
                    ((INamedValueMap)imageStream).SetChild(blockKey, currPdfIObject);
                }

                Stream stream1;
                // With no data, the stream content is the scale written as a real number, 0 when
                // unset.
                if (GetData() == null)
                {
                    double? imgData = GetScale();
                    stream1 = PdfObjectFactory.CreateRealNumber(imgData.GetValueOrDefault()).GetStream();
                }
                else
                {
                    stream1 = new MemoryStream(GetData());
                }

                Stream stream = stream1;
                // The writer is created from the stream's own child entry, which must already have
                // been copied above for the content to be written with it.
                imageStream.GetStreamContent().Write(ResultFactory3.CreateFromDescriptor(((INamedValueMap)imageStream).GetChild(StringDecoder2.GetString(1580232699))), imageStream, stream);
                ((INamedValueMap)imageStream).SetChild(StringDecoder2.GetString(1580230355), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580461630)));
            }
        }
        return imageStream;
    }

    /// <summary>
    /// Wraps this same instance, not a copy, in an EI operator with the given byte count.
    /// </summary>
    public override DraneZo.Operator GetOperator(int bytesCount)
    {
        InlineImage cloned = this;
        DraneZo.Operators.EI newOperator = new DraneZo.Operators.EI(bytesCount, (IContentWriter2)cloned);
        return newOperator;
    }
}
