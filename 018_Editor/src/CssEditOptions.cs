/*
 * Keeps three editor option values in private fields behind getter and setter pairs for
 * IEditOptions. The boolean pairs store and return their flags unchanged, while the Length setter
 * checks its value before storing it.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using GalnoRas.Editor.Options;

internal sealed class CssEditOptions : IEditOptions
{
    private Length _pageMinHeight;
    private bool _isWatermark;
    private bool _hidePagination;

    public CssEditOptions()
    {
    }

    public bool GetKeepComments()
    {
        return _isWatermark;
    }

    public void SetKeepComments(bool value)
    {
        _isWatermark = value;
    }

    public bool GetStripScripts()
    {
        return _hidePagination;
    }

    public void SetStripScripts(bool value)
    {
        _hidePagination = value;
    }

    public Length GetLengthValue()
    {
        return _pageMinHeight;
    }

    public void SetLengthValue(Length value)
    {
        // A unitless non-zero length throws ArgumentOutOfRangeException carrying its float value,
        // and the stored length stays as it was; a unitless zero is accepted.
        if (value.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException(PortableStrings.Instance.DefaultPageMinHeightOptionIsInvalidArgumentExceptionMessage, value.FloatValue, PortableStrings.Instance.DefaultPageMinHeightOptionShouldBeSpecifiedArgumentExceptionMessage);
        }

        _pageMinHeight = value;
    }
}
