/*
 * Handles a section node that tracks table rows and cells as children are added. It is also driven
 * by command pairs that set a paragraph flag or a division flag. When not in the mode reported by
 * __n1d300a3e0d658ffa8f0c6a79, it owns a csat list and a range tracker, which the setup hook
 * creates and ResetLinks clears. Adding cells and rows calls the element visitor's EmitAt, Emit
 * and row-advance methods. CloseRow and FinishParagraph flush whatever cell is still pending.
 * Channel maps are collected in a list that clones copy at the outer level.
 */
using System.Collections.Generic;

internal abstract class LinkTarget : SheetBase
{
    private StyleSpec _pdfDocumentInfo;
    protected bool _boolP = false;
    protected bool _boolDiv = false;
    /// <summary>
    /// _isNewRow records that a row has been opened, and _cellDone that the latest cell reported
    /// itself finished; both control when pending output is emitted.
    /// </summary>
    private bool _isNewRow;
    private bool _firstCell = true;
    private bool _cellDone = true;
    /// <summary>
    /// Three levels of nesting: one entry per added map, each being lists of channels.
    /// </summary>
    private List<List<List<ChannelBase2>>> _channelMaps = new List<List<List<ChannelBase2>>>();
    public LinkTarget(Node10 element) : base(element)
    { }

    protected override object __n1f156c157205a82b42c270eb()
    {
        // new List<>(collection) copies only the outer list, so a clone and its source share the
        // inner map lists.
        LinkTarget aspText = (LinkTarget)base.__n1f156c157205a82b42c270eb();
        LinkTarget asposeText = aspText;
        List<List<List<ChannelBase2>>> list = new List<List<List<ChannelBase2>>>(_channelMaps);
        asposeText._channelMaps = list;
        return aspText;
    }

    public override void ReadIdentity(ParseContext context)
    {
        // Captured before the base runs, and later returned by __n89beabd38111474e9e069940.
        _pdfDocumentInfo = context.albj();
        base.ReadIdentity(context);
    }

    public override void __n719701aefac49ebdb4abe2dc(string name, IViewportInfo viewport, IStringTable strings, ParseContext context)
    {
        base.__n719701aefac49ebdb4abe2dc(name, viewport, strings, context);
        if (!__n1d300a3e0d658ffa8f0c6a79())
        {
            AssignNode node = __n3aa112e98260d5d503e2fd0a();
            // When a count is available, csat is pre-filled with that many null slots so positions
            // can be assigned by index; otherwise it starts empty.
            if (node.dlxc())
            {
                int num = node.dlxh();
                csat = new List<Countdown>(num);
                for (int i = 0; i < num; i++)
                {
                    csat.Add(null);
                }
            }
            else
            {
                csat = new List<Countdown>();
            }
            rangeTracker = new IdAllocator();
        }
    }

    public override void ResetLinks()
    {
        if (!__n1d300a3e0d658ffa8f0c6a79())
        {
            csat = null;
            rangeTracker = null;
        }
        // With neither flag set, the node is handed to ajwp(); otherwise the pending paragraph or
        // cell is finished instead.
        if (!_boolP && !_boolDiv)
        {
            ajww(StringDecoder2.GetString(1579544390), true);
            ajwp().__n5a6de9da698eca010d4b4784(this);
        }
        else
        {
            FinishParagraph();
        }
    }

