internal partial class PathCanvas : CanvasBase<ShapeLayer, ShapeItem>
{
    /// <summary>
    /// Creates the empty bupi list that FlushShapes and CommitPath fill, then builds buph, which
    /// GraphicsState returns, and acpz, which the text and marker code below uses to place text;
    /// both helpers receive this canvas.
    /// </summary>
    public PathCanvas(jas context) : base(context)
    {
        this.CreateShapeList();
        this.buph = new gng(context, this);
        this.acpz = new dqs(this);
    }

    private void CreateShapeList()
    {
        this.bupi = new System.Collections.Generic.List<eko>();
    }

    /// <summary>
    /// Any set, even to the current value, ends the current layer acpe, removing it from acqu if it
    /// holds nothing, and opens a new layer from the current settings; before a layer exists only
    /// the base setter runs.
    /// </summary>
    public override bool LayerBreak
    {
        set
        {
            base.LayerBreak = value;
            if (this.acpe != null)
            {
                this.RemoveEmptyLayer();
                this.CreateLayer();
            }
        }
    }

    public override up GraphicsState
    {
        get
        {
            return this.buph;
        }
    }

    /// <summary>
    /// Virtual dispatch sends the points on to this class's polyline overload below, so the same
    /// shapes and markers result as for a plain call.
    /// </summary>
    public override void acqw(bool flag, float[] points)
    {
        base.acqw(flag, points);
        this.acqw(points);
    }

    /// <summary>
    /// Adds a polyline through the given x,y pairs, moves the current point acpu to its last pair,
    /// and may draw the acpt character at each pair; values are read in pairs, so the length is
    /// expected to be even. Null or empty input stops after the base call and leaves acpu
    /// unchanged.
    /// </summary>
    public override void acqw(float[] points)
    {
        base.acqw(points);
        if (points == null || points.Length == 0)
        {
            return;
        }
        // From here on, including the new current point, the pairs returned by acsl are used
        // instead of the caller's values.
        points = this.acsl(points);
        float[] path;
        // With both acql and acqm set, the polyline starts at its first given pair instead of at
        // acpu; clearing acqm makes later calls connect from acpu again.
        if (this.acql && this.acqm)
        {
            path = new float[points.Length];
            // In relative mode (acqq) offsets accumulate: from acpu (10,10), pairs [5,0, 0,5] give
            // [15,10, 15,15] and leave acpu at (15,15).
            if (this.acqq)
            {
                for (int i = 0; i < points.Length; i += 2)
                {
                    path[i] = this.acpu.X + points[i];
                    path[i + 1] = this.acpu.Y + points[i + 1];
                    this.acpu.X = path[i];
                    this.acpu.Y = path[i + 1];
                }
            }
            else
            {
                System.Array.Copy(points, 0, path, 0, points.Length);
                this.acpu.X = points[points.Length - 2];
                this.acpu.Y = points[points.Length - 1];
            }
            this.acqm = false;
        }
        else
        {
            // Otherwise the path is one pair longer and starts at acpu: acpu (1,2) with absolute
            // [3,4, 5,6] gives [1,2, 3,4, 5,6] and moves acpu to (5,6).
            path = new float[points.Length + 2];
            path[0] = this.acpu.X;
            path[1] = this.acpu.Y;
            if (this.acqq)
            {
                for (int j = 0; j < points.Length; j += 2)
                {
                    path[j + 2] = this.acpu.X + points[j];
                    path[j + 2 + 1] = this.acpu.Y + points[j + 1];
                    this.acpu.X = path[j + 2];
                    this.acpu.Y = path[j + 2 + 1];
                }
            }
            else
            {
                System.Array.Copy(points, 0, path, 2, points.Length);
                this.acpu.X = points[points.Length - 2];
                this.acpu.Y = points[points.Length - 1];
            }
        }
        // While a path is open (acql) the lvp waits in acqt for FlushShapes to group it; otherwise
        // it is styled as an unfilled stroke and goes straight onto the current layer.
        if (this.acqp)
        {
            lvp line = new lvp(path);
            if (this.acql)
            {
                this.acqt.Add(line);
            }
            else
            {
                this.ApplyStyle(line, false, upi.NonZero);
                this.acpe.adlh().Add(line);
            }
        }
        // Markers need an acpt above the space character, and acps chooses acpq or acpr as their
        // paint. Each marker sits at an acsl pair scaled by acqg*acqi and acqh*acqj, without the
        // acpu offset, and only the first item apxl returns is kept.
        if (this.acqn && this.acpt > ' ')
        {
            string symbol = this.acpt.ToString();
            shg paint = this.acpq;
            if (!this.acps)
            {
                paint = this.acpr;
            }
            paint = paint.cunn();
            this.acrh(paint);
            for (int k = 0; k < points.Length; k += 2)
            {
                ezu glyph = this.acpz.apxl(symbol,
                    points[k] * this.acqg * this.acqi,
                    points[k + 1] * this.acqh * this.acqj,
                    paint)[0];
                this.acpe.eiag().Add(glyph);
            }
        }
    }

