/// <summary>
/// Plain holder for four Amount values and an enabled flag, each read and written through its own
/// unchecked getter and setter. isEnabled starts false and the slots start at Amount's default
/// value.
/// </summary>
internal sealed class SlotHolder
{
    private Amount firstSlot;
    private Amount secondSlot;
    private Amount thirdSlot;
    private Amount fourthSlot;
    private bool isEnabled;

    internal Amount GetFirstSlot()
    {
        return firstSlot;
    }

    internal void SetFirstSlot(Amount a)
    {
        firstSlot = a;
    }

    internal Amount GetSecondSlot()
    {
        return secondSlot;
    }

    internal void SetSecondSlot(Amount a)
    {
        secondSlot = a;
    }

    internal Amount GetThirdSlot()
    {
        return thirdSlot;
    }

    internal void SetThirdSlot(Amount a)
    {
        thirdSlot = a;
    }

    internal Amount GetFourthSlot()
    {
        return fourthSlot;
    }

    internal void SetFourthSlot(Amount a)
    {
        fourthSlot = a;
    }

    internal bool GetIsEnabled()
    {
        return isEnabled;
    }

    internal void SetIsEnabled(bool a)
    {
        isEnabled = a;
    }
}
