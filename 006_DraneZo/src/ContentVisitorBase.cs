internal partial class ContentVisitorBase
{
    /// <summary>
    /// Stores the document in Owner. Every hook below either has an empty body or returns true, so
    /// a subclass overrides only the events it handles.
    /// </summary>
    internal ContentVisitorBase(PresentationDocument owner)
    {
        Owner = owner;
    }

    internal virtual void OnEnterBlock(ConfigEntry2 block)
    {
    }

    internal virtual void OnLeaveBlock(ConfigEntry2 block)
    {
    }

    /// <summary>
    /// The default answer is true for every text; a subclass can return false for a given text, and
    /// the base OnText does nothing in either case.
    /// </summary>
    internal virtual bool ShouldVisitText(SizedElement text)
    {
        return true;
    }

    internal virtual void OnText(SizedElement text)
    {
    }

    internal virtual void OnEnterPath(ConstraintCarrier path)
    {
    }

    internal virtual void OnLeavePath(ConstraintCarrier path)
    {
    }

    /// <summary>
    /// Same default as ShouldVisitText: true for every image, with OnImage left empty.
    /// </summary>
    internal virtual bool ShouldVisitImage(ShapeLayer2 image)
    {
        return true;
    }

    internal virtual void OnImage(ShapeLayer2 image)
    {
    }

    /// <summary>
    /// Group, form, path, block and text-object hooks come as enter/leave pairs that take the same
    /// argument type.
    /// </summary>
    internal virtual void OnEnterGroup(PositionedItem group)
    {
    }

    internal virtual void OnLeaveGroup(PositionedItem group)
    {
    }

    internal virtual void OnEnterForm(PathElement2 form)
    {
    }

    internal virtual void OnLeaveForm(PathElement2 form)
    {
    }

    /// <summary>
    /// True for each annotation by default; overriding it leaves OnAnnotation empty unless that is
    /// overridden too.
    /// </summary>
    internal virtual bool ShouldVisitAnnotation(ShapeGroup annotation)
    {
        return true;
    }

    internal virtual void OnAnnotation(ShapeGroup annotation)
    {
    }

    internal virtual void OnShading(RotatedStamp shading)
    {
    }

    internal virtual void OnPattern(ExpressionNode pattern)
    {
    }

    internal virtual void OnExpression(ExpressionNode6 expression)
    {
    }

    internal virtual void OnLeaf(LeafHandle leaf)
    {
    }

    internal virtual void OnClip(MatrixWrapper clip)
    {
    }

    internal virtual void OnMarkedContent(ObjectHandle marked)
    {
    }

    internal virtual void OnStateChange(ImageFileElement state)
    {
    }

    internal virtual void OnEnterTextObject(EmbeddedImage textObject)
    {
    }

    internal virtual void OnLeaveTextObject(EmbeddedImage textObject)
    {
    }

    internal virtual void OnTextState(ConnectorShape textState)
    {
    }

    internal virtual void OnTextSpan(SpanElement2 span)
    {
    }

    internal virtual void OnXObject(GradientStop xObject)
    {
    }

    /// <summary>
    /// The last predicate hook, again true by default; it and OnShadow take the same IDisplayNamed
    /// argument.
    /// </summary>
    internal virtual bool ShouldVisitShadow(IDisplayNamed shadow)
    {
        return true;
    }

    internal virtual void OnShadow(IDisplayNamed shadow)
    {
    }
}