    /// <summary>
    /// The text goes at acpu scaled into acpz units: acpu (10,5) with acqg 2, acqi 1, acqh 3, acqj
    /// 1 gives (20,15). SyncPosition runs only when at least one item came back.
    /// </summary>
    public override void acqw(string text)
    {
        shg paint = this.acpq;
        if (!this.acps)
        {
            paint = this.acpr;
        }
        float x = this.acpu.X * this.acqg * this.acqi;
        float y = this.acpu.Y * this.acqh * this.acqj;
        paint = paint.cunn();
        this.acrh(paint);
        System.Collections.Generic.IList<ezu> list = this.acpz.apxl(text, x, y, paint);
        if (list.Count > 0)
        {
            foreach (ezu current in list)
            {
                this.acpe.eiag().Add(current);
            }
            this.SyncPosition();
        }
    }

    /// <summary>
    /// A zero offset does nothing. Otherwise the null text call runs first, acpz takes the offset,
    /// and acpu is read back so later shapes start from the new text position.
    /// </summary>
    public override void acqw(float offsetX, float offsetY)
    {
        if (offsetX == 0f && offsetY == 0f)
        {
            return;
        }
        this.acqw((string)null);
        this.acpz.apxl(offsetX, offsetY);
        this.SyncPosition();
    }

    /// <summary>
    /// The null text call runs only while acpz has no position yet (apxm empty); acpu is then
    /// synced from acpz as in the offset overload.
    /// </summary>
    public override void acrl()
    {
        if (this.acpz.apxm().IsEmpty)
        {
            this.acqw((string)null);
        }
        this.acpz.__nc581fb270343e3fecf49aaad();
        this.SyncPosition();
    }

    /// <summary>
    /// The paint is switched only once acpz has a position: acpq for fill, acpr otherwise; the
    /// early return keeps both from running.
    /// </summary>
    public override void acqw(shg paint, bool fill)
    {
        base.acqw(paint, fill);
        if (!this.acpz.apxm().IsEmpty)
        {
            if (fill)
            {
                this.acpz.apxl(this.acpq);
                return;
            }
            this.acpz.apxl(this.acpr);
        }
    }

    public override void acqw()
    {
        base.acqw();
        if (!this.acpz.apxm().IsEmpty)
        {
            this.acpz.apxl(this.acpq);
        }
    }

    public override void acqx()
    {
        base.acqx();
        if (!this.acpz.apxm().IsEmpty)
        {
            this.acpz.apxl(this.acpr);
        }
    }

    /// <summary>
    /// Mode 0 always puts acpu back at the origin; any other mode keeps it unless it is empty. acqa
    /// is filled from akzc only when empty, so a value set earlier survives.
    /// </summary>
    public override void Initialize(int mode)
    {
        base.Initialize(mode);
        if (mode == 0 || this.acpu.IsEmpty)
        {
            this.acpu = new System.Drawing.PointF(0f, 0f);
        }
        if (this.acqa.IsEmpty)
        {
            this.acqa = new System.Drawing.PointF(this.acou.akzc().afqm(),
                this.acou.akzc().afqn() + this.acou.akzc().afqp());
        }
        // A value of -1 in acqb or acqc marks it as unset, and only then is it computed from akzc
        // relative to acqa.
        if (this.acqb == -1f)
        {
            this.acqw(kac.eahx(this.acou.akzc()) - this.acqa.X);
        }
        if (this.acqc == -1f)
        {
            // The two atce() terms cancel, leaving afqr() minus acqa.Y; afqr 700 and acqa.Y 50
            // give 650.
            this.acqx(
                this.acou.akzc().afql().atce() - this.acqa.Y
                - (
                    this.acou.akzc().afql().atce() - this.acou.akzc().afqr())
                );
        }
        // The old layers are dropped after acsb runs, and CreateLayer then opens a layer built
        // from the values set above.
        this.acsb();
        this.acqu.Clear();
        this.CreateLayer();
    }

