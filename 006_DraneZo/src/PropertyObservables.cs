/// <summary>
/// Turns the PropertyChanged events of a source into observer calls carrying the sender and args,
/// until the returned subscription is disposed.
/// </summary>
internal sealed class PropertyObservables {
	private sealed class PropertyChangeObservable : frd<nfh<System.ComponentModel.PropertyChangedEventArgs>> {
		private System.ComponentModel.INotifyPropertyChanged source;
		public System.IDisposable Subscribe(urz<nfh<System.ComponentModel.PropertyChangedEventArgs>> observer) {
			// The handler is held in a local so the disposal action removes that exact delegate; a
			// fresh lambda would not match and would stay attached.
			System.ComponentModel.PropertyChangedEventHandler handler = (sender, args) => observer.__nf563a9ea5b0ced801a10cfe1(new nfh<System.ComponentModel.PropertyChangedEventArgs>(sender, args));
			source.PropertyChanged += handler;
			return zog.gmmh(new System.Action(() => {
				source.PropertyChanged -= handler;
			}));
		}
	}
}
