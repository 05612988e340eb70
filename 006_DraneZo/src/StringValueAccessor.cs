internal sealed partial class StringValueAccessor : nst
{
	static StringValueAccessor(){
		wrappedType = typeof(czo);
	}
	/// <summary>
	/// Registers a single ReadWrite name for a czo instance.
	/// </summary>
	public override void __na6ff82a732567b071344b40b() {
		dghf(ea.zqe(-2023526043), ils.ReadWrite);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type __n43799977e47e3209aa9d9968() {
		return wrappedType;
	}
	/// <summary>
	/// One name returns avnj wrapped as a string. The other assigns the first argument's text to
	/// avnj.
	/// </summary>
	protected override tew __ne8128ee6376bc8599a275b2b(string name, tew target, tew[] args) {
		czo instance = (czo)target.__n77bd8bff1aa51e230f840686();
		if (name == ea.zqe(-2023526027))
		{
			return cuuh(instance.avnj);
		}
		else if(name == ea.zqe(-2023526143))
		{
			// After the assignment there is no return, so control continues to the base dispatch
			// call with the same name.
			instance.avnj = args[0].ToString();
		}
		return base.__ne8128ee6376bc8599a275b2b(name, target, args);
	}
}
