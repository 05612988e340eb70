/*
 * Mutable int major, minor and patch fields, each zero until assigned.
 */
using System;

internal sealed class Version
{
	internal int Major;

	internal int Minor;

	internal int Patch;
}
