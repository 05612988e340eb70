/*
 * Holds seven integer levels behind getter and setter pairs, plus three public fields. Every
 * setter is internal, so only code in the same assembly can change a level. Levels 1 to 3 can be
 * read publicly, while levels 4 to 7 can be read only inside the assembly.
 */
using System;

internal sealed class LevelSettings
{
	//The members' declaration
	private System.Int32 level1;
	private System.Int32 level2;
	private System.Int32 level3;
	private System.Int32 level4;
	private System.Int32 level5;
	private System.Int32 level6;
	private System.Int32 level7;
	public System.Int32 Mode;
	public System.Int32 Flags;
	public System.Boolean IsEnabled;

	internal LevelSettings()
	{
		// Each level is set to zero through its setter. Mode, Flags and IsEnabled are not touched
		// here, so they keep their defaults of 0, 0 and false until a caller assigns them.
		this.SetLevel1(0);
		this.SetLevel2(0);
		this.SetLevel3(0);
		this.SetLevel4(0);
		this.SetLevel5(0);
		this.SetLevel6(0);
		this.SetLevel7(0);
	}

	public System.Int32 GetLevel1()
	{
		return this.level1;
	}

	internal void SetLevel1(System.Int32 value)
	{
		this.level1 = value;
	}

	public System.Int32 GetLevel2()
	{
		return this.level2;
	}

	internal void SetLevel2(System.Int32 value)
	{
		this.level2 = value;
	}

	public System.Int32 GetLevel3()
	{
		return this.level3;
	}

	internal void SetLevel3(System.Int32 value)
	{
		this.level3 = value;
	}

	/// <summary>
	/// Unlike the public getters of levels 1 to 3, this getter and those for levels 5 to 7 are
	/// internal.
	/// </summary>
	internal System.Int32 GetLevel4()
	{
		return this.level4;
	}

	internal void SetLevel4(System.Int32 value)
	{
		this.level4 = value;
	}

	internal System.Int32 GetLevel5()
	{
		return this.level5;
	}

	internal void SetLevel5(System.Int32 value)
	{
		this.level5 = value;
	}

	internal System.Int32 GetLevel6()
	{
		return this.level6;
	}

	internal void SetLevel6(System.Int32 value)
	{
		this.level6 = value;
	}

	internal System.Int32 GetLevel7()
	{
		return this.level7;
	}

	internal void SetLevel7(System.Int32 value)
	{
		this.level7 = value;
	}
}
