/// <summary>
/// Exposes a string identifier through GetId.
/// </summary>
internal interface IIdentifiable
    {
        string GetId();
    }
