/*
 * A template condition that is true when its name maps to a non-null value in the variables
 * dictionary. The nested factory builds one node per name, and the value argument is not stored.
 * ToString wraps the name in looked-up text.
 */
using System.Collections.Generic;

internal sealed partial class DefinedCondition : TemplateEngine.ITemplateNode
{
    private string name;

    public DefinedCondition(string name, string value)
    {
        // Only the name is kept, and IsDefined depends on it alone.
        this.name = name;
    }

    private static string indent = StringTable5.Lookup(-843822974);

    public bool IsDefined(
        Dictionary<string, object> dictionary)
    {
        // A missing name is not defined. A name that is present with
        // a null value counts as not defined.
        object value;
        dictionary.TryGetValue(name, out value);
        return value != null;
    }

    public override string ToString()
    {
        string SAVEASTEXT = StringTable5.Lookup(-844751017) + name + StringTable5.Lookup(-843822945);
        return SAVEASTEXT;
    }

    internal sealed class DefinedConditionFactory : TemplateEngine.IFilter
    {
        public TemplateEngine.ITemplateNode Create(string name, string value)
        {
            DefinedCondition actionNode
                = new DefinedCondition(name, value);
            return actionNode;
        }

        public string GetName()
        {
            return StringTable5.Lookup(-844421369);
        }
    }
}
