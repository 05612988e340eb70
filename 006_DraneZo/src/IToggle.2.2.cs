/// <summary>
/// Gets or sets one boolean state through a method pair.
/// </summary>
internal interface IToggle
{
    bool GetState();
    void SetState(bool state);
}
