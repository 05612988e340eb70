/*
 * Base class for types compared by value. Subclasses list their components in order, and equality,
 * hashing and the == and != operators all work from that sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Conversion.Contracts
{
    [Serializable]
    public abstract class ValueObject : IEquatable<ValueObject>
    {
        protected abstract IEnumerable<object> GetEqualityComponents();

        public override bool Equals(object obj)
        {
            var valueObject = obj as ValueObject;
            return !ReferenceEquals(valueObject, null) && Equals(valueObject);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Starts from seed 17, then for each component computes current * 23 plus its
                // hash, with null counting as 0. The unchecked block lets overflow wrap. For
                // example, two null components give 17*23 = 391, then 391*23 = 8993.
                return GetEqualityComponents()
                    .Aggregate(17, (current, component) =>
                        current * 23 + (ReferenceEquals(component, null) ? 0 : component.GetHashCode()));
            }
        }

        public virtual bool Equals(ValueObject other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // The exact runtime types must match, so a subclass never equals its base or a sibling
            // type with the same components.
            if (GetType() != other.GetType())
            {
                return false;
            }

            // Components are compared pairwise, in order, using their own Equals.
            return GetEqualityComponents().SequenceEqual(other.GetEqualityComponents());
        }

        public static bool operator ==(ValueObject a, ValueObject b)
        {
            if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
            {
                return true;
            }

            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(ValueObject a, ValueObject b)
        {
            return !(a == b);
        }
    }
}
