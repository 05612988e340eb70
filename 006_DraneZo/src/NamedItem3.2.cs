/*
 * Holds one mutable string label for a NameBase2 of kind Name; copying, hashing and equality all
 * depend only on that label.
 */
using System;

internal sealed class NamedItem3 : NameBase2
{
    private string m_pNameD;

    public NamedItem3(string cloneFrom)
        : base(NameBase2.NameKind.Name)
    {
        m_pNameD = cloneFrom;
    }

    internal string GetLabel()
    {
        return this.m_pNameD;
    }

    internal void SetLabel(string value)
    {
        m_pNameD = value;
    }

    public override NameBase2 GetValue()
    {
        return new NamedItem3(this.m_pNameD);
    }

    public override int GetIdentifier()
    {
        Int32 offset = 391;
        // Equal labels give equal identifiers, which matches Equals; a null label makes
        // GetHashCode throw here.
        return offset + this.m_pNameD.GetHashCode();
    }

    public override bool Equals(NameBase2 obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (this.GetKind() != obj.GetKind()) return false;

        var pname2 = (NamedItem3)obj;

        return this.m_pNameD == pname2.m_pNameD;
    }
}