    internal override LinkTarget CreateSection()
    {
        return this;
    }
    protected void FinishParagraph()
    {
        if (!__n1d300a3e0d658ffa8f0c6a79())
        {
            ElementVisitor visitor = __n3aa112e98260d5d503e2fd0a().dlxz();
            // A paragraph flag advances the visitor, and a cell not yet marked done is emitted.
            // Reset always follows either way.
            if (_boolP)
            {
                visitor.__nb4c437ccbe63ed1682fa1b83();
            }
            else if (!_cellDone)
            {
                visitor.Emit(this);
            }
            try
            {
                visitor.Reset();
            }
            catch (qhn parsingException)
            {
                // Parse errors from Reset are given ajwk before being rethrown.
                parsingException.dvna(ajwk);
                throw parsingException;
            }
        }
    }
    internal override void HandleCommand(IViewportInfo atom, string name, string value)
    {
        // Command names other than this one are ignored entirely, with no call to a base handler.
        if (StringDecoder2.GetString(1580666737).Equals(name))
        {
            if (value.Equals(StringDecoder2.GetString(1580666699)))
            {
                // This value is reported via ajwu if either flag is already set.
                if (_boolP || _boolDiv)
                {
                    ajwu(atom, StringDecoder2.GetString(1579542035), StringDecoder2.GetString(1579544447));
                    return;
                }
            }
            else if (value.Equals(StringDecoder2.GetString(1580666196)))
            {
                _boolP = true;
                // Setting the paragraph flag while the division flag is already on, or the reverse
                // below, is reported through the cast handler and stops there.
                if (_boolDiv)
                {
                    ObjectCaster.CastTo(ajwn().fbvr()).__n24ddcb98e935c9997fd84fd6(this, ajxd(), ajwm());
                    return;
                }
            }
            else if (value.Equals(StringDecoder2.GetString(1580663370)))
            {
                _boolDiv = true;
                if (_boolP)
                {
                    ObjectCaster.CastTo(ajwn().fbvr()).__n24ddcb98e935c9997fd84fd6(this, ajxd(), ajwm());
                    return;
                }
            }
            else
            {
                // Unrecognised values for the handled name are passed to ajwv.
                ajwv(atom, name, value);
            }
        }
    }
    internal override void AddChild(Node10 newChild)
    {
        if (!__n1d300a3e0d658ffa8f0c6a79())
        {
            PropertyId tag = (PropertyId)newChild.TypeCode();
            if (tag == PropertyId.FO_TABLE_CELL)
            {
                // The first cell after a non-row state starts output with EmitAt; later cells in
                // the same row skip this.
                if (!_isNewRow)
                {
                    __n3aa112e98260d5d503e2fd0a().dlxz().EmitAt(this);
                }
                _isNewRow = true;
                ImageXObjectInfo cell = (ImageXObjectInfo)(object)newChild;
                EnsureRange(cell, _firstCell);
                // A cell that reports IsJpegAlt is treated as complete: csat is compacted and the
                // cell emitted at once; otherwise it stays pending for CloseRow or
                // FinishParagraph.
                _cellDone = cell.IsJpegAlt();
                if (_cellDone)
                {
                    _firstCell = false;
                    rangeTracker.CompactList(csat);
                    __n3aa112e98260d5d503e2fd0a().dlxz().Emit(this);
                }
            }
            else if (tag == PropertyId.FO_TABLE_ROW)
            {
                if (!_isNewRow)
                {
                    __n3aa112e98260d5d503e2fd0a().dlxz().EmitAt(this);
                }
                else
                {
                    rangeTracker.CompactList(csat);
                    __n3aa112e98260d5d503e2fd0a().dlxz().__nb4c437ccbe63ed1682fa1b83();
                }
                _isNewRow = true;
                __n3aa112e98260d5d503e2fd0a().dlxz().VisitFrame((ProfileComponent)(object)newChild);
            }
        }
        // The base add runs last in every case, after the row and cell bookkeeping.
        base.AddChild(newChild);
    }
    internal void AddChannelMap(List<List<ChannelBase2>> map)
    {
        this._channelMaps.Add(map);
    }

    public List<List<List<ChannelBase2>>> GetChannelMaps()
    {
        return this._channelMaps;
    }

    public override StyleSpec __n89beabd38111474e9e069940()
    {
        return _pdfDocumentInfo;
    }
    public bool IsOwner(ProfileComponent element)
    {
        // No recorded owner means any element is accepted; otherwise only the identical reference
        // matches.
        if (this.fpzt == null)
        {
            return true;
        }
        return (object)this.fpzt == (object)element;
    }
    internal void CloseRow()
    {
        // Does nothing unless a row was opened; a cell still pending is compacted and emitted
        // here.
        if (_isNewRow)
        {
            _firstCell = false;
            if (!_cellDone)
            {
                rangeTracker.CompactList(csat);
                __n3aa112e98260d5d503e2fd0a().dlxz().Emit(this);
            }
        }
    }
}