    /// <summary>
    /// Only the current layer is dropped when empty; acpe still refers to it.
    /// </summary>
    public override System.Collections.Generic.IList<ShapeLayer> GetLayers()
    {
        this.RemoveEmptyLayer();
        return base.GetLayers();
    }

    public override void ResetPath()
    {
        base.ResetPath();
        this.bupi.Clear();
    }

    /// <summary>
    /// Turns the pending items in acqt into bupi entries in order: consecutive vcb items share one
    /// bww figure, each hxe ends the figure gathered so far and is added on its own, and items of
    /// other types are skipped. For example [vcb, vcb, hxe, vcb] gives [figure of 2, hxe, figure of
    /// 1].
    /// </summary>
    public override void FlushShapes()
    {
        base.FlushShapes();
        if (this.acqt.Count < 1)
        {
            return;
        }
        bww figure = new bww();
        foreach (lao current in this.acqt)
        {
            if (current is vcb)
            {
                figure.ajcg().Add((vcb)current);
            }
            else
            {
                if (!(current is hxe))
                {
                    continue;
                }
                if (figure.ajcg().Count > 0)
                {
                    figure.__n9da6e9611ece0d5709ccc1f5();
                    this.bupi.Add(figure);
                    figure = new bww();
                }
                this.bupi.Add((hxe)current);
            }
        }
        // A figure still open at the end is finished the same way, and clearing acqt keeps the
        // items from being grouped twice.
        if (figure.ajcg().Count > 0)
        {
            figure.__n9da6e9611ece0d5709ccc1f5();
            this.bupi.Add(figure);
        }
        this.acqt.Clear();
    }

    /// <summary>
    /// The cast does not bypass virtual dispatch, so this class's FlushShapes moves acqt into bupi
    /// first; then every entry goes into one bkb, which becomes bupi's only entry, or bupi stays
    /// empty if there were none.
    /// </summary>
    public override void CommitPath()
    {
        base.CommitPath();
        ((CanvasBase<ShapeLayer, ShapeItem>)this).FlushShapes();
        bkb group = new bkb();
        foreach (eko current in this.bupi)
        {
            group.aguz().Add(current);
        }
        this.bupi.Clear();
        if (group.aguz().Count > 0)
        {
            this.bupi.Add(group);
        }
    }

    public override void acqx(char ch)
    {
        base.acqx(ch);
        this.acpz.apxm(5);
    }

    public override void acrt()
    {
        base.acrt();
        this.acpz.apxm(1);
    }

    /// <summary>
    /// With bupi empty nothing happens. Otherwise bupi[0] must be the bkb that CommitPath leaves,
    /// or the cast throws InvalidCastException. bupi is not cleared here.
    /// </summary>
    public override void acqw(bool filled, upi fillMode)
    {
        if (this.bupi.Count < 1)
        {
            return;
        }
        bkb group = (bkb)this.bupi[0];
        this.ApplyStyle(group, filled, fillMode);
        this.acpe.adlh().Add(group);
    }

