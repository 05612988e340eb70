/*
 * Operator named "BeginMarkedContentDictionary" whose allowed types are three NumericValue3
 * entries; Process clears the current scope's "MCID" property, then runs the inherited SetRgb and
 * returns true.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ResourceFormatter : OperatorSet
{
    public ResourceFormatter()
    {
        // Field initializers run before this body, so this check always passes here.
        bool flag = !this.initialized;
        if (flag)
        {
            this.InitializeAllowedTypes();
            this.initialized = true;
        }
    }

    /// <summary>
    /// This constructor does not call InitializeAllowedTypes.
    /// </summary>
    public ResourceFormatter(SerializationInfo a, StreamingContext b)
    {
    }

    public override string GetKindName()
    {
        return "BeginMarkedContentDictionary";
    }

    private void InitializeAllowedTypes()
    {
        this.allowedTypes = new Type[]
        {
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3)
        };
    }

    public override bool Process(ExecutionContext a)
    {
        a.GetCurrentScope().SetProperty("MCID", null);
        this.SetRgb(a);
        return true;
    }

    private bool initialized = false;
}
