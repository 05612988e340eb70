/*
 * Turns a PropertyValue into a call to the typed Accept overload for its kind, so subclasses
 * handle each of seventeen kinds without switching on the type. Dispatch casts value.Type to int
 * and uses it as an index into a static table of lambdas, each reading the matching typed accessor
 * from the value.
 */
using System;

namespace GalnoRas.Metadata.Common
{
	public abstract class ValueAcceptor
	{
		delegate void AcceptDelegate(ValueAcceptor acceptor, PropertyValue value);

		/// <summary>
		/// Entry i handles the type whose numeric value is i, so reordering entries, or adding a
		/// type without adding an entry, sends values to the wrong overload. Entry 0 ignores the
		/// value and calls AcceptNull.
		/// </summary>
		static readonly AcceptDelegate[] acceptors = new AcceptDelegate[]
		{
			(me, value) => me.AcceptNull(),
			(me, value) => me.Accept(value.String),
			(me, value) => me.Accept(value.Bool),
			(me, value) => me.Accept(value.DateTime),
			(me, value) => me.Accept(value.TimeSpan),
			(me, value) => me.Accept(value.Int),
			(me, value) => me.Accept(value.Long),
			(me, value) => me.Accept(value.Double),
			(me, value) => me.Accept(value.StringArray),
			(me, value) => me.Accept(value.ByteArray),
			(me, value) => me.Accept(value.DoubleArray),
			(me, value) => me.Accept(value.IntArray),
			(me, value) => me.Accept(value.LongArray),
			(me, value) => me.Accept(value.Package),
			(me, value) => me.Accept(value.PackagesArray),
			(me, value) => me.Accept(value.Guid),
			(me, value) => me.Accept(value.PropertyArray)
		};

		protected abstract void AcceptNull();
		protected abstract void Accept(string value);
		protected abstract void Accept(bool value);
		protected abstract void Accept(DateTime value);
		protected abstract void Accept(TimeSpan value);
		protected abstract void Accept(int value);
		protected abstract void Accept(long value);
		protected abstract void Accept(double value);
		protected abstract void Accept(string[] value);
		protected abstract void Accept(byte[] value);
		protected abstract void Accept(double[] value);
		protected abstract void Accept(int[] value);
		protected abstract void Accept(long[] value);
		protected abstract void Accept(MetadataPackage value);
		protected abstract void Accept(MetadataPackage[] value);
		protected abstract void Accept(Guid value);
		protected abstract void Accept(PropertyValue[] value);

		internal void Dispatch(PropertyValue value)
		{
			// A type number outside 0 to 16 throws IndexOutOfRangeException here.
			acceptors[(int)value.Type](this, value);
		}
	}
}
