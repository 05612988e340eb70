/*
 * Reads font dictionary entries token by token. HandleToken compares each incoming name with a
 * fixed set of decoded strings and sends it to one handler. That handler pulls its operands
 * through the ArgumentReader base and stores them on the shared FontParseState. When the
 * constructor's flag is set, six handlers also write their value again, shifted by an adjustment,
 * into an internal MemoryStream followed by trailing bytes, and set the modified flag. Callers
 * supply the adjustments through SetAdjustments and read the stream, the list and the flag back
 * through ekk, ekl and ekm.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Aspose.Font;

internal sealed class CffDictionaryHandler : ArgumentReader, mw
{
    /// <summary>
    /// The handlers shown write to this stream only inside their rewriteOffsets branches; ekk hands
    /// out this same instance.
    /// </summary>
    private MemoryStream output;
    private System.Collections.Generic.List<int> positions;
    /// <summary>
    /// Set to true by each rewrite, and no handler here ever sets it back to false; callers read it
    /// through ekm.
    /// </summary>
    private bool modified;
    private bool rewriteOffsets;

    /// <summary>
    /// Holds the amounts added to a value before it is written again; it keeps its default until
    /// SetAdjustments is called.
    /// </summary>
    private anz adjustments;
    /// <summary>
    /// Receives each value the handlers decode; the handlers only write to it and never read from
    /// it.
    /// </summary>
    private FontParseState state;

    /// <summary>
    /// a goes to the base reader, b is the state every handler fills, and c switches on the
    /// rewriting of the offset-like entries.
    /// </summary>
    public CffDictionaryHandler(CharStringContext a, FontParseState b, bool c)
        : base(a)
    {
        this.state = b;

        this.output = new MemoryStream();
        this.positions = new System.Collections.Generic.List<int>();
        this.rewriteOffsets = c;

        this.Initialize();
    }

    private void Initialize()
    {
    }

    /// <summary>
    /// Runs only the handler for the first name that matches the token; a token that matches no
    /// name is dropped without consuming any operands.
    /// </summary>
    public override void HandleToken(string a, IndexCursor b)
    {
        if (a == StringDecoder.GetString(1905215265))
        {
            this.HandleFirstIndex();
            return;
        }

        if (a == StringDecoder.GetString(1905215339))
        {
            this.HandleSecondIndex();
            return;
        }

        if (a == StringDecoder.GetString(1905215361))
        {
            this.HandleFourthIndex();
            return;
        }

        if (a == StringDecoder.GetString(1905215470))
        {
            this.HandleFifthIndex();
            return;
        }

        if (a == StringDecoder.GetString(1905215348))
        {
            this.HandleSixthIndex();
            return;
        }

        if (a == StringDecoder.GetString(1905215376))
        {
            this.HandleBoundingBox();
            return;
        }

        if (a == StringDecoder.GetString(1905215410))
        {
            this.HandleStage();
            return;
        }

        if (a == StringDecoder.GetString(1905215517))
        {
            this.HandleWidths();
            return;
        }

        if (a == StringDecoder.GetString(1905215283))
        {
            this.HandleStartPosition();
            return;
        }

        if (a == StringDecoder.GetString(1905215421))
        {
            this.HandleEndPosition();
            return;
        }

        if (a == StringDecoder.GetString(1905215528))
        {
            this.HandleLastTouch();
            return;
        }

        if (a == StringDecoder.GetString(1905215293))
        {
            this.HandleLimits();
            return;
        }

        if (a == StringDecoder.GetString(1905215600))
        {
            this.HandleThirdIndex();
            return;
        }

        if (a == StringDecoder.GetString(1905215632))
        {
            this.HandleDirty();
            return;
        }

        if (a == StringDecoder.GetString(1905215550))
        {
            this.HandleOffset();
            return;
        }

        if (a == StringDecoder.GetString(1905215674))
        {
            this.HandleMinBound();
            return;
        }

        if (a == StringDecoder.GetString(1905215698))
        {
            this.HandleMaxBound();
            return;
        }

        if (a == StringDecoder.GetString(1905215616))
        {
            this.HandleRevision();
            return;
        }

        if (a == StringDecoder.GetString(1905215723))
        {
            this.HandlePrecision();
            return;
        }

        if (a == StringDecoder.GetString(1905215487))
        {
            this.HandleMatrix();
            return;
        }

        if (a == StringDecoder.GetString(1905215564))
        {
            this.HandleLeading();
            return;
        }

        if (a == StringDecoder.GetString(1905215761))
        {
            this.HandleChecksum();
            return;
        }

        if (a == StringDecoder.GetString(1905215500))
        {
            this.HandleWeight();
            return;
        }

        if (a == StringDecoder.GetString(1905215655))
        {
            this.HandleSlot();
            return;
        }

        if (a == StringDecoder.GetString(1905215781))
        {
            this.HandleIgnored();
            return;
        }

        if (a == StringDecoder.GetString(1905215801))
        {
            this.HandleExtents();
            return;
        }

        if (a == StringDecoder.GetString(1905215740))
        {
            this.HandleTag();
            return;
        }

        if (a == StringDecoder.GetString(1905215815))
        {
            this.HandleIndex();
            return;
        }

        if (a == StringDecoder.GetString(1905215586))
        {
            this.HandleGroup();
            return;
        }

        if (a == StringDecoder.GetString(1905215436))
        {
            this.HandleVersion();
            return;
        }

        if (a == StringDecoder.GetString(1905215311))
        {
            this.HandleCursor();
            return;
        }

        if (a == StringDecoder.GetString(1905215321))
        {
            this.HandleMinimum();
            return;
        }

        if (a == StringDecoder.GetString(1905215455))
        {
            this.HandleMaximum();
            return;
        }

        if (a == StringDecoder.GetString(1905215395))
        {
            this.HandleSelected();
            return;
        }
    }

    public void HandleFirstIndex()
    {
        this.state.SetFirstIndex(this.ReadNumber());
    }

    public void HandleSecondIndex()
    {
        this.state.SetSecondIndex(this.ReadNumber());
    }

    public void HandleFourthIndex()
    {
        this.state.SetFourthIndex(this.ReadNumber());
    }

    public void HandleFifthIndex()
    {
        this.state.SetFifthIndex(this.ReadNumber());
    }

    public void HandleSixthIndex()
    {
        this.state.SetSixthIndex(this.ReadNumber());
    }

    /// <summary>
    /// The four values reach FontBBox in reverse of the order they were read: the fourth mgx result
    /// becomes the first argument and the first result becomes the last.
    /// </summary>
    public void HandleBoundingBox()
    {
        var a = this.Source().mgx();
        var b = this.Source().mgx();
        var c = this.Source().mgx();
        var d = this.Source().mgx();

        this.state.SetBoundingBox(new FontBBox(d, c, b, a));
    }

    public void HandleStage()
    {
        this.state.SetStage(this.ReadNumber());
    }

    public void HandleWidths()
    {
        this.state.SetWidths(this.ReadDoubleArray());
    }

    /// <summary>
    /// The state keeps the value as read, and only the copy that is written out is shifted. For
    /// example, 1000 with kvm equal to 24 writes the bytes oa.epb returns for 1024, then the byte
    /// 15, and then sets the modified flag.
    /// </summary>
    public void HandleStartPosition()
    {
        var a = this.ReadNumber();

        this.state.SetStartPosition(a);

        if (this.rewriteOffsets)
        {
            // If ReadNumber yields a fractional value, the int cast drops the fraction before the
            // adjustment is added.
            var b = oa.epb((int)a + this.GetAdjustments().kvm);
            this.ekk().Write(b, 0, b.Length);
            this.ekk().WriteByte(15);

            this.ekn(true);
        }
    }

    /// <summary>
    /// Follows the same pattern as HandleStartPosition, using kvl and the trailing byte 16.
    /// </summary>
    public void HandleEndPosition()
    {
        var a = this.ReadNumber();

        this.state.SetEndPosition(a);

        if (this.rewriteOffsets)
        {
            var b = oa.epb((int)a + this.GetAdjustments().kvl);
            this.ekk().Write(b, 0, b.Length);
            this.ekk().WriteByte(16);

            this.ekn(true);
        }
    }

    /// <summary>
    /// Follows the same pattern as HandleStartPosition, using kvo and the trailing byte 18.
    /// </summary>
    public void HandleLastTouch()
    {
        var a = this.ReadNumber();

        this.state.SetLastTouch(a);

        if (this.rewriteOffsets)
        {
            var b = oa.epb((int)a + this.GetAdjustments().kvo);
            this.ekk().Write(b, 0, b.Length);
            this.ekk().WriteByte(18);

            this.ekn(true);
        }
    }

    /// <summary>
    /// Reads two operands: the first becomes the lower limit and the second the upper, so the
    /// setters run in the opposite order to the reads. Only the lower limit is written out, shifted
    /// by kvq and followed by the byte 18.
    /// </summary>
    public void HandleLimits()
    {
        var a = (uint)this.ReadNumber();
        var b = this.ReadNumber();

        this.state.SetUpperLimit(b);
        this.state.SetLowerLimit(a);

        if (this.rewriteOffsets)
        {
            var c = oa.epb((int)a + this.GetAdjustments().kvq);
            this.ekk().Write(c, 0, c.Length);
            this.ekk().WriteByte(18);

            this.ekn(true);
        }
    }

    public void HandleThirdIndex()
    {
        this.state.SetThirdIndex(this.ReadNumber());
    }

    /// <summary>
    /// Takes one value straight from Source() instead of through ReadNumber, then stores its
    /// Convert.ToBoolean result.
    /// </summary>
    public void HandleDirty()
    {
        var a = this.Source().mgx();
        this.state.SetDirty(Convert.ToBoolean(a));
    }

    public void HandleOffset()
    {
        this.state.SetOffset(this.ReadNumber());
    }

    public void HandleMinBound()
    {
        this.state.SetMinBound(this.ReadNumber());
    }

    public void HandleMaxBound()
    {
        this.state.SetMaxBound(this.ReadNumber());
    }

    public void HandleRevision()
    {
        this.state.SetRevision(this.ReadNumber());
    }

    public void HandlePrecision()
    {
        this.state.SetPrecision(this.ReadNumber());
    }

    /// <summary>
    /// Six values go into the matrix in reverse of the order they were read, so the last value read
    /// becomes element 0 and the first becomes element 5.
    /// </summary>
    public void HandleMatrix()
    {
        var a = this.Source().mgx();
        var b = this.Source().mgx();
        var c = this.Source().mgx();
        var d = this.Source().mgx();
        var x = this.Source().mgx();
        var y = this.Source().mgx();

        this.state.SetMatrix(new Aspose.Font.TransformationMatrix(new double[] { y, x, d, c, b, a }));
    }

    public void HandleLeading()
    {
        this.state.SetLeading(this.ReadNumber());
    }

    public void HandleChecksum()
    {
        this.state.SetChecksum(this.ReadNumber());
    }

    public void HandleWeight()
    {
        this.state.SetWeight(this.ReadNumber());
    }

    public void HandleSlot()
    {
        this.state.SetSlot(this.ReadNumber());
    }

    /// <summary>
    /// Consumes no operands and changes no state.
    /// </summary>
    public void HandleIgnored()
    {
    }

    /// <summary>
    /// Three values read as a, b and c are stored as right, left and height. For example, reading
    /// 10, 20 and 30 gives right 10, left 20 and height 30. SetReady(true) runs only after all
    /// three are stored.
    /// </summary>
    public void HandleExtents()
    {
        var a = this.ReadNumber();
        var b = this.ReadNumber();
        var c = this.ReadNumber();

        this.state.SetHeight(c);
        this.state.SetLeft(b);
        this.state.SetRight(a);

        this.state.SetReady(true);
    }

    public void HandleTag()
    {
        this.state.SetTag(this.ReadNumber());
    }

    public void HandleIndex()
    {
        this.state.SetIndex(this.ReadNumber());
    }

    public void HandleGroup()
    {
        this.state.SetGroup(this.ReadNumber());
    }

    public void HandleVersion()
    {
        this.state.SetVersion(this.ReadNumber());
    }

    public void HandleCursor()
    {
        this.state.SetCursor(this.ReadNumber());
    }

    /// <summary>
    /// Unlike the other rewrites, a is added to kvp without an int cast, and the entry ends with
    /// two bytes, 12 then 36, instead of one.
    /// </summary>
    public void HandleMinimum()
    {
        var a = this.ReadNumber();
        this.state.SetMinimum(a);

        if (this.rewriteOffsets)
        {
            var b = oa.epb(a + this.GetAdjustments().kvp);
            this.ekk().Write(b, 0, b.Length);
            this.ekk().WriteByte(12);
            this.ekk().WriteByte(36);

            this.ekn(true);
        }
    }

    /// <summary>
    /// Mirrors HandleMinimum, using kvn and the bytes 12 then 37.
    /// </summary>
    public void HandleMaximum()
    {
        var a = this.ReadNumber();
        this.state.SetMaximum(a);

        if (this.rewriteOffsets)
        {
            var b = oa.epb(a + this.GetAdjustments().kvn);
            this.ekk().Write(b, 0, b.Length);
            this.ekk().WriteByte(12);
            this.ekk().WriteByte(37);

            this.ekn(true);
        }
    }

    public void HandleSelected()
    {
        this.state.SetSelected(this.ReadNumber());
    }

    /// <summary>
    /// Returns the stream instance itself, so callers see every byte the handlers have written so
    /// far.
    /// </summary>
    public System.IO.MemoryStream ekk()
    {
        return this.output;
    }      
    
    /// <summary>
    /// Returns the list instance held in the field, not a copy.
    /// </summary>
    public System.Collections.Generic.List<int> ekl()
    {
        return this.positions;
    }

    public bool ekm()
    {
        return this.modified;
    }

    /// <summary>
    /// Each rewrite calls this with true.
    /// </summary>
    public void ekn(bool a)
    {
        this.modified = a;
    }

    /// <summary>
    /// Returns whatever SetAdjustments last stored; every rewrite reads it again, so it should be
    /// set before any token that needs rewriting arrives.
    /// </summary>
    public anz GetAdjustments()
    {
        return this.adjustments;
    }

    /// <summary>
    /// The value can be replaced between tokens, because each rewrite reads the current value.
    /// </summary>
    public void SetAdjustments(anz a)
    {
        this.adjustments = a;
    }
}
