/// <summary>
/// Tester with Begin and End calls, bool tests on a string or on an x,y point, appending another
/// tester, and an int count.
/// </summary>
internal interface IRectangleTester
{
    void Begin();

    bool Test(string value);

    bool Test(float x, float y);

    void End();

    void Append(IRectangleTester other);

    int GetCount();
}
