/*
 * Measurement contract: conversions to Int16, Int32 and Single, and Abs, Floor, Ceiling and
 * Invert, each returning a new IMeasurement. It also reports names, title, label and emptiness.
 */
using System.Runtime.CompilerServices;

internal interface IMeasurement

{

	public abstract short GetInt16();

	public abstract IMeasurement Abs();

	public abstract IMeasurement Floor();

	public abstract IMeasurement Ceiling();

	public abstract int GetInt32();

	public abstract float GetSingle();

	public abstract string GetName();

	public abstract string GetTitle();

	public abstract IMeasurement Invert();

	public abstract bool IsEmpty();

	public abstract string GetLabel();
}
