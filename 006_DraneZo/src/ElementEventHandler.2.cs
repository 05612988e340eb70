/// <summary>
/// Event callback that receives the raising object and a vkb argument, and returns nothing.
/// </summary>
internal delegate void ElementEventHandler(object sender, vkb e);
