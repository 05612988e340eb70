/*
 * Exposes integer minimum and maximum bounds plus a name and a description.
 */
using System;

namespace DraneZo
{
	internal interface IRange
	{
		int Minimum();

		int Maximum();

		String Name();

		String Description();
	}
}
