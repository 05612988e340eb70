/*
 * An action that, when run, builds a result and stores it in the context under its name. The
 * result comes from the factory for the content's runtime type, or is an empty result from the
 * default factory when there is no content. If a parameter name is set, the matching registry
 * section is looked up and applied to that result.
 */
using System;

internal partial class NamedAction : ActionBase
{
    public NamedAction(string name)
    {
        this.name = name;
    }

    public NamedAction(string name, string parameterName) : this(name)
    {
        this.parameterName = parameterName;
    }

    public NamedAction(string name, object content) : this(name)
    {
        this.content = content;
    }

    public NamedAction(string name, object content, string parameterName) : this(name, content)
    {
        this.parameterName = parameterName;
    }

    public override string Name
    {
        get { return name; }
    }

    protected void StoreResult(ActionResult result)
    {
        // Replaces any result already stored under the same name.
        GetContext()[Name] = result;
    }

    public override void Run()
    {
        ActionResult result;
        if (content != null)
        {
            result = GetContext().GetFactory(content.GetType()).Create(content);
        }
        else
        {
            result = GetContext().GetDefaultFactory().CreateEmpty();
        }

        StoreResult(result);

        if (!string.IsNullOrEmpty(parameterName))
        {
            try
            {
                ActionSection section = ActionRegistry.Find(parameterName, false);
                if (section != null)
                {
                    // The cast throws InvalidCastException when the result is not an ActionValue;
                    // that exception, like any from the lookup or Apply, is discarded by the empty
                    // catch.
                    section.Apply(new ActionArguments((ActionValue)(object)result, GetContext()));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
