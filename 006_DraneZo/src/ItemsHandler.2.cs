/*
 * COM-visible callback receiving an IList of ahc fonts plus bye arguments.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersionAttribute(ComVersion.Version3)]
internal delegate void ItemsHandler(IList<ahc> fonts, bye args);
