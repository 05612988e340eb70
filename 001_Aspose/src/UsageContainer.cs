using System.Collections.Generic;


/// <summary>
/// A sealed, lightweight container for usage items.
/// </summary>
internal sealed class UsageContainer {
    private IList<UsageItem> usages;
    
    /// <summary>
    /// A default constructor, it creates an instance of that class with an empty list to store usage items.
    /// </summary>
    public UsageContainer() {
        this.Usages = new List<UsageItem>();
    }
    
    /// <summary>
    /// A parameterized constructor, it creates an instance of that class with a specific list of usage items.
    /// </summary>
    /// <param name="usages">A list of usage items.</param>
    public UsageContainer(List<UsageItem> usages) {
        // The list is stored as given, not copied, so later changes by the caller show through
        // Usages, and a null list is kept as null.
        this.Usages = usages;
    }
    
    /// <summary>
    /// The list of usage items.
    /// </summary>
    public IList<UsageItem> Usages {
        get {
            return this.usages;
        }
        set {
            // Any list, including null, replaces the current one without a check.
            this.usages = value;
        }
    }
}
