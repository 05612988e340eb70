/*
 * Holds seven integer values with getters and setters and compares snapshots by value. Equals
 * accepts only objects whose exact runtime type is MetricsSnapshot and then defers to
 * EqualsValues, which compares all seven fields. GetHashCode mixes the same seven fields, so
 * snapshots that are equal also hash alike. ToString writes all seven values in field order
 * through a decoded format string.
 */
using System;
using System.Text;

[Serializable]
internal sealed class MetricsSnapshot
{
    private int alpha;

    private int beta;

    private int gamma;

    private int delta;

    private int epsilon;

    private int zeta;

    private int eta;

    public int GetAlpha()
    {
        return this.alpha;
    }

    public void SetAlpha(int value)
    {
        this.alpha = value;
    }

    public int GetBeta()
    {
        return this.beta;
    }

    public void SetBeta(int value)
    {
        this.beta = value;
    }

    public int GetGamma()
    {
        return this.gamma;
    }

    public void SetGamma(int value)
    {
        this.gamma = value;
    }

    public int GetDelta()
    {
        return this.delta;
    }

    public void SetDelta(int value)
    {
        this.delta = value;
    }

    public int GetEpsilon()
    {
        return this.epsilon;
    }

    public void SetEpsilon(int value)
    {
        this.epsilon = value;
    }

    public int GetZeta()
    {
        return this.zeta;
    }

    public void SetZeta(int value)
    {
        this.zeta = value;
    }

    public int GetEta()
    {
        return this.eta;
    }

    public void SetEta(int value)
    {
        this.eta = value;
    }

    /// <summary>
    /// Null gives false, and the same reference gives true without comparing any fields.
    /// </summary>
    public bool EqualsValues(MetricsSnapshot other)
    {
        if (other == null)
        {
            return false;
        }

        if (this == other)
        {
            return true;
        }

        return other.alpha == this.alpha &&
               other.beta == this.beta &&
               other.gamma == this.gamma &&
               other.delta == this.delta &&
               other.epsilon == this.epsilon &&
               other.zeta == this.zeta &&
               other.eta == this.eta;
    }

    public override bool Equals(object other)
    {
        if (other == null)
        {
            return false;
        }

        if (this == other)
        {
            return true;
        }

        // An object of another type is reported unequal here, so the cast below cannot fail.
        if (other.GetType() != typeof(MetricsSnapshot))
        {
            return false;
        }

        return this.EqualsValues((MetricsSnapshot)other);
    }

    public override int GetHashCode()
    {
        // Unchecked lets the multiply-by-397 and XOR chain wrap on overflow instead of throwing.
        // Alpha is multiplied six times and eta is XORed in last with no multiply; e.g. alpha 1
        // with the others 0 gives 397 to the sixth power, wrapped to 32 bits.
        unchecked
        {
            int hashCode = this.alpha*397;
            hashCode = (hashCode ^ this.beta)*397;
            hashCode = ((((((hashCode ^ this.gamma)*397 ^ this.delta)*397 ^ this.epsilon)*397 ^ this.zeta)*397) ^
                       this.eta);

            return hashCode;
        }
    }

    public override string ToString()
    {
        // The seven values fill format arguments 0 to 6 in field order.
        return string.Format(
                             StringDecoder2.GetString (1580669574),
                             this.alpha,
                             this.beta,
                             this.gamma,
                             this.delta,
                             this.epsilon,
                             this.zeta,
                             this.eta);
    }
}
