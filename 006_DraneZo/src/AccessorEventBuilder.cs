/*
 * Sets up a script node that holds two ubw accessors, registers extra entries on the builder
 * returned by cogi, and evaluates calls by building or updating an accessor. The constructor first
 * passes a resource string to cogb and defines a list-backed value under ScriptBuilder.cofv, then
 * creates the secondary accessor with the flag true and the primary with it false. Evaluate either
 * builds a fresh ubw or changes the argument it was given, and in both cases passes the result to
 * context.ConvertValue before returning it. LookupScope resolves the definition's string form
 * through a resolver cell taken from awoy().
 */
using System;

[Serializable]
sealed class AccessorEventBuilder : ScriptNodeBase
{
    // =========================================================================
    // Fields

    ubw primaryAccessor;
    ubw secondaryAccessor;

    // =========================================================================
    // Ctors

    public AccessorEventBuilder(ComponentContext source)
        : base(source)
    {
        cogb(ResourceStrings.gjzz(1336044163));
        // The value is flagged ReadOnly, DontEnum and DontDelete, unlike the two entries added in
        // RegisterEvents, which carry only DontEnum.
        fkye(ScriptBuilder.cofv, (ScriptValue)source.CreateList().gird((ScriptBuilder)this), acm.ReadOnly | acm.DontEnum | acm.DontDelete);
        // Creation order matters only for side effects in cogi, which each CreateAccessor call
        // reaches; CreateDefaultAccessor later repeats the primary's false setting.
        SetSecondaryAccessor(CreateAccessor(true));
        SetPrimaryAccessor(CreateAccessor(false));
    }

    #region Properties
    // =========================================================================
    // Properties

    public ubw GetPrimaryAccessor()
    {
        return primaryAccessor;
    }
    void SetPrimaryAccessor(ubw value) { primaryAccessor = value; }

    public ubw GetSecondaryAccessor()
    {
        return secondaryAccessor;
    }
    void SetSecondaryAccessor(ubw value) { secondaryAccessor = value; }
    #endregion

    // =========================================================================
    // Methods

    public override void RegisterEvents(ComponentContext objType)
    {
        ComponentBuilder sharedMap = cogi();
        // Each hie is given the same resource string it is stored under, along with the shared
        // builder, so the entry can refer back to its own key and map.
        sharedMap.fkye(ResourceStrings.gjzz(1336022426), (ScriptValue)new hie(objType, ResourceStrings.gjzz(1336022426), sharedMap), acm.DontEnum);
        sharedMap.fkye(ResourceStrings.gjzz(1336022413), (ScriptValue)new hie(objType, ResourceStrings.gjzz(1336022413), sharedMap), acm.DontEnum);
    }

    public ubw CreateDefaultAccessor() { return CreateAccessor(false); }

    public ubw CreateAccessor(bool isMacro)
    {
        bool m = isMacro;
        return new ubw(m, cogi());
    }

    public override ScriptValue Evaluate(IFormFieldModel context, ScriptArgument pars, ScriptValue[] exprs)
    {
        // A null argument, or one that is the very object returned by GetStyle, is replaced by a
        // new accessor, so this method never changes the style object in place.
        if ((pars == null) || ReferenceEquals((object)pars as ComponentContext, context.GetStyle()))
        {
            // With no expressions, the one-argument ubw constructor is used; otherwise the first
            // expression's converted flag goes in as the first argument.
            pars = exprs.Length > 0 ? new ubw(exprs[0].__n2d0de890df7108aecae97d2f(), cogi()) : new ubw(cogi());
            context.ConvertValue(pars);
        }
        else
        {
            // Only the first expression is read and any others are ignored; with none, the flag is
            // reset to false rather than left as it was.
            if (exprs.Length > 0)
                pars.__n0dbf908f1fddae93eae0239b(exprs[0].__n2d0de890df7108aecae97d2f());
            else
                pars.__n0dbf908f1fddae93eae0239b(false);
            context.ConvertValue(pars);
        }
        // Returns the accessor, whether newly built or updated in place.
        return pars;
    }

    public ScriptValue LookupScope(ScriptArgument defn, ScriptValue[] defExprs)
    {
        ResolverService service = awoy().CreateCell();
        ResolvedValue2 value = service.agqh(defn.ToString());
        return value;
    }
}
