/*
 * Registers a fixed set of script functions for ScriptObject. The static constructor records the
 * type in registeredType, and RegisterFunctions adds twelve names from StringTable, each as a
 * plain function. GetObjectType returns the recorded type, while GetClassType returns the function
 * registry's class type.
 */
using System;

internal sealed partial class ScriptObjectRegistration : TypeRegistrationBase
{
	/// <summary>
	/// A static constructor runs before the first instance is created, so registeredType is already
	/// set when GetObjectType reads it.
	/// </summary>
	static ScriptObjectRegistration()
	{
		registeredType = typeof(ScriptObject);
	}

	public override void RegisterFunctions()
	{
		this.RegisterFunction(StringTable.Get(-74894598), RegistrationKind.Function);
		this.RegisterFunction(StringTable.Get(-75354710), RegistrationKind.Function);
		this.RegisterFunction(StringTable.Get(-74851967), RegistrationKind.Function);
		this.RegisterFunction(StringTable.Get(-75354664), RegistrationKind.Function);
		this.RegisterFunction(StringTable.Get(-75354673), RegistrationKind.Function);
		this.RegisterFunction(StringTable.Get(-75354637), RegistrationKind.Function);
		this.RegisterFunction(StringTable.Get(-75354652), RegistrationKind.Function);
		this.RegisterFunction(StringTable.Get(-75354871), RegistrationKind.Function);
		this.RegisterFunction(StringTable.Get(-75354830), RegistrationKind.Function);
		this.RegisterFunction(StringTable.Get(-75354844), RegistrationKind.Function);
		this.RegisterFunction(StringTable.Get(-74710698), RegistrationKind.Function);
		this.RegisterFunction(StringTable.Get(-75355184), RegistrationKind.Function);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetObjectType()
	{
		return registeredType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetClassType()
	{
		return FunctionRegistry.ClassType;
	}
}
