/*
 * Models a named format family as an immutable id-and-name pair and provides equality and
 * conversions over it. Subclasses expose their members as public static fields, and GetAll<T>
 * finds them by reflection so lookups can search that set. Two instances are equal only when their
 * runtime types match exactly, their ids match and their names match ignoring case; GetHashCode
 * uses the same case-insensitive comparer, so equal instances hash alike. FromName<T, K> scans
 * GetAll<T> with a caller-supplied predicate and throws when nothing matches.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace GalnoRas.Editor.Formats.Abstraction
{
    [DebuggerDisplay("{" + nameof(Name) + "}")]
    public abstract partial class FormatFamilyBase : IEquatable<FormatFamilyBase>
    {
        readonly int m_id;
        readonly string m_name;

        protected FormatFamilyBase(int id, string name)
        {
            this.m_id = id;
            this.m_name = name;
        }

        public int Id
        {
            get { return m_id; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public bool Equals(FormatFamilyBase other)
        {
            return this.Equals((object)other);
        }

        public override string ToString()
        {
            return this.Name;
        }

        public static IEnumerable<T> GetAll<T>() where T : FormatFamilyBase
        {
            // Only public static fields declared on T itself are read, not inherited ones, and
            // each value must cast to T or enumeration throws; reflection does not promise the
            // fields come back in declaration order.
            return typeof(T)
                .GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly)
                .Select(x => x.GetValue(null))
                .Cast<T>();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is FormatFamilyBase other))
                return false;

            // The exact type check keeps instances of two different subclasses unequal even when
            // their id and name coincide.
            return this.GetType() == obj.GetType() &&
                   this.Id == other.Id &&
                   string.Equals(this.Name, other.Name, StringComparison.InvariantCultureIgnoreCase); 
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 391;

                // For Id 1 the running value becomes (391 + 1) * 23 = 9016 before the name hash is
                // added; unchecked lets large values wrap instead of throwing.
                hash = (hash + this.Id.GetHashCode()) * 23;
                hash = hash + (this.Name != null ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(this.Name) : 0);

                return hash;
            }
        }

        public static bool operator ==(FormatFamilyBase first, FormatFamilyBase second)
        {
            // A null left side equals only a null right side; otherwise this goes through
            // Equals(object), so type, id and case-insensitive name all have to match.
            return first?.Equals(second) ?? second is null;
        }

        public static bool operator !=(FormatFamilyBase first, FormatFamilyBase second)
        {
            return !(first == second);
        }

        public static bool operator ==(FormatFamilyBase first, string name)
        {
            // Compares only the name, ignoring case, so Email == "EMAIL" is true; a null family
            // never equals any string, not even null.
            return first?.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase) ?? false;
        }

        public static bool operator !=(FormatFamilyBase first, string name)
        {
            return !(first == name);
        }

        public static implicit operator int(FormatFamilyBase family)
        {
            return family.Id;
        }

        public static implicit operator string(FormatFamilyBase family)
        {
            return family.Name;
        }

        public static explicit operator FormatFamilyBase(string family)
        {
            return FromName<FormatFamilies>(family);
        }

        public static explicit operator FormatFamilyBase(int id)
        {
            return FromValue<FormatFamilies>(id);
        }

        static T FromName<T, K>(K name, string byName, Func<T, bool> search) where T : FormatFamilyBase
        {
            var format = GetAll<T>()
                .FirstOrDefault(search);

            // The message includes the searched value, the property name supplied by the caller
            // and the type that was searched.
            if (format == null)
                throw new InvalidOperationException($"\"{name}\" doesn't match any \"{byName}\" in class \"{typeof(T)}\".");

            return format;
        }
    }
}
