/*
 * Represents a chain of integer pairs linked through Next. Ordering, equality and hashing all walk
 * the chain and compare only Primary values. Secondary is never consulted, so chains that differ
 * only in Secondary values compare equal.
 */
using System;
using System.Diagnostics;

internal sealed class CharInfo : System.IComparable
{
	[DebuggerBrowsable( DebuggerBrowsableState.Never )]
	internal readonly int Primary;
	[DebuggerBrowsable( DebuggerBrowsableState.Never )]
	internal readonly int Secondary;
	[DebuggerBrowsable( DebuggerBrowsableState.Never )]
	internal CharInfo Next;
	internal CharInfo( int a, int b )
	{
		this.Primary = a;
		this.Secondary = b;
	}
	
	public int CompareTo( object o )
	{
		if ( o == null )
			return 1;
		CharInfo cmp = (CharInfo)o;
		int c = CompareInts( this.Primary, cmp.Primary );
		if ( c != 0 )
			return c;
		// Once the Primary values match, the chain that ends first sorts lower: (1) compared with
		// (1)->(2) returns -1.
		if ( this.Next == null && cmp.Next == null )
			return 0;
		else if ( this.Next == null )
			return -1;
		else if ( cmp.Next == null )
			return 1;
		else
			return this.Next.CompareTo( cmp.Next );
	}
	
	public override bool Equals( object o )
	{
		if ( !( o is CharInfo ) )
			return false;
		CharInfo cmp = (CharInfo)o;
		if ( this.Primary != cmp.Primary )
			return false;
		if ( this.Next == null || cmp.Next == null )
			return this.Next == null && cmp.Next == null;
		return this.Next.Equals( cmp.Next );
	}
	
	public override int GetHashCode()
	{
		// Folds each Primary down the chain, so equal chains under Equals get equal hashes.
		int h = 17;
		h = h * 31 + this.Primary;
		if ( this.Next != null )
			h = h * 31 + this.Next.GetHashCode();
		return h;
	}
	
	private static int CompareInts( int a, int b )
	{
		if ( a < b )
			return -1;
		else if ( a > b )
			return 1;
		else
			return 0;
	}
}
