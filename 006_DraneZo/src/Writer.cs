/*
 * Holds a source context, stored once by the constructor, and an enabled flag that starts false
 * and changes only through SetEnabled.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Web;

internal sealed class Writer : pvh
{
	 private Credentials sourceContext = null;
	 private bool enabled = false;
	 
	 public Writer(ITypeDescriptor descriptor, Credentials credentials) : base(descriptor)
	 {
		 // Construction fails with ArgumentNullException whenever credentials.bprx() returns true.
		 if (credentials.bprx())
		 {
			throw new System.ArgumentNullException(StringTable5.Lookup(-843748574));
		 }

		 SetSourceContext(credentials);
	 }

	 internal Credentials GetSourceContext()
	 {
		return sourceContext;
	 }

	 private void SetSourceContext(Credentials value)
	 {
		this.sourceContext = value;
	 }

	 internal bool IsEnabled()
	 {
		return enabled;
	 }

	 internal void SetEnabled(bool value)
	 {
		enabled = value;
	 }
}
