/*
 * Pairs an Owner object with an ArrayList of items that starts empty.
 */
using System.Collections;

sealed internal class TagList
{
	internal object Owner;

	internal ArrayList Items = new ArrayList();
}
