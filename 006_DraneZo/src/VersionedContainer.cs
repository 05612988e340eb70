/// <summary>
/// Holds a VersionNumber and an optional Payload, either given directly, where a null version
/// throws NullArgumentException but a null payload is accepted, or read from a Sequence. In that
/// case the first element is parsed through AsnInteger and int.Parse into the version, and the
/// second becomes the payload only when dwih() returns 2.
/// </summary>
internal sealed class VersionedContainer
{
      private readonly VersionNumber version;
      private readonly Payload payload;
      public VersionedContainer(VersionNumber versionNumber, Payload content)
      {
            if (versionNumber == null)
            {
                  throw new NullArgumentException(StringTable.bjbg(391948059));
            }
            version = versionNumber;
            payload = content;
      }
      public VersionedContainer(Sequence sequence)
      {
            version = new VersionNumber(int.Parse(new AsnInteger(sequence[0].dwia()).ToString()));
            if (sequence.dwih() == 2)
            {
                  payload = new Payload(sequence[1]);
            }
      }
      public VersionNumber GetVersion()
      {

            return version;
      }
      public Payload GetPayload()
      {

            return payload;
      }
}
