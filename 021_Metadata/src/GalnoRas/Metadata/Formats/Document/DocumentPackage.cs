using System;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents a built-in properties and custom properties package.
    /// </summary>
    public abstract class DocumentPackage : CustomPackage
    {
        #region Internal

        /// <summary>
        /// Only a name with no descriptor yet is registered, with Full access and the type of the
        /// value, so an existing descriptor and its access level are kept.
        /// </summary>
        internal override MetadataProperty Add(string name, PropertyValue value)
        {
            if (!GetDescriptorMap().ContainsKey(name))
                GetDescriptorMap().Add(name, 
                    new PropertyDescriptor(name, value.Type, PropertyAccessLevels.Full));
            return base.Add(name, value);
        }

        #endregion

        #region Public

        /// <summary>
        /// Removes a property from the package.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <returns><c>true</c> if the package contains the specified property; otherwise, <c>false</c>.</returns>
        public bool Remove(string propertyName)
        {
            return this.TryRemoveValue(propertyName);
        }
        
        /// <summary>
        /// Removes all properties from the package.
        /// </summary>
        public void Clear()
        {
            // This removes built-in and custom properties alike.
            this.RemoveAllValues();
        }
        
        /// <summary>
        /// Removes all built-in properties from the package.
        /// </summary>
        public void ClearBuiltInProperties()
        {
            this.Clear(true);
        }
        
        /// <summary>
        /// Removes all custom properties from the package.
        /// </summary>
        public void ClearCustomProperties()
        {
            this.Clear(false);
        }
        
        #endregion
        
        #region Private
        
        /// <summary>
        /// A property counts as built-in when it carries the Tags.Document.BuiltIn tag, so true
        /// removes tagged ones and false removes all others.
        /// </summary>
        private void Clear(bool isBuiltIn)
        {
            foreach (var propertyName in Keys)
                if (GetProperties()[propertyName].Tags.Contains(Tags.Document.BuiltIn) == isBuiltIn)
                    Remove(propertyName);
        }
        
        #endregion
    }
}
