/// <summary>
/// Controller that creates masters from four flags, resets, initialises from resources, validates
/// elements by name, and reports several state queries.
/// </summary>
internal interface IGroupController {
    MasterReference CreateMaster(bool first, bool second, bool third, bool fourth);
    void Reset();
    bool IsReady();
    bool IsActive();
    bool IsEnabled();
    void Initialize(ResourceDictionaryNode resources);
    bool Validate(System.Collections.Generic.Dictionary<string, ElementBase4> elements);
    bool IsValid();
    bool IsComplete();
}
