/// <summary>
/// Builds one matcher per channel of Definition, index-aligned with GetChannels(). A channel is
/// accepted only if its type is 1 and it is a ChannelSource; any other channel aborts the build
/// with InvalidOperationException.
/// </summary>
internal sealed class EntryTableBuilder : EntryTableBase
{
  protected override void BuildMatchers()
  {
    ChannelSource channel = default;
    // Matchers[i] corresponds to channel i, so a throw partway through leaves the later slots
    // null.
    Matchers = new ISequenceMatcher[ Definition.GetChannels().Count ] ;
    for ( int i = 0; i < Definition.GetChannels().Count; ++i )
    {
      if ( Definition.GetChannels()[ i ].GetChannelType() == 1 )
      {
        if ( (channel  = Definition.GetChannels()[ i ] as ChannelSource ) == null ) throw new System.InvalidOperationException( string.Format( StringTable2.GetString( 936901396 ) , Definition.GetName() ) ) ;
        Matchers[ i ] = new ChannelEntry( channel , Definition ) ;
      }
      else
      {
        throw new System.InvalidOperationException( string.Format( StringTable2.GetString( 936901824 ) , Definition.GetName() , Definition.GetChannels()[ i ].GetChannelType() ) ) ;
      }
    }
  }
}