    /// <summary>
    /// An open path is committed first, so its pending items are grouped before the rectangle is
    /// added; acpu does not move.
    /// </summary>
    public override void acqw(float width, float height, bool relative, bool filled)
    {
        base.acqw(width, height, relative, filled);
        if (this.acql)
        {
            ((CanvasBase<ShapeLayer, ShapeItem>)this).CommitPath();
        }
        isu rect;
        // Relative sizes run from acpu and may be negative, which Min and Abs normalize: acpu
        // (10,10) with width -4, height 6 gives x 6, y 10, width 4, height 6.
        if (relative)
        {
            float x = System.Math.Min(this.acpu.X, this.acpu.X + width);
            float y = System.Math.Min(this.acpu.Y, this.acpu.Y + height);
            rect = new isu(x, y, System.Math.Abs(width), System.Math.Abs(height));
        }
        else
        {
            // Absolute values are the opposite corner: acpu (10,10) and (4,20) give x 4, y 10,
            // width 6, height 10.
            float x = System.Math.Min(this.acpu.X, width);
            float y = System.Math.Min(this.acpu.Y, height);
            float rectWidth = System.Math.Abs(width - this.acpu.X);
            float rectHeight = System.Math.Abs(height - this.acpu.Y);
            rect = new isu(x, y, rectWidth, rectHeight);
        }
        this.ApplyStyle(rect, filled, upi.NonZero);
        this.acpe.adlh().Add(rect);
    }

    public override void acqw(float radius, float startAngle, float sweepAngle, bool filled)
    {
        base.acqw(radius, startAngle, sweepAngle, filled);
        if (this.acql)
        {
            ((CanvasBase<ShapeLayer, ShapeItem>)this).CommitPath();
        }
        // Only angles of 360 or more are reduced, so 370 becomes 10 while negative angles stay as
        // they are.
        if (startAngle >= 360f)
        {
            startAngle %= 360f;
        }
        // The edge point uses the signed radius and the unturned start angle, while the arc uses
        // the angle turned by 180 for negative radii, the absolute radius, and an end angle (start
        // 30, sweep 60 gives 90).
        float edgeX = this.acpu.X + kac.bpsy(startAngle, radius);
        float edgeY = this.acpu.Y + kac.bpsw(startAngle, radius);
        if (radius < 0f)
        {
            startAngle += 180f;
        }
        sweepAngle += startAngle;
        bci arc = new bci(this.acpu.X, this.acpu.Y, System.Math.Abs(radius), startAngle, sweepAngle);
        // The pie is one figure: a line from acpu to the edge, the arc, and a line from the arc's
        // end (afnv) back to acpu; acpu does not move.
        bww figure = new bww();
        float[] firstLine = new float[4];
        firstLine[0] = this.acpu.X;
        firstLine[1] = this.acpu.Y;
        firstLine[2] = edgeX;
        firstLine[3] = edgeY;
        lvp segment = new lvp(firstLine);
        figure.ajcg().Add(segment);
        figure.ajcg().Add(arc);
        float[] arcEnd = arc.afnv();
        float[] lastLine = new float[4];
        lastLine[0] = arcEnd[0];
        lastLine[1] = arcEnd[1];
        lastLine[2] = this.acpu.X;
        lastLine[3] = this.acpu.Y;
        segment = new lvp(lastLine);
        figure.ajcg().Add(segment);
        this.ApplyStyle(figure, filled, upi.NonZero);
        this.acpe.adlh().Add(figure);
    }

    public override void acqx(float radius, float size)
    {
        base.acqx(radius, size);
        // Inside an open path the circle goes to acqt, where FlushShapes places it between
        // figures, not inside one.
        hxe circle = new hxe(this.acpu.X, this.acpu.Y, radius);
        if (this.acql)
        {
            this.acqt.Add(circle);
            return;
        }
        this.ApplyStyle(circle, false, upi.NonZero);
        this.acpe.adlh().Add(circle);
    }

