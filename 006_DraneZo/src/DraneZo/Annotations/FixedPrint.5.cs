namespace DraneZo.Annotations;



/// <summary>
/// Settings stored in the FixedPrint dictionary of one watermark annotation. The dictionary is
/// created on first access and then cached.
/// </summary>
public class FixedPrint
{
    #region constr

    /// <summary>
    ///     Creates fixed print object
    /// </summary>
    /// <param name="annotation">Annotation, for which fixed print object should be created.</param>
    internal FixedPrint(WatermarkAnnotation annotation)
    {
        _wmAnnotation = annotation;
    }

    #endregion


    #region inner fields

    private Matrix _matrix;

    private double _horizontalTranslation;

    private double _verticalTranslation;

    private INodeCollection _fixedPrint;

    private readonly WatermarkAnnotation _wmAnnotation;

    #endregion


    #region Helpers

    internal INodeCollection GetAppearance()
    {
        // A new dictionary is created only when the annotation has no FixedPrint entry. It is an
        // indirect object with the next object number and Type FixedPrint; an existing entry is
        // reused.
        if (_fixedPrint == null)
        {
            // check for fixed print dictionary
            if (!_wmAnnotation.GetEngineDict().ContainsKey("FixedPrint"))
            {
                var annotationDict = _wmAnnotation.GetEngineDict();
                var pdfDictionary = new PdfDictionary2((IElementContext)annotationDict);
                IOutlineNode fixedPrintObject = new PdfAnnotationObject((IElementContext)annotationDict,
                    annotationDict.GetRegistrar().NextObjectNumber(), 0, (INode3)pdfDictionary);
                pdfDictionary.SetItem("Type", new PdfName("FixedPrint"));
                _wmAnnotation.GetEngineDict().SetItem("FixedPrint", (INode3)fixedPrintObject);
            }

            _fixedPrint = _wmAnnotation.GetEngineDict()["FixedPrint"].ToCollection();
        }

        return _fixedPrint;
    }

    private WatermarkAnnotation GetWatermarkAnnotation()
    {
        var annotation = _wmAnnotation;
        return annotation;
    }

    #endregion

    /// <summary>
    ///     Gets or sets transformation matrix of the background - distance to move origin,
    ///     for instance: for 10 user space units to the right and -20 to top defines new origin will be in
    ///     the left buttom corner of the annotation rectangle.
    /// </summary>
    public Matrix Matrix
    {
        get
        {
            // Reads the stored array once and caches it. A Matrix entry that is not an array
            // leaves the getter returning null.
            if ((_matrix == null) && (GetAppearance().ContainsKey("Matrix")) && (GetAppearance()["Matrix"].GetArray() != null))
            {
                _matrix = new Matrix(GetAppearance()["Matrix"].GetArray());
            }

            return _matrix;
        }

        set
        {
            // value must be non-null because ToPdfArray is called on it.
            _matrix = value;
            GetAppearance().SetItem("Matrix", (INode3)_matrix.ToPdfArray(GetAppearance()));
        }
    }


    /// <summary>
    /// The getter returns the last value set through this object, starting at 0. An H entry already
    /// in the dictionary is not read.
    /// </summary>
    public double HorizontalTranslation
    {
        get
        {
            return _horizontalTranslation;
        }

        set
        {
            _horizontalTranslation = value;
            GetAppearance().SetItem("H", new PdfNumber(_horizontalTranslation));
        }
    }

    /// <summary>
    /// The getter returns the last value set through this object, starting at 0. A V entry already
    /// in the dictionary is not read.
    /// </summary>
    public double VerticalTranslation
    {
        get
        {
            return _verticalTranslation;
        }

        set
        {
            _verticalTranslation = value;
            GetAppearance().SetItem("V", new PdfNumber(_verticalTranslation));
        }
    }
}
