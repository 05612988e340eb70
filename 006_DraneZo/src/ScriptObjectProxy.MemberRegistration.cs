/*
 * Script binding for ScriptFunction. Besides its fixed properties, it turns each field definition
 * of an attached function into a read-write property. InvokeMember serves one member with the
 * function's table content and handles two name prefixes, one returning a field definition and one
 * assigning its Value. Unhandled names, and assignments once made, continue to the base
 * implementation.
 */
using System;

internal sealed partial class ScriptObjectProxy : BindingBase
{
    static ScriptObjectProxy()
    {
        wrappedType = typeof(ScriptFunction);
    }

    public override void RegisterMembers()
    {
        RegisterProperty(StringTable.GetString(243639394), ComponentKind.ReadWrite);
        RegisterProperty(StringTable.GetString(244007587), ComponentKind.ReadWrite);
        RegisterProperty(StringTable.GetString(244292636), ComponentKind.ReadOnly);
    }

    public override Type ProxiedType()
    {
        return wrappedType;
    }

    protected override void OnAttach(ActionResult result)
    {
        base.OnAttach(result);
        var function = result.GetTarget() as ScriptFunction;
        // The registered flag lives on the function, so its fields are added as properties once
        // per function object; a function with null definitions is left unflagged.
        if (function != null && function.GetFieldDefinitions() != null && !function.IsRegistered())
        {
            foreach (var map in function.GetFieldDefinitions())
            {
                RegisterProperty(map.Key, ComponentKind.ReadWrite);
            }

            function.SetRegistered(true);
        }
    }

    protected override ActionResult InvokeMember(string member, ActionResult target, ActionResult[] arguments)
    {
        ScriptFunction function = (ScriptFunction)target.GetTarget();
        if (member == StringTable.GetString(244292649))
        {
            var table = function.GetTable().GetContent();
            return Wrap(table, table.GetType());
        }
        else
        {
            var definitions = function.GetFieldDefinitions();
            if (definitions != null)
            {
                if (member.StartsWith(StringTable.GetString(243923056)))
                {
                    // Substring(4) strips exactly four characters, so lookup matches only while
                    // the prefix is four characters long.
                    var name = member.Substring(4);
                    if (definitions.TryGetValue(name, out var fieldDefinition))
                    {
                        return Wrap(fieldDefinition, fieldDefinition.GetType());
                    }
                }
                else if (member.StartsWith(StringTable.GetString(243922974)))
                {
                    var name = member.Substring(4);
                    if (definitions.TryGetValue(name, out var fieldDefinition))
                    {
                        // No return follows, so after the assignment the call still falls through
                        // to the base.
                        fieldDefinition.Value = arguments[0].ToString();
                    }
                }
            }
        }

        return base.InvokeMember(member, target, arguments);
    }

    protected override Type BaseProxyType()
    {
        return ScriptObjectBinder.BoundType;
    }
}
