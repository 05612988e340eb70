/// <summary>
/// Plain container of seven independent boolean options, each false until set, with one
/// getter/setter method pair per option. The class enforces no relationship between the options and
/// has no other behavior, so callers decide what each combination means.
/// </summary>
internal sealed class FlagSet
{
    private bool option1;
    private bool option2;
    private bool option3;
    private bool option4;
    private bool option5;
    private bool option6;
    private bool option7;

    public bool Option1() => option1;

    public void Option1(bool value) => option1 = value;

    public bool Option2() => option2;

    public void Option2(bool value) => option2 = value;

    public bool Option3() => option3;

    public void Option3(bool value) => option3 = value;

    public bool Option4() => option4;

    public void Option4(bool value) => option4 = value;

    public bool Option5() => option5;

    public void Option5(bool value) => option5 = value;

    public bool Option6() => option6;

    public void Option6(bool value) => option6 = value;

    public bool Option7() => option7;

    public void Option7(bool value) => option7 = value;
}
