/// <summary>
/// Builds nine ParagraphProperties for indent levels 0 to 8, plus one separate base instance that
/// GetSink returns. Each level after the first is given the level before it through
/// AddFromParagraph, and that level's tab stops are merged into it, which forms a chain from level
/// 1 up to level 8. Level 0 is given the base instance in the same way, but only after the loop, so
/// levels 1 to 8 were already built from level 0 before that step. The ordinal getters return
/// levels by position, where first is index 0 and ninth is index 8. GetNodeAt reaches any level by
/// index and throws IndexOutOfRangeException outside 0 to 8.
/// </summary>
internal sealed class SignalBank
{
    private ParagraphProperties _cursorOperatorConnector;
    private ParagraphProperties[] _layersOperatorConnector = new ParagraphProperties[9];

    public SignalBank()
    {
        for (var i = 0; i < _layersOperatorConnector.Length; i++)
        {
            _layersOperatorConnector[i] = new ParagraphProperties();
            _layersOperatorConnector[i].SetIndentLevel(i);
            if (i > 0)
            {
                _layersOperatorConnector[i].AddFromParagraph(_layersOperatorConnector[i - 1]);
                _layersOperatorConnector[i].GetTabStops().MergeFrom(_layersOperatorConnector[i - 1].GetTabStops());
            }
        }

        _cursorOperatorConnector = new ParagraphProperties();
        _layersOperatorConnector[0].AddFromParagraph(_cursorOperatorConnector);
        _layersOperatorConnector[0].GetTabStops().MergeFrom(_cursorOperatorConnector.GetTabStops());
    }

    public ParagraphProperties GetNodeAt(int index)
    {
        return _layersOperatorConnector[index];
    }

    public ParagraphProperties GetFourthNode()
    {
        return _layersOperatorConnector[3];
    }

    public ParagraphProperties GetEighthNode()
    {
        return _layersOperatorConnector[7];
    }

    public ParagraphProperties GetSixthNode()
    {
        return _layersOperatorConnector[5];
    }

    public ParagraphProperties GetSink()
    {
        return _cursorOperatorConnector;
    }

    public ParagraphProperties GetNinthNode()
    {
        return _layersOperatorConnector[8];
    }

    public ParagraphProperties GetSecondNode()
    {
        return _layersOperatorConnector[1];
    }

    public ParagraphProperties GetSeventhNode()
    {
        return _layersOperatorConnector[6];
    }

    public ParagraphProperties GetFifthNode()
    {
        return _layersOperatorConnector[4];
    }

    public ParagraphProperties GetThirdNode()
    {
        return _layersOperatorConnector[2];
    }

    public ParagraphProperties GetFirstNode()
    {
        return _layersOperatorConnector[0];
    }
}
