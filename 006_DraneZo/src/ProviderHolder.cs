/// <summary>
/// Holds one Provider2; GetProvider returns whatever SetProvider last stored, otherwise null.
/// </summary>
sealed class ProviderHolder
{
    private Provider2 provider;

    public Provider2 GetProvider()
    {
        return this.provider;
    }

    public void SetProvider(Provider2 a)
    {
        this.provider = a;
    }
}
