internal sealed partial class ServiceCatalog : CatalogBase, IDescribable, IIdentified, IExportable, ILookup, IBindable {
	public sealed partial class ServiceDefinition : ErrorDefinition, ServiceCatalog.gts, IMetadata, IExportable {
		/// <summary>
		/// Passes the step array to ffbk and returns this same instance, so the call can be
		/// chained.
		/// </summary>
		public ServiceCatalog.ServiceDefinition WithSteps(ServiceCatalog.gtr[] steps) {
			ffbk(steps);
			return this;
		}
		
		/// <summary>
		/// Builds the default definition with no steps, then attaches one FlagBase and seven
		/// ErrorDetail attributes before calling ffbl, keeping the attach-then-ffbl order used by
		/// the other catalogs.
		/// </summary>
		private static ServiceCatalog.ServiceDefinition CreateDefault() {
			ServiceCatalog.ServiceDefinition definition = new ServiceCatalog.ServiceDefinition(yhc.gekg(-1076421801), System.Array.Empty<ServiceCatalog.gtr>());
			// One ErrorDetail key uses the same yhc.gekg number as the definition's own name.
			definition.ffbk(new IAttribute[] {
				new FlagBase(yhc.gekg(-1076427263), (IArgument)new edm(yhc.gekg(-1076427206)), System.Array.Empty<jjh>()), 
				new ErrorDetail(yhc.gekg(-1076401474), new ErrorValue(yhc.gekg(-1076427219))), 
				new ErrorDetail(yhc.gekg(-1076401580), new ErrorValue(yhc.gekg(-1076427320))), 
				new ErrorDetail(yhc.gekg(-1076427372), new ErrorValue(yhc.gekg(-1076427392))), 
				new ErrorDetail(yhc.gekg(-1076427359), new ErrorValue(yhc.gekg(-1076427428))), 
				new ErrorDetail(yhc.gekg(-1076421801), new ErrorValue(yhc.gekg(-1076427400))), 
				new ErrorDetail(yhc.gekg(-1076421212), new ErrorValue(yhc.gekg(-1076427496))), 
				new ErrorDetail(yhc.gekg(-1076427484), new ErrorValue(yhc.gekg(-1076427564)))
			});
			definition.ffbl();
			return definition;
		}
	}

	public sealed partial class ServiceOption : ErrorDefinition {
		/// <summary>
		/// Two shared ServiceOption instances. As plain static fields, any code in the assembly can
		/// reassign them.
		/// </summary>
		public static ServiceCatalog.ServiceOption Primary = new ServiceCatalog.ServiceOption(yhc.gekg(-1076427164));
		public static ServiceCatalog.ServiceOption Secondary = new ServiceCatalog.ServiceOption(yhc.gekg(-1076427242));
	}
}
