/*
 * Attribute type with no members besides a parameterless constructor.
 */
using System;

sealed class MarkerAttribute2 : System.Attribute
{

	public MarkerAttribute2()
	{
	}
}
