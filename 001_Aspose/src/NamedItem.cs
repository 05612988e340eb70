/*
 * Holds an index, a name and a value; HasName is false for a null or empty name.
 */
using System;

    internal sealed class NamedItem
    {
        internal int Index;
        internal String Name;
        internal Object Value;

		internal NamedItem(int index, String name, object value)
        {
            Index = index;
            Name = name;
            Value = value;
        }

		internal bool HasName()
		{
			return !String.IsNullOrEmpty(Name);
		}
    }
