/*
 * Template-element syntax node that carries a BindingKey and a resolved flag, both fixed by the
 * constructor through private setters. Rewrite yields null and Accept hands the node to the
 * visitor. The nested BindingKey is a value-style key of two strings. Its Equals, hash code and
 * operators compare both parts, so it can serve in dictionaries and sets.
 */
using System;


[NodeTypeAttribute]
internal sealed class Segment : Expression4
{

    private BindingKey m_binding;
    private bool m_isResolved;

    public Segment( BindingKey language, bool parameter )
        : base( NodeKind2.TemplateElement )
    {
        SetBinding( language );
        SetIsResolved( parameter );
    }

    #region Private methods

    internal BindingKey GetBinding()
    {
        return m_binding;
    }

    private void SetBinding( BindingKey value )
    {
        m_binding = value;
    }

    internal bool GetIsResolved()
    {
        return m_isResolved;
    }

    private void SetIsResolved( bool value )
    {
        m_isResolved = value;
    }
    #endregion

    #region Base class ast

    /// <summary>
    /// This node always yields null here, whatever the enumerator holds.
    /// </summary>
    internal override Expression4 Rewrite( ref NodeSequence.NodeEnumerator kind )
    {
        return null;
    }

    /// <summary>
    /// Double dispatch: the visitor's overload for Segment decides what is returned.
    /// </summary>
    protected internal override object Accept( IVisitor2 visitor )
    {
        return visitor.Visit( this );
    }
    #endregion

    #region Classes

    internal sealed class BindingKey : IEquatable<BindingKey>
    {
        public BindingKey( string language, string uri )
        {
            SetFirstPart( language );
            SetSecondPart( uri );
        }

        public string GetFirstPart()
        {
            return m_firstPart;
        }

        private void SetFirstPart( string language )
        {
            m_firstPart = language;
        }

        public string GetSecondPart()
        {
            return m_secondPart;
        }

        private void SetSecondPart( string value )
        {
            m_secondPart = value;
        }

        /// <summary>
        /// String == compares ordinally, and two null parts count as equal.
        /// </summary>
        public bool Equals( BindingKey other )
        {
            if ( (object)other == null )
                return false;

            return ( GetFirstPart() == other.GetFirstPart() && GetSecondPart() == other.GetSecondPart() );
        }

        public override bool Equals( object obj )
        {
            BindingKey other = obj as BindingKey;
            if ( (object)other != null )
                return Equals( other );
            else
                return false;
        }

        /// <summary>
        /// Multiplication binds tighter than XOR, so the value is (h1 * 397) ^ h2, with a null part
        /// contributing 0. Equal keys always get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return ( GetFirstPart() == null ? 0 : GetFirstPart().GetHashCode() )
                                   * 397 ^ ( GetSecondPart() == null ? 0 : GetSecondPart().GetHashCode() );
        }

        /// <summary>
        /// A null left operand yields false whatever the right one is, which is why null checks in
        /// this class cast to object first.
        /// </summary>
        public static bool operator ==( BindingKey left, BindingKey right )
        {
            return ( (object)left != null ) ? left.Equals( right ) : false;
        }

        /// <summary>
        /// Defined as the exact negation of ==, so the same null-left rule applies.
        /// </summary>
        public static bool operator !=( BindingKey left, BindingKey right )
        {
            return !( left == right );
        }

        #region Variables
        private string m_firstPart;

        private string m_secondPart;
        #endregion
    }
    #endregion
}
