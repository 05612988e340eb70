/*
 * A script node that registers entries on a ComponentBuilder and turns script arguments into a
 * builder for a form-field model. The constructor sets its resource name and registers the builder
 * under ScriptBuilder.cofv. RegisterChildren adds more entries, one of them only when the visitor
 * accepts fuo.PatchC. Invoke passes the result of ParseArguments to the model's ConvertValue.
 * ParseArguments starts from CreateBuilder, collects every argument except the last as trimmed
 * comma-separated strings, and turns the last argument into an fkc.
 */
using System;
using System.Collections.Generic;

[Serializable]
internal sealed class ScriptFunctionNode : ScriptNodeBase
{
    public ScriptFunctionNode(ComponentContext visitor, ComponentBuilder stack) : base(visitor, stack)
    {
        cogb(ResourceStrings.gjzz(1336666534));
        fkye(ScriptBuilder.cofv, (ScriptValue)stack, acm.COMPAT);
    }

    public override void RegisterChildren(ComponentContext visitor)
    {
        ComponentBuilder stack = cogi();
        // Each entry is added with acm.ADD. This node goes under a resource key, and rop and dlw
        // wrappers of it go under the cofs and coft names.
        stack.fkye(ResourceStrings.gjzz(1336042282), (ScriptValue)this, acm.ADD);
        stack.fkye(ScriptBuilder.cofs.ToString(), (ScriptValue)new rop(this), acm.ADD);
        stack.fkye(ScriptBuilder.coft.ToString(), (ScriptValue)new dlw(this), acm.ADD);

        stack.fkye(ResourceStrings.gjzz(1336022426), (ScriptValue)new xai(visitor, null, ResourceStrings.gjzz(1336022426), stack), acm.ADD);
        stack.fkye(ResourceStrings.gjzz(1336022413), (ScriptValue)new xai(visitor, null, ResourceStrings.gjzz(1336022413), stack), acm.ADD);
        stack.fkye(new bvc(visitor, stack, ResourceStrings.gjzz(1336931966)));

        // This entry is added only when the visitor accepts fuo.PatchC.
        if (visitor.Accepts(fuo.PatchC))
        {
            stack.fkye(ResourceStrings.gjzz(1336434814), (ScriptValue)new xai(visitor, null, ResourceStrings.gjzz(1336434814), stack), acm.ADD);
        }
    }

    public ScriptValue EvaluateValue(ScriptArgument value)
    {
        return awoy().CreateLink().bzeu((double)value.__n72d9ceca61a5c912f39cea23());
    }

    public ScriptValue SetCount(ScriptValue thisObj, ScriptValue[] parameters)
    {
        // An empty parameters array throws IndexOutOfRangeException here.
        double num = parameters[0].__n8f297f5fa2d1e791edbcdfbd();
        // Truncates toward zero, so 3.7 stores 3 and -0.5 becomes 0 and is accepted. The original
        // parameters[0] is what gets returned.
        int val = (int)num;

        //'Handle negative values, also handle NAN, +INFINITY, -INFINITY
        if ((val < 0) || double.IsNaN(num) || double.IsInfinity(num))
            throw new jlj((ScriptValue)awoy().CreateTop().cpaa(ResourceStrings.gjzz(1336041632)));

        ((ScriptArgument)(object)thisObj).__n440ecf2bad9daf0d0e8a2754(val);

        return parameters[0];
    }

    public ScriptValue EvaluateAmount(ScriptArgument value)
    {
        return awoy().CreateLink().bzeu((double)value.__n72d9ceca61a5c912f39cea23());
    }

    public ScriptBuilder CreateBuilder()
    {
        ScriptBuilder colorspace = new ScriptBuilder(cogi());
        // The new builder is handed a list created from itself through cogj before it is returned.
        colorspace.cogj(awoy().CreateList().gird(colorspace));
        return colorspace;
    }

    public override ScriptValue Invoke(IFormFieldModel t, ScriptArgument argument, ScriptValue[] args)
    {
        return t.ConvertValue(ParseArguments(args, null, t));
    }

    public override ComponentBuilder ParseArguments(ScriptValue[] argv, System.Type[] types, IFormFieldModel t)
    {
        ScriptBuilder colorspace = CreateBuilder();
        colorspace.cogf(new List<string>());
        // Covers every argument except the last. For example, "a, b" and "c" produce the list a,
        // b, c. A single argument adds nothing.
        for (int i = 0; i < argv.Length - 1; i++)
        {
            string[] split = argv[i].ToString().Split(',');
            foreach (string s in split)
            {
                colorspace.coge().Add(s.Trim());
            }
        }

        // With no arguments the list stays empty and no fkc is set.
        if (argv.Length >= 1)
        {
            // The last argument is resolved through jon.ckqa together with a value taken from t,
            // and the builder stores an fkc built from it.
            var proxy = jon.ckqa(argv[argv.Length - 1].__n8cd5c92a411a633a95e862a8().ToString(), t.__n14439358bfad7977c66645c6());
            colorspace.cogd(new fkc(proxy.blvv()));
        }
        return colorspace;
    }

    public ScriptValue Resolve(ScriptArgument value, ScriptValue[] parameters)
    {
        ResolverService service = awoy().CreateCell();
        return service.agqh(value.__n7ac2b6f55b2139ee6d8187c9());
    }
}
