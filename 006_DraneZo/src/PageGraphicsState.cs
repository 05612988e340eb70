/// <summary>
/// Holds a page's graphics state and copies each change onto the object reached through
/// page.hhjn.__n4397b363ab1ca983499182e4(), so the stored state and the page output stay in step.
/// Getters defer to the base, and setters update the base and push the matching value. Cap and join
/// values are mapped onto the page's own enums. Color setters first end the current scope, and
/// transform changes push six matrix values to the page.
/// </summary>
sealed class PageGraphicsState : PathValue {
    DraneZo.Page page;
    /// <summary>
    /// When true, SetTransform stores the matrix on the base without touching the page.
    /// </summary>
    bool flag;
    /// <summary>
    /// This scope is ended before every color change and passed to xeo.gcpq, so it must be set
    /// before either color setter runs.
    /// </summary>
    IScope context;
    int pageIndex;
    internal bool GetFlag() {
        return flag;
    }
    internal void SetFlag(bool value) {
        flag = value;
    }
    internal IScope GetContext() {
        return context;
    }
    internal void SetContext(IScope value) {
        context = value;
    }
    internal int GetPageIndex() {
        return pageIndex;
    }
    internal void SetPageIndex(int value) {
        pageIndex = value;
    }
    internal DraneZo.Page GetPage() {
        return page;
    }
    internal void SetPage(DraneZo.Page value) {
        page = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ISessionScope GetStrokeColor() {
        return base.GetStrokeColor();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetStrokeColor(ISessionScope color) {
        // Ends the current scope before the color is emitted; false marks a stroke color, where
        // SetFillColor passes true.
        GetContext().End();
        xeo.gcpq(color, false, page.hhjn.__n4397b363ab1ca983499182e4(), StreamCopier.ecfx(__nefe1c7809f357e67b0839da3()), GetContext());
        base.SetStrokeColor(color);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override tik GetLineCap() {
        return base.GetLineCap();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetLineCap(tik cap) {
        base.SetLineCap(cap);
        // Any cap other than Round or Square maps to Butt.
        var style = vjn.Butt;
        if (cap == tik.Round) {
            style = vjn.Round;
        }
        else if (cap == tik.Square) {
            style = vjn.Square;
        }
        page.hhjn.__n4397b363ab1ca983499182e4().__nc01f71e0ae2160ab73d1267c().__n0528c6dc52fabf26eb4a55c1(style);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override jyc GetLineJoin() {
        return base.GetLineJoin();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetLineJoin(jyc join) {
        base.SetLineJoin(join);
        // Any join other than Round or Bevel maps to Miter.
        var style = bry.Miter;
        if (join == jyc.Round) {
            style = bry.Round;
        }
        else if (join == jyc.Bevel) {
            style = bry.Bevel;
        }
        page.hhjn.__n4397b363ab1ca983499182e4().__nc01f71e0ae2160ab73d1267c().__n12d937eac6e5a2478cfa7d7a(style);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override float GetLineWidth() {
        return base.GetLineWidth();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetLineWidth(float width) {
        base.SetLineWidth(width);
        page.hhjn.__n4397b363ab1ca983499182e4().__nc01f71e0ae2160ab73d1267c().__n3f41269724147f098627adbe(width);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override float GetMiterLimit() {
        return base.GetMiterLimit();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetMiterLimit(float limit) {
        base.SetMiterLimit(limit);
        page.hhjn.__n4397b363ab1ca983499182e4().__nc01f71e0ae2160ab73d1267c().__n215bd3241df6e77200e104ba(limit);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ISessionScope GetFillColor() {
        return base.GetFillColor();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetFillColor(ISessionScope color) {
        GetContext().End();
        xeo.gcpq(color, true, page.hhjn.__n4397b363ab1ca983499182e4(), StreamCopier.ecfx(__nefe1c7809f357e67b0839da3()), GetContext());
        base.SetFillColor(color);
    }
    public override void ApplyTransform(IMatrix2 matrix) {
        // The matrix goes to the page first. The stored transform is then multiplied in place, or
        // set from matrix.__nd5649dcea597cd3d2ac55f54() when none exists yet.
        var values = matrix.__nbbab0e82345cd3328f7d1545();
        page.hhjn.__n4397b363ab1ca983499182e4().__nc01f71e0ae2160ab73d1267c().__n7fee4fb71a4b520659e522bc(values[0], values[1], values[2], values[3], values[4], values[5]);
        if (base.__nefe1c7809f357e67b0839da3() != null) {
            base.__nefe1c7809f357e67b0839da3().Multiply(matrix);
            return;
        }
        base.SetTransform(matrix.__nd5649dcea597cd3d2ac55f54());
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override IMatrix2 __nefe1c7809f357e67b0839da3() {
        return base.__nefe1c7809f357e67b0839da3();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetTransform(IMatrix2 matrix) {
        if (GetFlag()) {
            base.SetTransform(matrix);
            return;
        }
        // Otherwise work happens only when a current transform exists that is not identity and is
        // invertible; in every other case the call changes nothing.
        if (base.__nefe1c7809f357e67b0839da3() != null && !base.__nefe1c7809f357e67b0839da3().IsIdentity() && base.__nefe1c7809f357e67b0839da3().IsInvertible()) {
            // Inverting the current transform in place and pushing it cancels what the page
            // already applied before the new matrix is sent.
            base.__nefe1c7809f357e67b0839da3().Invert();
            var values = base.__nefe1c7809f357e67b0839da3().__nbbab0e82345cd3328f7d1545();
            page.hhjn.__n4397b363ab1ca983499182e4().__nc01f71e0ae2160ab73d1267c().__n7fee4fb71a4b520659e522bc(values[0], values[1], values[2], values[3], values[4], values[5]);
            // Under the usual a,b,c,d,e,f layout this maps y to height minus y: on a page 792
            // high, y 100 becomes 692. The caller's matrix is then multiplied into it.
            var flip = new nxe(1f, 0f, 0f, -1f, 0f, (float)page.hhll().Height);
            flip.Multiply(matrix);
            values = flip.__nbbab0e82345cd3328f7d1545();
            page.hhjn.__n4397b363ab1ca983499182e4().__nc01f71e0ae2160ab73d1267c().__n7fee4fb71a4b520659e522bc(values[0], values[1], values[2], values[3], values[4], values[5]);
            // The stored transform becomes the flipped product, not the caller's matrix as given.
            base.SetTransform(flip);
        }
    }
}
