/*
 * Dictionary-like PDF object keyed by string with IStreamObject values. It also exposes eleven
 * getter and setter pairs for INumericValue entries: state position and count, fill, stroke, font,
 * line, clip, matrix, color, image and shadow.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IGraphicsStateCollection : PdfStream, INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
    /// <summary>
    /// GetStateAt takes no index, so it reads one stored value and does not look up an entry by
    /// position.
    /// </summary>
    INumericValue GetStateAt();
    void SetStateAt(INumericValue value);
    INumericValue GetStateCount();
    void SetStateCount(INumericValue value);
    INumericValue GetFillState();
    void SetFillState(INumericValue value);
    INumericValue GetStrokeState();
    void SetStrokeState(INumericValue value);
    INumericValue GetFontState();
    void SetFontState(INumericValue value);
    INumericValue GetLineState();
    void SetLineState(INumericValue value);
    INumericValue GetClipState();
    void SetClipState(INumericValue value);
    INumericValue GetMatrixState();
    void SetMatrixState(INumericValue value);
    INumericValue GetColorState();
    void SetColorState(INumericValue value);
    INumericValue GetImageState();
    void SetImageState(INumericValue value);
    INumericValue GetShadowState();
    void SetShadowState(INumericValue value);
}