    public override void acqw(float x, float y, float sweepAngle, float reserved, bool relative)
    {
        base.acqw(x, y, sweepAngle, reserved, relative);
        // Relative x,y give the centre as an offset from acpu and the radius from bpsu; absolute
        // x,y are the centre, with the radius from eaia to acpu. In both cases the start is the
        // absolute bpsr angle to acpu plus acsm's offset, the sweep becomes an end angle, and acpu
        // moves to that end point on the circle.
        if (relative)
        {
            float relRadius = kac.bpsu(x, y);
            System.Drawing.PointF relCenter = new System.Drawing.PointF(this.acpu.X + x, this.acpu.Y + y);
            float relOffset = this.acsm(relCenter, this.acpu);
            float relStart = System.Math.Abs(kac.bpsr(relCenter.X, relCenter.Y, this.acpu.X, this.acpu.Y));
            relStart += relOffset;
            sweepAngle += relStart;
            bci relArc = new bci(relCenter.X, relCenter.Y, relRadius, relStart, sweepAngle);
            if (this.acql)
            {
                this.acqt.Add(relArc);
            }
            else
            {
                this.ApplyStyle(relArc, false, upi.NonZero);
                this.acpe.adlh().Add(relArc);
            }
            this.acpu.X = relCenter.X + kac.bpsy(sweepAngle, relRadius);
            this.acpu.Y = relCenter.Y + kac.bpsw(sweepAngle, relRadius);
            return;
        }
        float absRadius = kac.eaia(x, this.acpu.X, y, this.acpu.Y);
        System.Drawing.PointF absCenter = new System.Drawing.PointF(x, y);
        float absOffset = this.acsm(absCenter, this.acpu);
        float absStart = System.Math.Abs(kac.bpsr(absCenter.X, absCenter.Y, this.acpu.X, this.acpu.Y));
        absStart += absOffset;
        sweepAngle += absStart;
        bci absArc = new bci(absCenter.X, absCenter.Y, absRadius, absStart, sweepAngle);
        if (this.acql)
        {
            this.acqt.Add(absArc);
        }
        else
        {
            this.ApplyStyle(absArc, false, upi.NonZero);
            this.acpe.adlh().Add(absArc);
        }
        this.acpu.X = absCenter.X + kac.bpsy(sweepAngle, absRadius);
        this.acpu.Y = absCenter.Y + kac.bpsw(sweepAngle, absRadius);
    }

    /// <summary>
    /// The arc passes through acpu, (x1,y1) and (x2,y2); relative x1,y1 are offsets from acpu, and
    /// relative x2,y2 are offsets from the new x1,y1.
    /// </summary>
    public override void acqw(float x1, float y1, float x2, float y2, float reserved, bool relative)
    {
        base.acqw(x1, y1, x2, y2, reserved, relative);
        if (relative)
        {
            x1 = this.acpu.X + x1;
            y1 = this.acpu.Y + y1;
            x2 = x1 + x2;
            y2 = y1 + y2;
        }
        // The centre is where the chords' perpendicular bisectors meet. For acpu (0,0), (1,1),
        // (2,0): slope1 1, slope2 -1, centreX (0 - 1 - 3) / -4 = 1, centreY 0, radius 1.
        float slope1 = (y1 - this.acpu.Y) / (x1 - this.acpu.X);
        float slope2 = (y2 - y1) / (x2 - x1);
        float centerX = (slope1 * slope2 * (this.acpu.Y - y2) + slope2 * (this.acpu.X + x1) - slope1 * (x1 + x2)) / (2f * (slope2 - slope1));
        float centerY = -(1f / slope2) * (centerX - (x1 + x2) / 2f) + (y1 + y2) / 2f;
        float startAngle = kac.bpsr(centerX, centerY, this.acpu.X, this.acpu.Y);
        float endAngle = kac.bpsr(centerX, centerY, x2, y2);
        float radius = kac.eaia(centerX, this.acpu.X, centerY, this.acpu.Y);
        bci arc = new bci(centerX, centerY, radius, startAngle, endAngle);
        this.acpu.X = x2;
        this.acpu.Y = y2;
        if (this.acql)
        {
            this.acqt.Add(arc);
            return;
        }
        this.ApplyStyle(arc, false, upi.NonZero);
        this.acpe.adlh().Add(arc);
    }

    public override void AddBezier(float[] points, bool relative)
    {
        base.AddBezier(points, relative);
        // Every six values make one cubic segment and a remainder is ignored, so 14 values give
        // two segments.
        if (points.Length < 6)
        {
            return;
        }
        // Points are passed through the canvas transform, so the curve and the pen use transformed units.
        points = this.acsl(points);
        int count = points.Length / 6;
        for (int i = 0; i < count; i++)
        {
            // Each segment starts at acpu, so segments join. Relative pairs are all offsets from
            // that start: acpu (0,0) with [1,0, 2,0, 3,0] gives [0,0, 1,0, 2,0, 3,0] and acpu
            // (3,0).
            float[] segment = new float[8];
            segment[0] = this.acpu.X;
            segment[1] = this.acpu.Y;
            if (relative)
            {
                for (int j = 0; j < 6; j += 2)
                {
                    segment[j + 2] = this.acpu.X + points[i * 6 + j];
                    segment[j + 2 + 1] = this.acpu.Y + points[i * 6 + j + 1];
                }
                this.acpu.X = segment[6];
                this.acpu.Y = segment[7];
            }
            else
            {
                System.Array.Copy(points, i * 6, segment, 2, 6);
                this.acpu.X = points[i * 6 + 4];
                this.acpu.Y = points[i * 6 + 5];
            }
            iev curve = new iev(segment);
            if (this.acql)
            {
                this.acqt.Add(curve);
                if (this.acqm)
                {
                    this.acqm = false;
                }
            }
            else
            {
                this.ApplyStyle(curve, false, upi.NonZero);
                this.acpe.adlh().Add(curve);
            }
        }
    }

