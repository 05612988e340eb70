/*
 * Holds six keys, but equality and hashing use only the first four. Two names that differ only in
 * the fifth or sixth key therefore compare equal and hash alike. AreEqualKeys and ComputeHash take
 * loose keys, so callers can test or hash a key set without building an instance.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ResolvedName : ElementBase9, IEquatable<ResolvedName>
{
	public ResolvedName(AttributeKey3 first, AttributeKey3 second, AttributeKey3 third, AttributeKey3 fourth, AttributeKey3 fifth, AttributeKey3 sixth)
	{
		this.First = first;
		this.Second = second;
		this.Third = third;
		this.Fourth = fourth;
		this.Sixth = sixth;
		this.Fifth = fifth;
	}

	public bool Equals(ResolvedName other)
	{
		// Reference identity is a shortcut, and otherwise the first four keys are compared in
		// order.
		return other != null && (this == other || ResolvedName.AreEqualKeys(this, other.First, other.Second, other.Third, other.Fourth));
	}

	public override bool Equals(object other)
	{
		// A non-ResolvedName argument becomes null after the as cast, so the result is false.
		return other != null && (this == other || this.Equals(other as ResolvedName));
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool AreEqualKeys(ResolvedName name, AttributeKey3 first, AttributeKey3 second, AttributeKey3 third, AttributeKey3 fourth)
	{
		return name != null && (name.First.Equals(first) && name.Second.Equals(second) && name.Third.Equals(third)) && name.Fourth.Equals(fourth);
	}

	public override int GetHashCode()
	{
		// Second is passed before First. Equal names still hash alike because every instance uses
		// the same order.
		return ResolvedName.ComputeHash(this.Second, this.First, this.Third, this.Fourth);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static int ComputeHash(AttributeKey3 first, AttributeKey3 second, AttributeKey3 third, AttributeKey3 fourth)
	{
		return HashCombiner2.bidm<AttributeKey3, AttributeKey3, AttributeKey3, AttributeKey3>(first, second, third, fourth);
	}

	public readonly AttributeKey3 Second;

	public readonly AttributeKey3 First;

	public readonly AttributeKey3 Third;

	public readonly AttributeKey3 Fourth;

	public readonly AttributeKey3 Sixth;

	public readonly AttributeKey3 Fifth;
}
