/*
 * Registers readable and writable names for item type kez and evaluates two pairs of function
 * names on a kez target, passing every other name to the base class.
 */
using System;

internal sealed partial class FunctionCallRegistry : RegistrationBase
{
    static FunctionCallRegistry() { dtku = typeof(kez); }

    public override void RegisterMappings()
    {
        anfa(StringTable.xlq(-320842598), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320491144), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320143910), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-319906596), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320499998), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320490546), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320490543), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320490522), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320490517), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320490512), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320599022), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320842709), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320488131), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-319819156), AccessLevel.ReadWrite);
        // These two are the pair that the default, string, session and extended registries also
        // register.
        anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-319919609), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-319907130), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-319906653), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-319906626), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320842709), AccessLevel.ReadWrite);
    }

    public override Type ItemType
    {
        get { return dtku; }
    }

    protected override Type ContainerType
    {
        get { return HostObjectBinding.hdkType; }
    }

    protected override ScriptValue EvaluateFunction(string name, ScriptValue target, ScriptValue[] args)
    {
        var function = (kez)target.__n9eef85fa4a3690657110e47c();
        // Names are compared with ==, which is ordinal and case-sensitive; either name of a pair
        // takes the same branch.
        if (name == StringTable.xlq(-320842582) || name == StringTable.xlq(-320842692))
        {
            // A null cgwi() result is reported through dawl() rather than wrapped by dawp.
            if (function.cgwi() != null)
                return dawp(function.cgwi());
            else
                return dawl();
        }
        else if (name == StringTable.xlq(-320842682) || name == StringTable.xlq(-320842295))
        {
            // Only the first argument is read, converted with ToString, and an empty args array
            // throws IndexOutOfRangeException here; the call then returns dawk().
            function.cgwj(args[0].ToString());
            return dawk();
        }
        // Any name not matched above falls through to the base class.
        return base.EvaluateFunction(name, target, args);
    }
}