    public override void acqx(float[] values, bool flag)
    {
        base.acqx(values, flag);
        if (this.acpf != null)
        {
            this.acqw(this.acpf);
        }
    }

    /// <summary>
    /// Each layer keeps the settings CreateLayer read, so a state change closes the current layer
    /// (dropping it if empty) and opens one with the new values; the transform overloads below do
    /// the same.
    /// </summary>
    public override void ResetState(float[] values)
    {
        base.ResetState(values);
        this.RemoveEmptyLayer();
        this.CreateLayer();
    }

    public override void acqw(owl transform)
    {
        base.acqw(transform);
        this.RemoveEmptyLayer();
        this.CreateLayer();
    }

    public override void acqx(owl transform)
    {
        base.acqx(transform);
        this.RemoveEmptyLayer();
        this.CreateLayer();
    }

    public override void acqw(int rotation)
    {
        if (this.acqf == rotation)
        {
            return;
        }
        base.acqw(rotation);
        // Bounds come from the corners acoy and acoz through bptd. The switch orders them for 90,
        // 180 and 270, while any other rotation, 0 included, keeps min x, min y, max x, max y.
        float minX = kac.bptd(System.Math.Min(this.acoy.X, this.acoz.X));
        float minY = kac.bptd(System.Math.Min(this.acoy.Y, this.acoz.Y));
        float maxX = kac.bptd(System.Math.Max(this.acoy.X, this.acoz.X));
        float maxY = kac.bptd(System.Math.Max(this.acoy.Y, this.acoz.Y));
        float[] box;
        switch (rotation)
        {
            case 90:
                {
                    float[] array = new float[4];
                    array[0] = maxX;
                    array[1] = minY;
                    array[2] = -maxY;
                    array[3] = maxX;
                    box = array;
                    break;
                }
            case 180:
                {
                    float[] array = new float[4];
                    array[0] = maxX;
                    array[1] = maxY;
                    array[2] = -maxX;
                    array[3] = -maxY;
                    box = array;
                    break;
                }
            case 270:
                {
                    float[] array = new float[4];
                    array[0] = minX;
                    array[1] = maxY;
                    array[2] = maxY;
                    array[3] = -maxX;
                    box = array;
                    break;
                }
            default:
                {
                    float[] array = new float[4];
                    array[0] = minX;
                    array[1] = minY;
                    array[2] = maxX;
                    array[3] = maxY;
                    box = array;
                    break;
                }
        }
        this.acqx(box, false);
    }

