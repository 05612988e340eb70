/*
 * Keeps element state in the base ElementState and, in each overridden setter, also writes the
 * change to the page's content writer reached through page.hjxy. Line cap, line join, width and
 * height are forwarded directly. Fill-related values first roll back the graphics state, and path
 * content is combined with a y-flipped page transform. SetPage and SetGraphicsState must be called
 * before these setters run, because the setters dereference the page or the graphics state.
 */
using DraneZo;

/// <summary>
/// Element state that writes its changes to the content of a page.
/// </summary>
internal sealed class PageGraphicsContext : ElementState
{
    #region Private Fields

    private Page page;
    /// <summary>
    /// When true, the Content setter only stores the new value and writes nothing to the page.
    /// </summary>
    private bool suppressed;
    /// <summary>
    /// This state is rolled back before each StartPoint or EndPoint change and is passed to
    /// BrushConverter3.SetFill.
    /// </summary>
    private ICommittable graphicsState;
    private int clipMode;

    #endregion

    #region Internal Properties

    internal bool GetSuppressed()
    {
        return suppressed;
    }
    internal void SetSuppressed(bool value)
    {
        suppressed = value;
    }

    internal ICommittable GetGraphicsState()
    {
        return graphicsState;
    }
    internal void SetGraphicsState(ICommittable value)
    {
        graphicsState = value;
    }

    internal int GetClipMode()
    {
        return clipMode;
    }
    internal void SetClipMode(int value)
    {
        clipMode = value;
    }

    /// <summary>
    /// Gets the page the state belongs to.
    /// </summary>
    internal Page GetPage()
    {
        return page;
    }
    internal void SetPage(Page value)
    {
        page = value;
    }

    #endregion

    #region ElementState Members

    public override IPaint StartPoint
    {
        get
        {
            return base.StartPoint;
        }
        set
        {
            // This follows the same sequence as EndPoint, except that SetFill gets false. The base
            // value is stored only after SetFill returns, so an exception there leaves the old
            // value in place.
            GetGraphicsState().Rollback();
            BrushConverter3.SetFill(value, false, page.hjxy.__n0016d7b6058b564ddf4268cb(), CommonHelpers.ToMatrix(Content), GetGraphicsState());
            base.StartPoint = value;
        }
    }

    public override Alignment5 Background
    {
        get
        {
            return base.Background;
        }
        set
        {
            base.Background = value;

            // Any value other than Square or Round maps to Butt.
            LineCapKind2 lineCap = LineCapKind2.Butt;
            if (value == Alignment5.Square)
            {
                lineCap = LineCapKind2.ProjectingSquare;
            }
            else if (value == Alignment5.Round)
            {
                lineCap = LineCapKind2.Round;
            }

            page.hjxy.__n0016d7b6058b564ddf4268cb().__ne9ceac9640246c4a1f0fa180().__n7b5febcb5e9c6ec25c136e99(lineCap);
        }
    }

    public override BorderStyle4 Border
    {
        get
        {
            return base.Border;
        }
        set
        {
            base.Border = value;

            // Any value other than Round or Bevel maps to Miter.
            BrushInfo lineJoin = BrushInfo.Miter;
            if (value == BorderStyle4.Round)
            {
                lineJoin = BrushInfo.Round;
            }
            else if (value == BorderStyle4.Bevel)
            {
                lineJoin = BrushInfo.Bevel;
            }

            page.hjxy.__n0016d7b6058b564ddf4268cb().__ne9ceac9640246c4a1f0fa180().__nb9f3e6e2368a0fc8ca97bf14(lineJoin);
        }
    }

    public override float Width
    {
        get
        {
            return base.Width;
        }
        set
        {
            base.Width = value;
            page.hjxy.__n0016d7b6058b564ddf4268cb().__ne9ceac9640246c4a1f0fa180().__n6032b13322f39ebf3eeb18d7(value);
        }
    }

    public override float Height
    {
        get
        {
            return base.Height;
        }
        set
        {
            base.Height = value;
            page.hjxy.__n0016d7b6058b564ddf4268cb().__ne9ceac9640246c4a1f0fa180().__n69e3853bd8cf1fbe97bb9f40(value);
        }
    }

    public override IPaint EndPoint
    {
        get
        {
            return base.EndPoint;
        }
        set
        {
            GetGraphicsState().Rollback();
            BrushConverter3.SetFill(value, true, page.hjxy.__n0016d7b6058b564ddf4268cb(), CommonHelpers.ToMatrix(Content), GetGraphicsState());
            base.EndPoint = value;
        }
    }

    public override void __nabce061c864cc142180ba4b9(IPathBuilder4 moveOffset)
    {
        float[] points = moveOffset.GetDashes();
        // GetDashes must return at least six numbers; all six go to the writer before the path is
        // merged into Content.
        page.hjxy.__n0016d7b6058b564ddf4268cb().__ne9ceac9640246c4a1f0fa180().__ndc719b11354c9cffff4968cf(points[0], points[1], points[2], points[3], points[4], points[5]);

        // Appends to the existing content, or stores moveOffset.Clone() when there is none yet.
        if (base.Content != null)
        {
            base.Content.AppendPath(moveOffset);
        }
        else
        {
            base.Content = moveOffset.Clone();
        }
    }

    public override IPathBuilder4 Content
    {
        get
        {
            return base.Content;
        }
        set
        {
            if (GetSuppressed())
            {
                base.Content = value;
            }
            else
            {
                // The new value is written and stored only when existing content is present, is
                // not open and passes the __n0ad23795204addbea8548be0 check. Otherwise the
                // assignment leaves Content unchanged.
                if (base.Content != null && !base.Content.IsOpen() && base.Content.__n0ad23795204addbea8548be0())
                {
                    // Write the pending offset first.
                    base.Content.__n8877dcad0827f89095e07beb();
                    float[] tdm = base.Content.GetDashes();
                    page.hjxy.__n0016d7b6058b564ddf4268cb().__ne9ceac9640246c4a1f0fa180().__ndc719b11354c9cffff4968cf(tdm[0], tdm[1], tdm[2], tdm[3], tdm[4], tdm[5]);

                    // Create coordinate transformation matrix.
                    MatrixWrapper3 moveOffsetTransform = new MatrixWrapper3(1.0f, 0.0f, 0.0f, -1.0f, 0.0f, (float)page.hjzw().Height);
                    // The matrix (1, 0, 0, -1, 0, H), where H is the page height, keeps x and maps
                    // y to H - y. With H = 842, y = 100 becomes 742. The new value is appended to
                    // this matrix, and the combined six numbers are written and become Content.
                    moveOffsetTransform.AppendPath(value);
                    tdm = moveOffsetTransform.GetDashes();
                    page.hjxy.__n0016d7b6058b564ddf4268cb().__ne9ceac9640246c4a1f0fa180().__ndc719b11354c9cffff4968cf(tdm[0], tdm[1], tdm[2], tdm[3], tdm[4], tdm[5]);
                    base.Content = moveOffsetTransform;
                }
            }
        }
    }

    #endregion
}
