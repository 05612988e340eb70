/*
 * Holds a replaceable Canvas-to-xut factory; the default ignores the canvas and returns a new xut.
 */
using System;

internal sealed class FactoryHolder
{
	private Func<Canvas, xut> factory;

	public FactoryHolder()
	{
		factory = appearance => new xut();
	}

	internal Func<Canvas, xut> GetFactory()
	{
		return factory;
	}

	internal void SetFactory(Func<Canvas, xut> value)
	{
		factory = value;
	}
}
