/// <summary>
/// Supplies four distinct component objects through separate getters, one per component type.
/// </summary>
internal interface IComponentSource
{
    FirstComponent GetComponentA();
    SecondComponent GetComponentB();
    ThirdComponent GetComponentC();
    FourthComponent GetComponentD();
}
