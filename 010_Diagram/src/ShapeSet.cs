/*
 * Holds three shapes fixed at construction plus four settable labels. The second and fourth labels
 * have every 'X' replaced by 'Y' when set.
 */
using System;
using Aspose.Diagram;

internal sealed class ShapeSet
{
	private Shape firstShape;
	private Shape secondShape;
	private Shape thirdShape;
	private string firstLabel;
	private string secondLabel;
	private string thirdLabel;
	private string fourthLabel;

	public ShapeSet(Shape first, Shape second, Shape third)
	{
		firstShape = first;
		secondShape = second;
		thirdShape = third;
	}

	public Shape FirstShape()
	{
		return firstShape;
	}

	public Shape SecondShape()
	{
		return secondShape;
	}

	public Shape ThirdShape()
	{
		return thirdShape;
	}

	public void SetFirstLabel(string value)
	{
		firstLabel = value;
	}

	public string GetFirstLabel()
	{
		return firstLabel;
	}

	public void SetSecondLabel(string value)
	{
		// A null value throws here. For example, "AX1" is stored as "AY1", while a lowercase x is
		// kept. The first and third setters store their values unchanged.
		secondLabel = value.Replace('X', 'Y');
	}

	public string GetSecondLabel()
	{
		return secondLabel;
	}

	public void SetThirdLabel(string value)
	{
		thirdLabel = value;
	}

	public string GetThirdLabel()
	{
		return thirdLabel;
	}

	public void SetFourthLabel(string value)
	{
		fourthLabel = value.Replace('X', 'Y');
	}

	public string GetFourthLabel()
	{
		return fourthLabel;
	}
}
