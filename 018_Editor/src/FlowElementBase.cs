///<summary>Defines a base class for flow elements that accept only specific child element types and no direct text or comments.</summary>
internal abstract class FlowElementBase : Element3
{
    #region C

    protected FlowElementBase() : base()
    {
    }
    #endregion C

    #region F

    ///<summary>When overridden in the derived class, allows subclasses to check if the specified element can be added to this DOM element.</summary>
    ///
    ///<typeparam name="T">Type of elements contained in the collection.</typeparam>
    ///
    ///<param name="a">The element to validate.</param>
    ///
    ///<exception cref="T:System.ArgumentNullException">
    ///            <para>Argument <paramref name="a" /> is null (Nothing in Visual Basic).</para>
    ///        </exception>
    ///<exception cref="T:System.ArgumentException">
    ///            <para>Element <paramref name="a" /> is not valid for this DOM element.</para>
    ///        </exception>
    protected internal override void PrependText<T>(T a)
    {
        if (ValueValidator2.IsNull(a))
        {
            throw new System.ArgumentNullException(StringResolver.GetString(-1069092015));
        }

        var t = a.GetType();

        // Only exactly ColumnSpan, or a type whose direct base is TimestampedElement, is allowed;
        // deeper subclasses are rejected.
        if (t != typeof(ColumnSpan) && t.BaseType != typeof(TimestampedElement))
        {
            throw new System.ArgumentException(
                string.Format(StringResolver.GetString(-1069091986), this.GetTagName(), a.GetTagName()),
                StringResolver.GetString(-1069092140));
        }
    }

    #endregion F

    #region G

    ///<summary>Gets the type of this element as defined by the HTML5 specification.</summary>
    ///
    ///<value>The type of this element as defined by the HTML5 specification.</value>
    public override ElementCategory GetCategory()
    {
        return ElementCategory.Flow;
    }
    #endregion G

    #region I
    ///<summary>Gets a Boolean value that represents whether this element accepts children.</summary>
    ///
    ///<value>false.</value>
    public override bool AllowsChildren()
    {
        return false;
    }
    #endregion I
    #region M

    ///<summary>Adds the specified comment to this DOM element.</summary>
    ///
    ///<param name="a">The comment to append.</param>
    ///
    ///<exception cref="T:System.InvalidOperationException">
    ///            <para>This element does not allow direct children.</para>
    ///        </exception>
    public override Element3 AppendComment(string a)
    {
        // Comments and text are refused outright, so only the element children checked above can
        // be added.
        throw new System.InvalidOperationException(string.Format(StringResolver.GetString(-1069092127), this.GetTagName()));
    }

    ///<summary>Adds the specified text to this DOM element.</summary>
    ///<param name="a">The text to append.</param>
    ///<exception cref="T:System.InvalidOperationException">
    ///            <para>This element does not allow direct children.</para>
    ///        </exception>
    public override Element3 Append(string a)
    {
        throw new System.InvalidOperationException(
            string.Format(StringResolver.GetString(-1069092171), this.GetTagName()));
    }
    #endregion M

}
