namespace Galtarix.PRINOLOR.ImportConnector
{
    /// <summary>
    /// Service contract of the connector's own SOAP web service (status, licence state,
    /// connections and content types), served by KcPluginWSServer and used through
    /// importPortTypeClient.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.galtarix.com/2015/GARDANIX/import", ConfigurationName = "Galtarix.PRINOLOR.ImportConnector.importPortType")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
    public interface importPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "GetAllStates", ReplyAction = "*")]
        GetAllStatesOutput GetAllStates(GetAllStatesInput request);

        [System.ServiceModel.OperationContractAttribute(Action = "GetFeatureLicenseState", ReplyAction = "*")]
        GetFeatureLicenseStateOutput GetFeatureLicenseState(GetFeatureLicenseStateInput request);

        [System.ServiceModel.OperationContractAttribute(Action = "TestConversionErrors", ReplyAction = "*")]
        TestConversionErrorsOutput TestConversionErrors(TestConversionErrorsInput request);

        [System.ServiceModel.OperationContractAttribute(Action = "GetConnectionNames", ReplyAction = "*")]
        GetConnectionNamesOutput GetConnectionNames(GetConnectionNamesInput request);

        [System.ServiceModel.OperationContractAttribute(Action = "GetConnection", ReplyAction = "*")]
        GetConnectionOutput GetConnection(GetConnectionInput request);

        [System.ServiceModel.OperationContractAttribute(Action = "GetContentTypeList", ReplyAction = "*")]
        GetContentTypeListOutput GetContentTypeList(GetContentTypeListInput request);

        [System.ServiceModel.OperationContractAttribute(Action = "GetContentTypeDescription", ReplyAction = "*")]
        GetContentTypeDescriptionOutput GetContentTypeDescription(GetContentTypeDescriptionInput request);
    }
}
