/// <summary>
/// Replays a binary record stream taken from the document onto the drawer's Canvas. DrawContent
/// walks the stream record by record, reading an int type and an int byte size, and PlayRecord
/// dispatches on the type to a handler. Each handler reads the remaining fields through the shared
/// reader and forwards them to the Canvas, to the graphics state from GetState(), or to the
/// current-position helpers. Object records build pens, brushes, fonts and palettes and register
/// them with AddCommand. The bitBlt and ansiText flags are set only around a delegated call, so one
/// parser serves two record layouts.
/// </summary>
internal sealed class EmfRecordPlayer : ShapeDrawer2
{
    /// <summary>
    /// Nesting count of the push and pop state records: it is raised after PushState and lowered
    /// before PopState.
    /// </summary>
    private int saveDepth = 0;
    /// <summary>
    /// True only while ReadBitBlt is running ReadStretchBlt. In that mode the second rectangle
    /// reuses the first rectangle's width and height instead of reading two further fields.
    /// </summary>
    private bool bitBlt = false;
    /// <summary>
    /// True only while ExtTextOutA is running ExtTextOutW; it makes ReadEmrText decode single-byte
    /// text with Encoding.Default.
    /// </summary>
    private bool ansiText = false;
    /// <summary>
    /// Both fields are set from the same stream in DrawContent. ReadEmrText reads ANSI bytes
    /// straight from the stream between reader calls.
    /// </summary>
    private BinaryStreamReader2    reader;
    private global::System.IO.Stream stream;
    public EmfRecordPlayer()
    {
    }
    /// <summary>
    /// Starts at the offset the document supplies and stops at the end of the stream, at a
    /// truncated header, at a size below 8, or when PlayRecord returns false.
    /// </summary>
    protected override void DrawContent()
    {
        global::System.IO.Stream stream1 = this.GetDocument().hfa();
        stream1.Position = this.GetDocument().hfb();
        this.reader = new BinaryStreamReader2(stream1);
        this.stream = stream1;
        while (stream1.Position < stream1.Length)
        {
            // Fewer than 8 bytes left cannot hold the type and size fields, so playback ends.
            if ((stream1.Position + 8) > stream1.Length)
            {
                return;
            }
            int num1 = (int)stream1.Position;
            bpd Off4 = (bpd)this.reader.ReadInt32();
            int num2 = this.reader.ReadInt32();
            // A size below 8 would not move past its own header. Without this check a zero size
            // would set the position back to the same record and loop forever.
            if (num2 < 8)
            {
                return;
            }
            if (!this.PlayRecord(Off4))
            {
                return;
            }
            // Realigns to the next record whatever the handler consumed. A record at 100 with size
            // 36 always leaves the stream at 136, so skipped, unknown or partly read fields cannot
            // shift later records.
            int num3 = num1 + num2;
            if (stream1.Position != num3)
            {
                stream1.Position = num3;
            }
        }
    }
    /// <summary>
    /// Returns false only for types 0 and 0xe, which end playback. Every other type, known or not,
    /// returns true, and DrawContent skips any bytes the handler left unread.
    /// </summary>
    private bool PlayRecord(bpd Off4)
    {
        bpd bpd1 = Off4;
        switch (bpd1)
        {
            case (bpd)0x4c:
            {
                this.ReadBitBlt();
                break;
            }

            case (bpd)0x4d:
            {
                this.ReadStretchBlt();
                break;
            }

            case (bpd)0x51:
            {
                this.ReadStretchDibits();
                break;
            }

            case (bpd)0x1d:
            {
                this.CloseRectangle(this.reader.ReadRectangleF());
                break;
            }

            case (bpd)0x4b:
            {
                this.SelectClipRegion();
                break;
            }

            case (bpd)0x1e:
            {
                this.OpenRectangle(this.reader.ReadRectangleF());
                break;
            }

            case (bpd)0x1a:
            {
                this.TranslateBy(this.reader.ReadSizeF());
                break;
            }

            case (bpd)0x43:
            {
                this.SelectClipPath();
                break;
            }

            case (bpd)0x1c:
            {
                this.SetMetaRegion();
                break;
            }

            case (bpd)0x0:
            {
                return false;
            }

            case (bpd)0xe:
            {
                return false;
            }

            case (bpd)0x2d:
            {
                this.DrawArc((pg)0);
                break;
            }

            case (bpd)0x37:
            {
                this.DrawArc((pg)2);
                break;
            }

            case (bpd)0x2e:
            {
                this.DrawChord();
                break;
            }

            case (bpd)0x2a:
            {
                this.DrawEllipse();
                break;
            }

            case (bpd)0x53:
            {
                this.ExtTextOutA();
                break;
            }

            case (bpd)0x54:
            {
                this.ExtTextOutW();
                break;
            }

            case (bpd)0x3e:
            {
                this.FillPath();
                break;
            }

            case (bpd)0x47:
            {
                this.FillRegion();
                break;
            }

            case (bpd)0x48:
            {
                this.FrameRegion();
                break;
            }

            case (bpd)0x36:
            {
                this.SetPositionWithClip(this.reader.ReadPointF());
                break;
            }

            case (bpd)0x4a:
            {
                this.PaintRegion();
                break;
            }

            case (bpd)0x2f:
            {
                this.DrawPie();
                break;
            }

            case (bpd)0x2:
            {
                this.DrawPolyBezier((pg)0);
                break;
            }

            case (bpd)0x55:
            {
                this.DrawPolyBezier((pg)1);
                break;
            }

            case (bpd)0x5:
            {
                this.DrawPolyBezier((pg)2);
                break;
            }

            case (bpd)0x58:
            {
                this.DrawPolyBezier((pg)3);
                break;
            }

            case (bpd)0x38:
            {
                this.DrawPolyDraw((pg)0);
                break;
            }

            case (bpd)0x5c:
            {
                this.DrawPolyDraw((pg)1);
                break;
            }

            case (bpd)0x3:
            {
                this.DrawPolygon((pg)0);
                break;
            }

            case (bpd)0x56:
            {
                this.DrawPolygon((pg)1);
                break;
            }

            case (bpd)0x4:
            {
                this.DrawPolyline((pg)0);
                break;
            }

            case (bpd)0x57:
            {
                this.DrawPolyline((pg)1);
                break;
            }

            case (bpd)0x6:
            {
                this.DrawPolyline((pg)2);
                break;
            }

            case (bpd)0x59:
            {
                this.DrawPolyline((pg)3);
                break;
            }

            case (bpd)0x8:
            {
                this.DrawPolyPolygon((pg)0);
                break;
            }

            case (bpd)0x5b:
            {
                this.DrawPolyPolygon((pg)1);
                break;
            }

            case (bpd)0x7:
            {
                this.DrawPolyPolyline((pg)0);
                break;
            }

            case (bpd)0x5a:
            {
                this.DrawPolyPolyline((pg)1);
                break;
            }

            case (bpd)0x61:
            {
                this.PolyTextOutW();
                break;
            }

            case (bpd)0x60:
            {
                this.PolyTextOutA();
                break;
            }

            case (bpd)0x2b:
            {
                this.ClipRect(this.reader.ReadRectangleF());
                break;
            }

            case (bpd)0x2c:
            {
                this.RoundRect();
                break;
            }

            case (bpd)0xf:
            {
                this.SetPixel();
                break;
            }

            case (bpd)0x3f:
            {
                this.StrokeAndFillPath();
                break;
            }

            case (bpd)0x40:
            {
                this.StrokePath();
                break;
            }

            case (bpd)0x27:
            {
                this.CreateBrushIndirect();
                break;
            }

            case (bpd)0x5e:
            {
                this.CreateDibPatternBrush();
                break;
            }

            case (bpd)0x5d:
            {
                this.CreateMonoBrush();
                break;
            }

            case (bpd)0x31:
            {
                this.CreatePalette();
                break;
            }

            case (bpd)0x5f:
            {
                this.CreateExtPen();
                break;
            }

            case (bpd)0x52:
            {
                this.CreateFont();
                break;
            }

            case (bpd)0x26:
            {
                this.CreatePen();
                break;
            }

            case (bpd)0x28:
            {
                this.AddIndexedCommand(this.reader.ReadInt32());
                break;
            }

            case (bpd)0x25:
            {
                this.SetIndex(this.reader.ReadInt32());
                break;
            }

            case (bpd)0x3b:
            {
                this.BeginPath();
                break;
            }

            case (bpd)0x3d:
            {
                this.CloseFigure();
                break;
            }

            case (bpd)0x3c:
            {
                this.EndPath();
                break;
            }

            case (bpd)0x49:
            {
                this.InvertRegion();
                break;
            }

            case (bpd)0x1b:
            {
                this.SetPositionNoClip(this.reader.ReadPointF());
                break;
            }

            case (bpd)0x22:
            {
                this.saveDepth = this.saveDepth - 1;
                this.PopState();
                break;
            }

            case (bpd)0x21:
            {
                this.PushState();
                this.saveDepth = this.saveDepth + 1;
                break;
            }

            case (bpd)0x1f:
            {
                // Both size records read four ints through ScaleSize. Type 0x1f scales the bounds
                // size and resizes, while 0x20 scales the size held in the graphics state and
                // rescales.
                this.ResizeTo(this.ScaleSize(this.GetBounds().Size));
                break;
            }

            case (bpd)0x20:
            {
                this.ScaleTo(this.ScaleSize(this.GetState().uad().Size));
                break;
            }

            case (bpd)0x19:
            {
                this.SetColor(this.reader.ReadRgb());
                break;
            }

            case (bpd)0x12:
            {
                this.ApplyLayer((EnumKind)this.reader.ReadInt32());
                break;
            }

            case (bpd)0x62:
            {
                this.SetIcmMode();
                break;
            }

            case (bpd)0x11:
            {
                this.ApplyStyle((CharsetKind)this.reader.ReadInt32());
                break;
            }

            case (bpd)0x13:
            {
                this.SetPolyFillMode();
                break;
            }

            case (bpd)0x14:
            {
                this.SetRop2();
                break;
            }

            case (bpd)0x15:
            {
                this.SetStretchMode();
                break;
            }

            case (bpd)0x16:
            {
                this.SetFormat((AimKind)this.reader.ReadInt32());
                break;
            }

            case (bpd)0x18:
            {
                this.SetFillColor(this.reader.ReadRgb());
                break;
            }

            case (bpd)0xb:
            {
                this.SetSizeAndApply(this.reader.ReadSizeF());
                break;
            }

            case (bpd)0xc:
            {
                this.MoveToPoint(this.reader.ReadPointF());
                break;
            }

            case (bpd)0x9:
            {
                this.ScaleTo(this.reader.ReadSizeF());
                break;
            }

            case (bpd)0xa:
            {
                this.MoveTo(this.reader.ReadPointF());
                break;
            }

            case (bpd)0x24:
            {
                this.ModifyWorldTransform();
                break;
            }

            case (bpd)0x23:
            {
                this.SetWorldTransform();
                break;
            }

            // Types 0x63 to 0x7a are accepted and ignored, just like unknown types.
            case (bpd)0x63:
            {
                break;
            }

            case (bpd)0x64:
            {
                break;
            }

            case (bpd)0x65:
            {
                break;
            }

            case (bpd)0x66:
            {
                break;
            }

            case (bpd)0x67:
            {
                break;
            }

            case (bpd)0x68:
            {
                break;
            }

            case (bpd)0x69:
            {
                break;
            }

            case (bpd)0x6a:
            {
                break;
            }

            case (bpd)0x6b:
            {
                break;
            }

            case (bpd)0x6c:
            {
                break;
            }

            case (bpd)0x6d:
            {
                break;
            }

            case (bpd)0x6e:
            {
                break;
            }

            case (bpd)0x6f:
            {
                break;
            }

            case (bpd)0x70:
            {
                break;
            }

            case (bpd)0x71:
            {
                break;
            }

            case (bpd)0x72:
            {
                break;
            }

            case (bpd)0x73:
            {
                break;
            }

            case (bpd)0x74:
            {
                break;
            }

            case (bpd)0x75:
            {
                break;
            }

            case (bpd)0x76:
            {
                break;
            }

            case (bpd)0x77:
            {
                break;
            }

            case (bpd)0x78:
            {
                break;
            }

            case (bpd)0x79:
            {
                break;
            }

            case (bpd)0x7a:
            {
                break;
            }

            default:
            {
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// Reads the fields in stream order and discards the bounds rectangle and the unnamed ints.
    /// Ints one and two plus the last two build the first rectangle, so 10, 20, …, 100, 50 gives
    /// (10, 20, 100, 50); ints three to six build the second.
    /// </summary>
    private void ReadStretchDibits()
    {
        this.reader.ReadRectangleF();
        int num1 = this.reader.ReadInt32();
        int num2 = this.reader.ReadInt32();
        int num3 = this.reader.ReadInt32();
        int num4 = this.reader.ReadInt32();
        int num5 = this.reader.ReadInt32();
        int num6 = this.reader.ReadInt32();
        this.reader.ReadInt32();
        int num7 = this.reader.ReadInt32();
        this.reader.ReadInt32();
        int num8 = this.reader.ReadInt32();
        this.reader.ReadInt32();
        this.reader.ReadInt32();
        int num9 = this.reader.ReadInt32();
        int num10 = this.reader.ReadInt32();
        global::System.Drawing.RectangleF rectangleF1 = new global::System.Drawing.RectangleF((float)num1, (float)num2, (float)num9, (float)num10);
        // A zero data size means no image bytes are built, and only the first rectangle goes to
        // the Canvas.
        if (num8 == 0)
        {
            this.Canvas.__n2ba16aaa2bf57038a063261d(rectangleF1);
            return;
        }
        // The image bytes come from BuildWmfWithData, which is given the shared reader and the
        // ints read as num7 and num8.
        byte[] buffer1 = ImageFormatDetector.BuildWmfWithData( this.reader, num7, num8);
        global::System.Drawing.RectangleF rectangleF2 = new global::System.Drawing.RectangleF((float)num3, (float)num4, (float)num5, (float)num6);
        this.Canvas.__n3c7b7f191d20f014d1a1202c(rectangleF2, rectangleF1, buffer1);
        return;
    }

    /// <summary>
    /// Builds rectangleF1 from the first four ints, then reads a raster-operation value, two more
    /// ints, a matrix, a colour and the data fields. ReadBitBlt reuses this method with bitBlt set.
    /// </summary>
    private void ReadStretchBlt()
    {
        this.reader.ReadRectangleF();
        int num1 = this.reader.ReadInt32();
        int num2 = this.reader.ReadInt32();
        int num3 = this.reader.ReadInt32();
        int num4 = this.reader.ReadInt32();
        ImageKind2 boc1 = (ImageKind2)this.reader.ReadInt32();
        int num5 = this.reader.ReadInt32();
        int num6 = this.reader.ReadInt32();
        TransformMatrix cqf1 = this.reader.ReadMatrix();
        ArgbColor agd1 = this.reader.ReadRgb();
        this.reader.ReadInt32();
        this.reader.ReadInt32();
        int num7 = this.reader.ReadInt32();
        this.reader.ReadInt32();
        int num8 = this.reader.ReadInt32();
        global::System.Drawing.RectangleF rectangleF1 = new global::System.Drawing.RectangleF((float)num1, (float)num2, (float)num3, (float)num4);
        // With a zero data size no image is read. Operations 0xcc0020 and 0xf00021 pass only the
        // rectangle to the Canvas, 0x5a0049 sets Finished, and any other operation draws nothing.
        if (num8 == 0)
        {
            ImageKind2 boc2 = boc1;
            if (((boc2 == ((ImageKind2)0xcc0020)) || (boc2 == ((ImageKind2)0xf00021))))
            {
                this.Canvas.__n2ba16aaa2bf57038a063261d(rectangleF1);
            }
            else
            {
                if (boc2 == ((ImageKind2)0x5a0049))
                {
                    this.Finished = true;
                }
            }

            return;
        }

        // These sizes must be read before BuildWmfWithData because the reader only moves forward.
        // In BitBlt mode they reuse ints three and four, so a 64 x 32 first rectangle gives a 64 x
        // 32 second rectangle and no extra fields are read.
        int num9 = this.bitBlt ? num3 : this.reader.ReadInt32();
        int num10 = this.bitBlt ? num4 : this.reader.ReadInt32();
        byte[] buffer1 = ImageFormatDetector.BuildWmfWithData( this.reader, num7, num8);
        global::System.Drawing.RectangleF rectangleF2 = new global::System.Drawing.RectangleF((float)num5, (float)num6, (float)num9, (float)num10);
        this.Canvas.__n3c7b7f191d20f014d1a1202c(rectangleF2, rectangleF1, cqf1, agd1, boc1, buffer1);
        return;
    }

    /// <summary>
    /// The finally block clears bitBlt even if parsing throws, so a later StretchBlt record still
    /// reads its own two size fields.
    /// </summary>
    private void ReadBitBlt()
    {
        this.bitBlt = true;
        try
        {
            this.ReadStretchBlt();
        }
        finally
        {
            this.bitBlt = false;
        }
        return;
    }

    /// <summary>
    /// GetState().tzu is overloaded; the enum type each handler casts to picks which state setting
    /// the record changes.
    /// </summary>
    private void SetStretchMode()
    {
        this.GetState().tzu((g)this.reader.ReadInt32());
        return;
    }

    /// <summary>
    /// Reads a matrix and a mode int and passes both to the state, then makes the same no-argument
    /// Canvas call as SetWorldTransform. SetWorldTransform follows the same steps without a mode.
    /// </summary>
    private void ModifyWorldTransform()
    {
        TransformMatrix cqf1 = this.reader.ReadMatrix();
        ccu ccu1 = (ccu)this.reader.ReadInt32();
        this.GetState().tzu(cqf1, ccu1);
        this.Canvas.__ndbd2664eeea0a2c81bfdad1c();
        return;
    }

    private void SetWorldTransform()
    {
        TransformMatrix cqf1 = this.reader.ReadMatrix();
        this.GetState().tzu(cqf1);
        this.Canvas.__ndbd2664eeea0a2c81bfdad1c();
        return;
    }

    /// <summary>
    /// Path records carry no fields beyond the header, so these handlers only call the Canvas.
    /// DrawContent's realignment covers the record size.
    /// </summary>
    private void BeginPath()
    {
        this.Canvas.__ndf3edb8390790e39afc44db1();
    }

    private void EndPath()
    {
        this.Canvas.__nfcdb375092a7ee81ec17bdf2();
    }

    private void CloseFigure()
    {
        this.Canvas.__n0936e7d65f1ebbfcf2ee81df();
    }

    private void FillPath()
    {
        this.Canvas.__nd2f09317f7e1ba767db3ad0f();
    }

    private void StrokePath()
    {
        this.Canvas.__n70d97fddd8b36bb3225c333f();
    }

    private void StrokeAndFillPath()
    {
        this.Canvas.__n7592aa4df8040b02e35d52c9();
    }

    private void SetIcmMode()
    {
        this.GetState().tzu((cuk)this.reader.ReadInt32());
        return;
    }

    /// <summary>
    /// Skips the bounds and one int, then reads an index. The region is read next and passed with a
    /// null line style and GetState().tzz(index) as the third argument.
    /// </summary>
    private void FillRegion()
    {
        this.reader.ReadRectangleF();
        this.reader.ReadInt32();
        int num1 = this.reader.ReadInt32();
        aun aun1 = this.ReadRegion();
        this.Canvas.__n3c7b7f191d20f014d1a1202c(aun1, (LineStyle2)null, this.GetState().tzz(num1));
        return;
    }

    /// <summary>
    /// The region follows the index and the numeric fields, so it is read last. The line style is
    /// built from GetState().tzz(num1) and the next int converted to float.
    /// </summary>
    private void FrameRegion()
    {
        this.reader.ReadRectangleF();
        this.reader.ReadInt32();
        int num1 = this.reader.ReadInt32();
        int num2 = this.reader.ReadInt32();
        this.reader.ReadInt32();
        LineStyle2 fd1 = new LineStyle2(this.GetState().tzz(num1), (float)num2);
        aun aun1 = this.ReadRegion();
        this.Canvas.__n3c7b7f191d20f014d1a1202c(aun1, fd1, (MarkupNode)null);
        return;
    }

    /// <summary>
    /// Passes the region with a black LineStyle2 and no markup node.
    /// </summary>
    private void InvertRegion()
    {
        this.reader.ReadRectangleF();
        this.reader.ReadInt32();
        aun aun1 = this.ReadRegion();
        this.Canvas.__n3c7b7f191d20f014d1a1202c(aun1, new LineStyle2(ArgbColor.Black), (MarkupNode)null);
        return;
    }

    /// <summary>
    /// Uses GetState().tzy() in place of an index lookup, with no line style.
    /// </summary>
    private void PaintRegion()
    {
        this.reader.ReadRectangleF();
        this.reader.ReadInt32();
        aun aun1 = this.ReadRegion();
        this.Canvas.__n3c7b7f191d20f014d1a1202c(aun1, (LineStyle2)null, this.GetState().tzy());
        return;
    }

    /// <summary>
    /// Each call creates a new region object that parses itself from the shared reader.
    /// </summary>
    private aun ReadRegion()
    {
        aun aun1 = new aun();
        aun1.mws(this.reader);
        return aun1;
    }

    /// <summary>
    /// The Canvas call is made before the two ints are read; those ints are only consumed.
    /// </summary>
    private void SelectClipRegion()
    {
        this.Canvas.__n2ba16aaa2bf57038a063261d();
        this.reader.ReadInt32();
        this.reader.ReadInt32();
        return;
    }

    private void SelectClipPath()
    {
        ctz ctz1 = (ctz)this.reader.ReadInt32();
        this.Canvas.__n3c7b7f191d20f014d1a1202c(ctz1);
        return;
    }

    /// <summary>
    /// Reads no fields and passes a null Region to the state.
    /// </summary>
    private void SetMetaRegion()
    {
        this.GetState().tzu((global::System.Drawing.Region)null);
        return;
    }

    /// <summary>
    /// The fill mode is stored first, because the value from uaj() that goes to the Canvas is read
    /// back from the state.
    /// </summary>
    private void SetPolyFillMode()
    {
        this.GetState().tzu((FillMode2)this.reader.ReadInt32());
        this.Canvas.__n3c7b7f191d20f014d1a1202c(this.GetState().uaj());
        return;
    }

    /// <summary>
    /// The unsigned value is cast to int before the enum cast.
    /// </summary>
    private void SetRop2()
    {
        this.GetState().tzu((UInt16TypeKind)((int)this.reader.ReadUInt32()));
        return;
    }

    /// <summary>
    /// Reads two numerator/denominator pairs, X first and then Y. A zero denominator throws
    /// InvalidOperationException instead of producing infinity. A 200 x 100 size with 3/2 and 1/4
    /// gives 300 x 25.
    /// </summary>
    private global::System.Drawing.SizeF ScaleSize(global::System.Drawing.SizeF sizeF1)
    {
        int num1 = this.reader.ReadInt32();
        int num2 = this.reader.ReadInt32();
        int num3 = this.reader.ReadInt32();
        int num4 = this.reader.ReadInt32();
        if ((num2 == 0) || (num4 == 0))
        {
            throw new global::System.InvalidOperationException(StringTable.GetString2(-231350359));
        }
        return new global::System.Drawing.SizeF((sizeF1.Width * num1) / num2, (sizeF1.Height * num3) / num4);
    }

    /// <summary>
    /// Uses the same record layout as ExtTextOutW; the flag only changes how ReadEmrText decodes
    /// characters. The finally block resets the flag even when parsing fails.
    /// </summary>
    private void ExtTextOutA()
    {
        this.ansiText = true;
        try
        {
            this.ExtTextOutW();
        }
        finally
        {
            this.ansiText = false;
        }
        return;
    }

    /// <summary>
    /// Reads the reference point and the character count. A zero count returns at once and leaves
    /// the rest of the record to DrawContent's realignment.
    /// </summary>
    private void ReadEmrText()
    {
        global::System.Drawing.PointF pointF1 = this.reader.ReadPointF();
        int num1 = this.reader.ReadInt32();
        if (num1 == 0)
        {
            return;
        }
        this.reader.ReadInt32();
        int num2 = this.reader.ReadInt32();
        this.reader.ReadRectangleF();
        this.reader.ReadInt32();
        string text1;
        // When bit 0x10 of the options int is set, the characters are read as 16-bit codes and
        // mapped through MapGlyphs. Otherwise ansiText chooses between bytes and UTF-16 text.
        if ((num2 & 0x10) != 0)
        {
            int[] buffer1 = this.reader.ReadInt16Array(num1);
            text1 = this.MapGlyphs(buffer1);
        }
        else if (this.ansiText)
        {
            byte[] buffer2 = new byte[num1];
            // Uses the count actually read, so a short stream yields a shorter string instead of
            // trailing zero bytes.
            int num3 = this.stream.Read(buffer2, 0, num1);
            text1 = global::System.Text.Encoding.Default.GetString(buffer2, 0, num3);
        }
        else
        {
            text1 = this.reader.ReadUnicodeString(num1);
        }
        this.Canvas.__n3c7b7f191d20f014d1a1202c(pointF1, text1);
        return;
    }

    /// <summary>
    /// Returns an empty string when any link of GetState().uac().yef().seh() is null. Otherwise it
    /// appends the text FindByCode gives for each code, in order.
    /// </summary>
    private string MapGlyphs(int[] buffer1)
    {
        if ((((this.GetState().uac() == null) || (this.GetState().uac().yef() == null)) || (this.GetState().uac().yef().seh() == null)))
        {
            return string.Empty;
        }
        GlyphMap bry1 = this.GetState().uac().yef().seh();
        global::System.Text.StringBuilder stringBuilder1 = new global::System.Text.StringBuilder(buffer1.Length);
        for (int num1 = 0; (num1 < buffer1.Length); num1 = num1 + 1)
        {
            stringBuilder1.Append(bry1.FindByCode(buffer1[num1]).zwi());
        }
        return stringBuilder1.ToString();
    }

    /// <summary>
    /// Skips the bounds, one int and two floats before the text structure.
    /// </summary>
    private void ExtTextOutW()
    {
        this.reader.ReadRectangleF();
        this.reader.ReadInt32();
        this.reader.ReadSingle();
        this.reader.ReadSingle();
        this.ReadEmrText();
        return;
    }

    /// <summary>
    /// Shares the PolyTextOutA parser.
    /// </summary>
    private void PolyTextOutW()
    {
        this.PolyTextOutA();
        return;
    }

    /// <summary>
    /// After the common header fields, reads a count and parses that many text entries back to
    /// back. A zero or negative count draws nothing.
    /// </summary>
    private void PolyTextOutA()
    {
        this.reader.ReadRectangleF();
        this.reader.ReadInt32();
        this.reader.ReadSingle();
        this.reader.ReadSingle();
        int num1 = this.reader.ReadInt32();
        for (int num2 = 0; (num2 < num1); num2 = num2 + 1)
        {
            this.ReadEmrText();
        }
        return;
    }

    private void RoundRect()
    {
        global::System.Drawing.RectangleF rectangleF1 = this.reader.ReadRectangleF();
        global::System.Drawing.SizeF sizeF1 = this.reader.ReadSizeF();
        this.Canvas.__n3c7b7f191d20f014d1a1202c(rectangleF1, sizeF1);
        return;
    }

    private void SetPixel()
    {
        global::System.Drawing.PointF pointF1 = this.reader.ReadPointF();
        ArgbColor agd1 = this.reader.ReadRgb();
        this.Canvas.__n3c7b7f191d20f014d1a1202c(pointF1, agd1);
        return;
    }

    /// <summary>
    /// Builds a new array one longer, with the current position first. Position (5, 5) and points
    /// (1, 1), (2, 2) give (5, 5), (1, 1), (2, 2); the input array is not changed.
    /// </summary>
    private global::System.Drawing.PointF[] PrependCurrentPosition(global::System.Drawing.PointF[] pointFs1)
    {
        global::System.Drawing.PointF[] pointFArray1 = new global::System.Drawing.PointF[pointFs1.Length + 1];
        pointFArray1[ 0] = this.GetPosition();
        pointFs1.CopyTo( pointFArray1, 1);
        return pointFArray1;
    }

    /// <summary>
    /// Bit 1 of pg1 chooses 16-bit point reading. Bit 2 makes the sequence start at the current
    /// position and then moves the position to the last point. An empty list draws nothing and
    /// leaves the position unchanged.
    /// </summary>
    private void DrawPolyline(pg pg1)
    {
        this.reader.ReadRectangleF();
        global::System.Drawing.PointF[] pointFArray1;
        if (Uses16BitPoints(pg1))
        {
            pointFArray1 = this.reader.ReadShortPointFArray();
        }
        else
        {
            pointFArray1 = this.reader.ReadPointFArray();
        }
        if (pointFArray1.Length < 1)
        {
            return;
        }
        if (UpdatesPosition(pg1))
        {
            pointFArray1 = this.PrependCurrentPosition(pointFArray1);
            this.Canvas.__n39066b20a1bc527cfed0bebf(pointFArray1);
            this.SetPosition(pointFArray1[pointFArray1.Length - 1]);
        }
        else
        {
            this.Canvas.__n39066b20a1bc527cfed0bebf(pointFArray1);
        }
        return;
    }

    /// <summary>
    /// Same flow as DrawPolyline but with a different Canvas overload. With bit 2 set, the current
    /// position becomes the first point of the sequence.
    /// </summary>
    private void DrawPolyBezier(pg pg1)
    {
        this.reader.ReadRectangleF();
        global::System.Drawing.PointF[] pointFArray1;
        if (Uses16BitPoints(pg1))
        {
            pointFArray1 = this.reader.ReadShortPointFArray();
        }
        else
        {
            pointFArray1 = this.reader.ReadPointFArray();
        }
        if (pointFArray1.Length < 1)
        {
            return;
        }
        if (UpdatesPosition(pg1))
        {
            pointFArray1 = this.PrependCurrentPosition(pointFArray1);
            this.Canvas.__n3c7b7f191d20f014d1a1202c(pointFArray1);
            this.SetPosition(pointFArray1[pointFArray1.Length - 1]);
        }
        else
        {
            this.Canvas.__n3c7b7f191d20f014d1a1202c(pointFArray1);
        }
        return;
    }

    /// <summary>
    /// Here and in the polygon handlers the arrays are passed whole, with no empty check, and the
    /// current position is neither used nor changed.
    /// </summary>
    private void DrawPolyPolyline(pg pg1)
    {
        this.reader.ReadRectangleF();
        global::System.Drawing.PointF[][] pointFArrays1 = Uses16BitPoints(pg1) ? this.reader.ReadShortPointFJaggedArray() : this.reader.ReadPointFJaggedArray();
        this.Canvas.__nb8a9c70371a5407e8c048440(pointFArrays1);
        return;
    }

    private void DrawPolygon(pg pg1)
    {
        this.reader.ReadRectangleF();
        global::System.Drawing.PointF[] pointFArray1 = Uses16BitPoints(pg1) ? this.reader.ReadShortPointFArray() : this.reader.ReadPointFArray();
        this.Canvas.__nb8a9c70371a5407e8c048440(pointFArray1);
        return;
    }

    private void DrawPolyPolygon(pg pg1)
    {
        this.reader.ReadRectangleF();
        if (Uses16BitPoints(pg1))
        {
            this.Canvas.__n3c7b7f191d20f014d1a1202c((this.reader.ReadShortPointFJaggedArray()));
        }
        else
        {
            this.Canvas.__n3c7b7f191d20f014d1a1202c((this.reader.ReadPointFJaggedArray()));
        }
        return;
    }

    /// <summary>
    /// Rejects a count that is not positive or that the remaining bytes cannot hold, at 5 bytes per
    /// entry for 16-bit points or 9 otherwise. With 45 bytes left and 32-bit points, at most 5
    /// entries pass.
    /// </summary>
    private void DrawPolyDraw(pg pg1)
    {
        this.reader.ReadRectangleF();
        int num1 = this.reader.ReadInt32();
        long num4 = this.stream.Length - this.stream.Position;
        if ((num1 <= 0) || (num1 > (num4 / (Uses16BitPoints(pg1) ? 5 : 9))))
        {
            return;
        }
        // The points are followed by one type byte per point; a short read of either array ends
        // the record.
        global::System.Drawing.PointF[] pointFArray1 = Uses16BitPoints(pg1) ? this.reader.ReadShortPointFArray(num1) : this.reader.ReadPointFArray(num1);
        azb[] azbArray1 = this.reader.ReadByteEnumArray(num1);
        if ((pointFArray1.Length < num1) || (azbArray1.Length < num1))
        {
            return;
        }
        // Walks the points by their type bits: 0x6 sets the position, 0x2 passes one point to the
        // Canvas and sets the position, and 0x4 uses three points. Types 6, 2, 4, 4, 4 move to p0,
        // pass p1, then pass (position, p2, p3, p4) and end at p4.
        int num2 = 0;
        while (num2 < num1)
        {
            int num3 = num2;
            if ((azbArray1[num2] & (azb)0x6) == ((azb)0x6))
            {
                this.SetPosition(pointFArray1[num2]);
                num2 = num2 + 1;
                if (num2 >= num1)
                {
                    break;
                }
            }
            if ((azbArray1[num2] & (azb)0x2) == ((azb)0x2))
            {
                this.Canvas.__n3c7b7f191d20f014d1a1202c(pointFArray1[num2]);
                this.SetPosition(pointFArray1[num2]);
                // A point with bit 0x1 set stops the loop, so later points are not processed.
                if ((azbArray1[num2] & (azb)0x1) == ((azb)0x1))
                {
                    break;
                }
                num2 = num2 + 1;
                if (num2 >= num1)
                {
                    break;
                }
            }
            if ((azbArray1[num2] & (azb)0x4) == ((azb)0x4))
            {
                // A 0x4 point needs two more points after it; otherwise processing stops.
                if ((num2 + 2) >= num1)
                {
                    break;
                }
                global::System.Drawing.PointF[] pointFArray2 = new global::System.Drawing.PointF[]{this.GetPosition(), pointFArray1[num2], pointFArray1[ ++num2], pointFArray1[ ++num2]};
                this.Canvas.__n3c7b7f191d20f014d1a1202c( pointFArray2);
                this.SetPosition(pointFArray1[num2]);
                if ((azbArray1[num2] & (azb)0x1) == ((azb)0x1))
                {
                    break;
                }
                num2 = num2 + 1;
            }
            // If no branch consumed the point, the loop steps past it so an unrecognised type
            // cannot loop forever.
            if (num2 == num3)
            {
                num2 = num2 + 1;
            }
        }
        return;
    }

    /// <summary>
    /// Passes the rectangle and both points to the Canvas. With bit 2 of pg1, as for type 0x37, the
    /// second point becomes the current position.
    /// </summary>
    private void DrawArc(pg pg1)
    {
        global::System.Drawing.RectangleF rectangleF1 = this.reader.ReadRectangleF();
        global::System.Drawing.PointF pointF1 = this.reader.ReadPointF();
        global::System.Drawing.PointF pointF2 = this.reader.ReadPointF();
        this.Canvas.__n3c7b7f191d20f014d1a1202c(rectangleF1, pointF1, pointF2);
        if ((pg1 & (pg)2) == ((pg)2))
        {
            this.SetPosition(pointF2);
        }
        return;
    }

    /// <summary>
    /// A negative width or height is made positive while X and Y stay unchanged, so (10, 10, -40,
    /// 20) becomes (10, 10, 40, 20).
    /// </summary>
    private void DrawEllipse()
    {
        global::System.Drawing.RectangleF rectangleF1 = this.reader.ReadRectangleF();
        rectangleF1 = new global::System.Drawing.RectangleF(rectangleF1.X, rectangleF1.Y, global::System.Math.Abs(rectangleF1.Width), global::System.Math.Abs(rectangleF1.Height));
        this.Canvas.__n39066b20a1bc527cfed0bebf(rectangleF1);
        return;
    }

    /// <summary>
    /// Chord and pie read the same fields as an arc but use other Canvas overloads and never move
    /// the current position.
    /// </summary>
    private void DrawChord()
    {
        global::System.Drawing.RectangleF rectangleF1 = this.reader.ReadRectangleF();
        global::System.Drawing.PointF pointF1 = this.reader.ReadPointF();
        global::System.Drawing.PointF pointF2 = this.reader.ReadPointF();
        this.Canvas.__nb8a9c70371a5407e8c048440(rectangleF1, pointF1, pointF2);
        return;
    }

    private void DrawPie()
    {
        global::System.Drawing.RectangleF rectangleF1 = this.reader.ReadRectangleF();
        global::System.Drawing.PointF pointF1 = this.reader.ReadPointF();
        global::System.Drawing.PointF pointF2 = this.reader.ReadPointF();
        this.Canvas.__n39066b20a1bc527cfed0bebf(rectangleF1, pointF1, pointF2);
        return;
    }

    /// <summary>
    /// Object records parse a new object from the shared reader and register it with AddCommand.
    /// </summary>
    private void CreateBrushIndirect()
    {
        FillPattern cm1 = new FillPattern();
        cm1.ReadRecord(this.reader);
        this.AddCommand((IIndexedValue)cm1);
        return;
    }

    private void CreateDibPatternBrush()
    {
        FillPattern cm1 = new FillPattern();
        cm1.ReadBitmapRecord(this.reader);
        this.AddCommand((IIndexedValue)cm1);
        return;
    }

    /// <summary>
    /// Uses the same parser as the pattern brush record.
    /// </summary>
    private void CreateMonoBrush()
    {
        this.CreateDibPatternBrush();
        return;
    }

    private void CreateFont()
    {
        FontRecord alj1 = new FontRecord();
        alj1.ReadFromStream(this.reader);
        this.AddCommand((IIndexedValue)alj1);
        return;
    }

    private void CreatePen()
    {
        cdm cdm1 = new cdm();
        cdm1.vfy(this.reader);
        this.AddCommand((IIndexedValue)cdm1);
        return;
    }

    /// <summary>
    /// Both pen records build a cdm but read it with different methods, vfy and vfz.
    /// </summary>
    private void CreateExtPen()
    {
        cdm cdm1 = new cdm();
        cdm1.vfz(this.reader);
        this.AddCommand((IIndexedValue)cdm1);
        return;
    }

    private void CreatePalette()
    {
        RecordTable bbk1 = new RecordTable();
        bbk1.ReadEntries(this.reader);
        this.AddCommand((IIndexedValue)bbk1);
        return;
    }

    /// <summary>
    /// Bit 1 of the flag selects the 16-bit point readers.
    /// </summary>
    private static bool Uses16BitPoints(pg pg1)
    {
        return ((pg1 & (pg)1) == ((pg)1));
    }

    /// <summary>
    /// Bit 2 of the flag makes a call start from and update the current position.
    /// </summary>
    private static bool UpdatesPosition(pg pg1)
    {
        return ((pg1 & (pg)2) == ((pg)2));
    }

}