    /// <summary>
    /// Each call adds a layer to acqu, where earlier layers stay, and makes it the current one.
    /// </summary>
    public virtual void CreateLayer()
    {
        ShapeLayer layer = new ShapeLayer(this.acqb, this.acqc);
        layer.dkro(this.acqa.X);
        layer.dkrp(this.acqa.Y);
        layer.adle(this.acpa.Y);
        layer.adld(this.acpa.X);
        layer.__n5d737130b986cbcafbbe8644().ahvu(this.acoy.X);
        layer.__n5d737130b986cbcafbbe8644().ahvv(this.acoy.Y);
        layer.__n5d737130b986cbcafbbe8644().ahvw((float)this.acqf);
        // A non-empty acow shifts the offset for each negative coordinate by that coordinate times
        // the scale: acow.X -10 with acqg 2 and acqi 1 adds 20. Without acow, negative acoy
        // coordinates are clamped to 0.
        if (!this.acow.IsEmpty)
        {
            if (this.acow.X < 0f)
            {
                layer.__n5d737130b986cbcafbbe8644().ahvu(
                    layer.__n5d737130b986cbcafbbe8644().__n5c1c3c3bd675dd36f4124746()
                    - (float)this.acow.X * this.acqg * this.acqi
                    );
            }
            if (this.acow.Y < 0f)
            {
                layer.__n5d737130b986cbcafbbe8644().ahvv(
                    layer.__n5d737130b986cbcafbbe8644().ahvv() - (float)this.acow.Y * this.acqh * this.acqj
                    );
            }
        }
        else
        {
            if (this.acoy.X < 0f)
            {
                layer.__n5d737130b986cbcafbbe8644().ahvu(0f);
            }
            if (this.acoy.Y < 0f)
            {
                layer.__n5d737130b986cbcafbbe8644().ahvv(0f);
            }
        }
        if (!this.acpc.IsEmpty)
        {
            isu rect = new isu(
                (float)this.acpc.X,
                (float)this.acpc.Y,
                (float)this.acpc.Width,
                (float)this.acpc.Height);
            onw clip = new onw();
            clip.cpaz().Add(rect);
            layer.dkro(clip);
        }
        layer.__n5d737130b986cbcafbbe8644().ahvx(this.acqg * this.acqi);
        layer.__n5d737130b986cbcafbbe8644().ahvy(this.acqh * this.acqj);
        this.acqu.Add(layer);
        this.acpe = layer;
    }

    protected void RemoveEmptyLayer()
    {
        ShapeLayer layer = this.acpe;
        if (layer == null)
        {
            return;
        }
        // The layer counts as empty only when adlh and eiag are both null or have no items.
        if ((layer.adlh() == null
             || layer.adlh().Count == 0)
            &&
            (layer.eiag() == null
             || layer.eiag().Count == 0))
        {
            this.acqu.Remove(layer);
        }
    }

    public virtual void ApplyStyle(ShapeItem shape, bool filled, upi fillMode)
    {
        // The width is divided by acqg and by the absolute acqi, so 4 with acqg 2 and acqi -1
        // gives 2. A dash pattern is scaled the opposite way, by acqg times the absolute acqi.
        shape.cqyb().ahvt(
            this.acpg.__n8a0646e61e65d366528c1524(this.acpg.__nd28f7d03f6aa0436c7da6b12())
            / this.acqg / System.Math.Abs(this.acqi)
            );
        shape.cqyb().ahvt(this.acpp.dicg());
        shape.cqyb().ahvt(this.acpp.__n6408a7eaf4d91d6340359849());
        shape.cqyb().ahvt((int)this.acpp.__nfd4d33e07895117d3cc83119());
        if (this.acpn != null)
        {
            float[] pattern = this.acpn.btvh(((CanvasBase<ShapeLayer, ShapeItem>)this).GraphicsState, this.acqg * System.Math.Abs(this.acqi));
            this.acpn.__n24e42aefc17dbd4fd2e483d8();
            shape.cqyb().ahvt(pattern);
        }
        // A filled shape takes its colour from acpi, and EvenOdd adds one more setting; an
        // unfilled shape gets acri's result instead.
        if (filled)
        {
            shape.cqyb().ahvt(true);
            shape.cqyb().ahvu(false);
            this.acpi.atex(this.acpg.__n20cd959953bc507920dc5652(this.acpg.__nd28f7d03f6aa0436c7da6b12()));
            lhd color = this.acpi.atex();
            shape.cqyb().ahvu(color);
            shape.cqyb().ahvt(StringTable.belq(-8693655));
            if (fillMode.Equals(upi.EvenOdd))
            {
                shape.cqyb().ahvt(StringTable.belq(-8899275));
                return;
            }
        }
        else
        {
            shape.cqyb().ahvt(this.acri());
        }
    }

    public virtual void SyncPosition()
    {
        // Undoes the text scaling: an apxm position (20,10) with acqg 2, acqi 1, acqh 1, acqj -1
        // gives acpu (10,-10).
        this.acpu.X = (float)this.acpz.apxm().X / this.acqg / this.acqi;
        this.acpu.Y = (float)this.acpz.apxm().Y / this.acqh / this.acqj;
    }
}
