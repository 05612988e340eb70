/*
 * Active flag exposed as a getter and setter pair.
 */
using Size = System.Drawing.Size;

internal interface IToggleable2
{
    bool IsActive();

    void SetActive(bool p0);
}
