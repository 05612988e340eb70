/*
 * Maps a ViewportElement2 to element "preserveAspectRatio" with three read-only links converted
 * through ValueConverter: viewTarget, viewBox and preserveAspectRatioNodeLink. A fourth entry,
 * zoomAndPan, is a read-write number.
 */
using System;
using System.Xml.Serialization;

    internal  sealed class ViewportMapping : BindingBase<ViewportElement2>
    {
        
        public override string ElementName
        {
            get
            {
                return "preserveAspectRatio";
            }
        }
        
        public override string ElementNamespace
        {
            get
            {
                return "DraneZo.PreserveAspectRatio, DraneZo, Version=19.3.0.0, Culture=neutral, PublicKeyToken=716fcc553a201e56";
            }
        }
        
        protected override void RegisterBindings(BindingContext<ViewportElement2>.PropertyBuilder datac)
        {
			// Read-only entries pass null as the setter; an unset property yields null instead of
			// being handed to ValueConverter.cill with bybm().
			datac.fazh("viewTarget", ValueKind.ReadOnly, metadata => {
			{
			    var branch = metadata.ViewTarget;
			    
			    if (branch == null)
			        return null;
			    
			    return ValueConverter.cill(branch, bybm()).cilj();
			}
			}, null);
			
			datac.fazh("viewBox", ValueKind.ReadOnly, metadata => {
			{
			    var branch = metadata.ViewBox;
			    
			    if (branch == null)
			        return null;
			    
			    return ValueConverter.cill(branch, bybm()).cilj();
			}
			}, null);
			
			datac.fazh("preserveAspectRatioNodeLink", ValueKind.ReadOnly, metadata => {
			{
			    var branch = metadata.PreserveAspectRatio;
			    
			    if (branch == null)
			        return null;
			    
			    return ValueConverter.cill(branch, bybm()).cilj();
			}
			}, null);
			
			datac.fazh("zoomAndPan", ValueKind.ReadWrite, metadata => {
			return fazb(metadata.ZoomAndPan);
			}, (metadata, l) => {
			{
			    // ChangeType to ushort throws OverflowException outside 0 to 65535, so -1 or 70000
			    // fails, while the string "2" stores 2.
			    metadata.ZoomAndPan = (ushort)Convert.ChangeType(l.abdk(), typeof(ushort));
			    }
			});
			
        }
    }
