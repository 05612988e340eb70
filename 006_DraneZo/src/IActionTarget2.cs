/// <summary>
/// Single-method contract that runs an action against a given IChildContainer.
/// </summary>
internal interface IActionTarget2
    {
        void Invoke(IChildContainer container);
    }
