/// <summary>Holds a primary and a secondary target.</summary>
internal sealed class ResolvedTarget {
    
    /// <summary>
    /// Holds its default value until SetPrimaryTarget is called.
    /// </summary>
    private PrimaryTargetType primaryTarget;
    
    /// <summary>
    /// Set separately from the primary target; neither setter checks its value or looks at the
    /// other target.
    /// </summary>
    private PrintSettings secondaryTarget;
    
    public ResolvedTarget() {
    }
    
    internal PrimaryTargetType GetPrimaryTarget() {
        return this.primaryTarget;
    }
    
    internal void SetPrimaryTarget(PrimaryTargetType value) {
        this.primaryTarget = value;
    }
    
    internal PrintSettings GetSecondaryTarget() {
        return this.secondaryTarget;
    }
    
    internal void SetSecondaryTarget(PrintSettings value) {
        this.secondaryTarget = value;
    }
}
