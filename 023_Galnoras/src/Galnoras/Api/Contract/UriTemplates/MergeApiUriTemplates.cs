namespace Galnoras.Api.Contract.UriTemplates
{
    public static class MergeApiUriTemplates
    {
        /// <summary>
        /// Passed as the first format argument by BuildUriTemplate after its slashes are trimmed,
        /// so "merge" and "/merge/" give the same route. It is the "merge" segment shown after
        /// [BaseUrl] in each summary. Changing it moves every route in this class at once.
        /// </summary>
        public const string EndpointAddress = "merge";

        /// <summary>
        /// Builder
        /// </summary>
        public static string BuildUriTemplate(string template)
        {
            // The composite format is read at run time from a numeric key rather than written
            // here. The builders of the shared, storage, system and mgmt areas, and
            // SignatureApiUriTemplates.BuildUriTemplate, use the same key. The format may use only
            // the two slots filled below: {0} for the endpoint and {1} for the template. A format
            // that referenced {2} would make string.Format throw a FormatException on every call.
            var urlFormat = StringResolver.DecodeString(-573984049);
            // The template goes in as an argument, not as part of the format, so its own braces
            // such as {userId} or {*path} pass through unchanged instead of being read as format
            // items. Trim('/') removes slashes only at the two ends: "/{userId}/questionnaires/"
            // becomes "{userId}/questionnaires", while inner slashes and the query part stay. That
            // leaves the format alone to decide where separators go. A null template throws
            // NullReferenceException at Trim, and an empty one fills {1} with nothing.
            return string.Format(urlFormat, EndpointAddress.Trim('/'), template.Trim('/'));
        }

        #region Quest GET-REQUEST

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]?[sdk-arguments]
        /// DESCRIPTION: Returns information about a questionnaire specified with its GUID.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]?[sdk-arguments]
        /// OUTPUT:      QuestionnaireDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetQuestionnaire = "{userId}/questionnaires/{questionnaireId}";

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/merge/[userId]/questionnaires?[sdk-arguments]
        /// DESCRIPTION: Returns a list of questionnaires according to user id.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires?status=[status]&page_number=[pageNumber]&page_size=[pageSize]&orderBy=[orderBy]&isAscending=[isAscending]&[sdk-arguments]
        /// OUTPUT:      QuestionnaireDto (array)
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetQuestionnaires = "{userId}/questionnaires?status={status}&page_number={pageNumber}&page_size={pageSize}&orderBy={orderBy}&isAscending={isAscending}";

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/merge/[userId]/questionnaires/filter?[sdk-arguments]&name=[name]
        /// DESCRIPTION: Filter a questionnaires according to name.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/filter?name=[name]&status=[status]&page_number=[pageNumber]&page_size=[pageSize]&orderBy=[orderBy]&isAscending=[isAscending]&[sdk-arguments]
        /// OUTPUT:      List&lt;QuestionnaireDto&gt;
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetQuestionnairesByName = "{userId}/questionnaires/filter?name={name}&status={status}&page_number={pageNumber}&page_size={pageSize}&orderBy={orderBy}&isAscending={isAscending}";

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/merge/[userId]/files/[fileId]/questionnaires?[sdk-arguments]
        /// DESCRIPTION: Returns the questionnaires assosiated with a document.
        /// INPUT:       [BaseUrl]/merge/[userId]/files/[fileId]/questionnaires?[sdk-arguments]
        /// OUTPUT:      List&lt;QuestionnaireDto&gt;
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetDocumentQuestionnaires = "{userId}/files/{fileId}/questionnaires";

        /// <summary>
        /// REQUEST:     GET
        /// DESCRIPTION: Returns the datasource specified
        /// INPUT:       [BaseUrl]/merge/[userId]/datasources/{datasourceId}?field={fields}
        /// OUTPUT:      DatasourceDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetDataSource = "{userId}/datasources/{datasourceId}?field={fields}";

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/merge/[userId]/questionnaires/collector/[collectorId]?[sdk-arguments]
        /// DESCRIPTION: Sends a questionnaire collector XML file for a particular collector.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/collector/[collectorId]?[sdk-arguments]
        /// OUTPUT:      XML
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetQuestionnaireByCollector = "{userId}/questionnaires/collector/{collectorId}";

        #endregion

        #region Templates GET-REQUEST

        #region Questionnaire getter overloads

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/document?[sdk-arguments]
        /// DESCRIPTION: Returns the document assosiated with a questionnaire
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/document?[sdk-arguments]
        /// OUTPUT:      DocumentInfoDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetQuestionnaireDocument = "{userId}/questionnaires/{questionnaireId}/document";

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/datasources?[sdk-arguments]
        /// DESCRIPTION: Returns a list of datasources assosiated with a questionnaire
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/datasources?include_fields=[includeFields]&[sdk-arguments]
        /// OUTPUT:      List&lt;DatasourceDto&gt;
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetQuestionnaireDataSources = "{userId}/questionnaires/{questionnaireId}/datasources?include_fields={includeFields}";

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/executions?[sdk-arguments]
        /// DESCRIPTION: Returns a list of executions assosiated with a questionnaire.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/executions?[sdk-arguments]
        /// OUTPUT:      List&lt;QuestionnaireExecutionDto&gt;
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetQuestionnaireExecutions = "{userId}/questionnaires/{questionnaireId}/executions";

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/merge/[userId]/questionnaires/executions/[executionId]?[sdk-arguments]
        /// DESCRIPTION: Gets information about a specific execution
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/executions/[executionId]?[sdk-arguments]
        /// OUTPUT:      QuestionnaireExecutionDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetQuestionnaireExecution = "{userId}/questionnaires/executions/{executionId}";

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/collectors?[sdk-arguments]
        /// DESCRIPTION: Returns a list of collectors assosiated with a questionnaire.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/collectors?orderBy=[orderBy]&isAsc=[orderAsc]&[sdk-arguments]
        /// OUTPUT:      List&lt;QuestionnaireCollectorDto&gt;
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetQuestionnaireCollectors = "{userId}/questionnaires/{questionnaireId}/collectors?orderBy={orderBy}&isAsc={isAsc}";

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/merge/[userId]/questionnaires/collectors/[collectorId]?[sdk-arguments]
        /// DESCRIPTION: Returns information about a questionnaire collector.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/collectors/[collectorId]?[sdk-arguments]
        /// OUTPUT:      QuestionnaireCollectorDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetQuestionnaireCollector = "{userId}/questionnaires/collectors/{collectorId}";

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/merge/[userId]/questionnaires/collectors/[collectorId]/executions?[sdk-arguments]
        /// DESCRIPTION: Returns a list of execution specified with a collector.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/collectors/[collectorId]/executions?[sdk-arguments]
        /// OUTPUT:      List&lt;QuestionnaireExecutionDto&gt;
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetQuestionnaireCollectorExecutions = "{userId}/questionnaires/collectors/{collectorId}/executions";

        #endregion

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/merge/[userId]/templates?orderBy=[orderBy]&isAscending=[isAscending]&[sdk-arguments]
        /// DESCRIPTION: Returns a list of merge templates if available.
        /// INPUT:       [BaseUrl]/merge/[userId]/templates?orderBy=[orderBy]&isAscending=[isAscending]&[sdk-arguments]
        /// OUTPUT:      List&lt;TemplateDto&gt;
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetTemplates = "{userId}/templates?orderBy={orderBy}&isAscending={isAscending}";

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/fields?[sdk-arguments]
        /// DESCRIPTION: Returns a list of fields assosiated with a questionnaire
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/fields?include_geometry=[includeGeometry]&[sdk-arguments]
        /// OUTPUT:      List&lt;FieldDto&gt;
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetQuestionnaireFields = "{userId}/questionnaires/{questionnaireId}/fields?include_geometry={includeGeometry}";

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/metadata?[sdk-arguments]
        /// DESCRIPTION: Returns A list of metadata key value pair(s).
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/metadata?[sdk-arguments]
        /// OUTPUT:      QuestionnaireMetadataItemsDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetQuestionnaireMetadata = "{userId}/questionnaires/{questionnaireId}/metadata";

        /// <summary>
        /// REQUEST:     GET [BaseUrl]/[versionId]/merge/[userId]/questionnaires/collector/[collectorId]/style?[sdk-arguments]
        /// DESCRIPTION: Returns styling information about a specific questionnaire collector.
        /// INPUT:       [BaseUrl]/[versionId]/merge/[userId]/questionnaires/collector/[collectorId]/style?[sdk-arguments]
        /// OUTPUT:      WidgetStyleDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string GetQuestionnaireCollectorStyle = "{userId}/questionnaires/collector/{collectorId}/style";

        #endregion

        #region Quest POST-REQUEST

        /// <summary>
        /// REQUEST:     POST [BaseUrl]/merge/[userId]/jobs/[jobId]/files/[fileId]/datasources?[sdk-arguments]
        /// DESCRIPTION: Assosiates a list of value fields with a questionnaire.
        /// INPUT:       [BaseUrl]/merge/[userId]/jobs/[jobId]/files/[fileId]/datasources?[sdk-arguments]
        /// POST:        List&lt;ValuesFieldDto&gt;
        /// OUTPUT:      DatasourceDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string AddJobDocumentDataSourceFields = "{userId}/jobs/{jobId}/files/{fileId}/datasources";

        /// <summary>
        /// REQUEST:     POST [BaseUrl]/merge/[userId]/jobs/[jobId]/files/[fileId]/datasources/[datasourceId]?[sdk-arguments]
        /// DESCRIPTION: Creates and assosiates a storage local datasource specified with a datasourceId, 
        ///              with a merge questionnaire specified with a fileId into a job specified with a jobId.
        /// 
        /// INPUT:       [BaseUrl]/merge/[userId]/jobs/[jobId]/files/[fileId]/datasources/[datasourceId]?[sdk-arguments]
        /// OUTPUT:      DatasourceDto
        /// POST:        String
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string AddJobDocumentDataSource = "{userId}/jobs/{jobId}/files/{fileId}/datasources/{datasourceId}";

        /// <summary>
        /// REQUEST:     POST [BaseUrl]/merge/[userId]/files/[fileId]/questionnaires/[questionnaireId]?[sdk-arguments]
        /// DESCRIPTION: Assosiates a document with a questionnaire template.
        /// INPUT:       [BaseUrl]/merge/[userId]/files/[fileId]/questionnaires/[questionnaireId]?[sdk-arguments]
        /// POST:        --
        /// OUTPUT:      QuestionnaireDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string AddDocumentQuestionnaire = "{userId}/files/{fileId}/questionnaires/{questionnaireId}";

        #endregion

        #region Quest PUT-REQUEST

        /// <summary>
        /// REQUEST:     PUT [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]?[sdk-arguments]
        /// DESCRIPTION: Updates a questionnaire name or description
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]?[sdk-arguments]
        /// OUTPUT:      QuestionnaireDto
        /// PUT:         QuestionnaireDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string UpdateQuestionnaire = "{userId}/questionnaires/{questionnaireId}";

        /// <summary>
        /// REQUEST:     PUT [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/metadata?[sdk-arguments]
        /// DESCRIPTION: Updates the metadata assosiated witha questionnaire.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/metadata?[sdk-arguments]
        /// OUTPUT:      --
        /// PUT:         QuestionnaireMetadataItemsDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string UpdateQuestionnaireMetadata = "{userId}/questionnaires/{questionnaireId}/metadata";

        /// <summary>
        /// REQUEST:     PUT [BaseUrl]/merge/[userId]/datasources/[datasourceId]?[sdk-arguments]
        /// DESCRIPTION: Updates the datasource specified with a datasourceId,
        ///              using the data specified in a DataSourceDto.
        /// 
        /// INPUT:       [BaseUrl]/merge/[userId]/datasources/[datasourceId]?[sdk-arguments]
        /// OUTPUT:      DatasourceDto
        /// PUT:         DatasourceDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string UpdateDataSource = "{userId}/datasources/{datasourceId}";

        /// <summary>
        /// REQUEST:     PUT [BaseUrl]/merge/[userId]/datasources/[datasourceId]/fields?[sdk-arguments]
        /// DESCRIPTION: Updates the datasource specified with a datasourceId,
        ///              using the field data specified in a FieldCollectionDto.
        /// 
        /// INPUT:       [BaseUrl]/merge/[userId]/datasources/[datasourceId]/fields?[sdk-arguments]
        /// OUTPUT:      --
        /// PUT:         FieldCollectionDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string UpdateDataSourceFields = "{userId}/datasources/{datasourceId}/fields";

        #endregion

        #region  MERGE REQUEST

        /// <summary>
        /// REQUEST:     MERGE [BaseUrl]/merge/[userId]/questionnaires/collectors/[collectorId]/datasources/[datasourceId]?[sdk-arguments]
        /// DESCRIPTION: Merges a questionnaire collector with a datasource into a new document
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/collectors/[collectorId]/datasources/[datasourceId]?new_type=[targetType]&email_results=[emailResults]&callback=[callbackUrl]&[sdk-arguments]
        /// OUTPUT:      StorageFileDTO
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string FillQuestionnaire = "{userId}/questionnaires/collectors/{collectorId}/datasources/{datasourceId}?new_type={targetType}&email_results={emailResults}&callback={callbackUrl}";

        /// <summary>
        /// REQUEST:     MERGE [BaseUrl]/merge/[userId]/questionnaires/executions/[executionId]/datasources/[datasourceId]?[sdk-arguments]
        /// DESCRIPTION: Merges a questionnaire execution with a datasource into a new document.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/executions/[executionId]/datasources/[datasourceId]?new_type=[targetType]&email_results=[emailResults]&callback=[callbackUrl]&[sdk-arguments]
        /// OUTPUT:      StorageFileDTO
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string FillExecution = "{userId}/questionnaires/executions/{executionId}/datasources/{datasourceId}?new_type={targetType}&email_results={emailResults}&callback={callbackUrl}";

        /// <summary>
        /// REQUEST:     MERGE [BaseUrl]/merge/[userId]/files/[fileId]/datasources/[datasourceId]?[sdk-arguments]
        /// DESCRIPTION: Merges the questionnaire specified with the fileId, with the datasource specifed 
        ///              with datasourceId. The new merged document is specified with the targetType.
        ///              If the emailResults is set to true, the merged document is send to the email specified
        ///              in the questionnaire. If false nothing is send.
        /// 
        /// INPUT:       [BaseUrl]/merge/[userId]/files/[fileId]/datasources/[datasourceId]?new_type=[targetType]&email_results={emailResults}&[sdk-arguments]
        /// OUTPUT:      StorageFileDto
        /// MERGE:       --
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string MergeDatasource = "{userId}/files/{fileId}/datasources/{datasourceId}?new_type={targetType}&email_results={emailResults}";

        /// <summary>
        /// REQUEST:     MERGE [BaseUrl]/[userId]/files/[fileId]/datasources?new_type=[targetType]&email_results=[emailResults]&assembly_name=[assemblyName]&[sdk-arguments]
        /// INPUT:       [BaseUrl]/[userId]/files/[fileId]/datasources?new_type=[targetType]&email_results=[emailResults]&assembly_name=[assemblyName]&[sdk-arguments]
        /// OUTPUT:      StorageFileDto
        /// MERGE:       List&lt;ValuesFieldDto&gt;
        /// RETURNS:     n/a
        /// </summary>
        public const string MergeDatasourceFields = "{userId}/files/{fileId}/datasources?new_type={targetType}&email_results={emailResults}&assembly_name={assemblyName}";

        #endregion

        #region Quest PUT-REQUEST

        /// <summary>
        /// REQUEST:     PUT [BaseUrl]/merge/[userId]/questionnaires/executions/[executionId]?[sdk-arguments]
        /// DESCRIPTION: Updates a single execution with a status.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/executions/[executionId]?[sdk-arguments]
        /// OUTPUT:      --
        /// PUT:         QuestionnaireExecutionDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string UpdateQuestionnaireExecution = "{userId}/questionnaires/executions/{executionId}";

        /// <summary>
        /// REQUEST:     PUT [BaseUrl]/merge/[userId]/questionnaires/executions/[executionId]/status?[sdk-arguments]
        /// DESCRIPTION: Updates an execution status.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/executions/[executionId]/status?[sdk-arguments]
        /// OUTPUT:      --
        /// PUT:         String 0/1
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string UpdateQuestionnaireExecutionStatus = "{userId}/questionnaires/executions/{executionId}/status";

        /// <summary>
        /// REQUEST:     PUT [BaseUrl]/merge/[userId]/questionnaires/collectors/[collectorId]?[sdk-arguments]
        /// DESCRIPTION: Updates information about the questionnaire collector.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/collectors/[collectorId]?[sdk-arguments]
        /// OUTPUT:      --
        /// PUT:         QuestionnaireCollectorDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string UpdateQuestionnaireCollector = "{userId}/questionnaires/collectors/{collectorId}";

        #endregion

        #region Template PUT-REQUEST

        /// <summary>
        /// REQUEST:     PUT [BaseUrl]/merge/[userId]/files/[path]?[sdk-arguments]
        /// DESCRIPTION:  Moves a file or folder into templates folder and makes it a template.
        /// INPUT:       [BaseUrl]/merge/[userId]/files/[path]?[sdk-arguments]
        /// OUTPUT:      --
        /// PUT:         String
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string MoveToTemplates = "{userId}/files/{*path}";

        /// <summary>
        /// REQUEST:     PUT
        /// DESCRIPTION: Updates fields information with new coordinates
        /// INPUT:       [BaseUrl]/merge/[userId]/files/{fileId}/templates/update
        /// OUTPUT:      --
        /// PUT:         List&lt;TemplateFieldDto&gt;
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string UpdateQuestionnaireTemplateFields = "{userId}/files/{fileId}/templates/update";

        #endregion

        #region Quest POST-REQUEST

        /// <summary>
        /// REQUEST:     POST [BaseUrl]/merge/[userId]/questionnaires?[sdk-arguments]
        /// DESCRIPTION: Create a new questionnaire.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires?[sdk-arguments]
        /// OUTPUT:      QuestionnaireDto
        /// POST:        QuestionnaireDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string CreateQuestionnaire = "{userId}/questionnaires";

        #endregion

        #region Template POST-REQUEST

        /// <summary>
        /// REQUEST:     POST [BaseUrl]/merge/[userId]/files/[fileId]/templates?[sdk-arguments]
        /// DESCRIPTION: Create a new template.
        /// INPUT:       [BaseUrl]/merge/[userId]/files/[fileId]/templates?[sdk-arguments]
        /// OUTPUT:      TemplateDto
        /// POST:        FieldList
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string CreateQuestionnaireTemplate = "{userId}/files/{fileId}/templates";
        /// <summary>
        /// REQUEST:     POST [BaseUrl]/merge/[userId]/files/[fileId]/templates/add?[sdk-arguments]
        /// DESCRIPTION: Add template fields.
        /// INPUT:       [BaseUrl]/merge/[userId]/files/[fileId]/templates/add?[sdk-arguments]
        /// OUTPUT:      --
        /// POST:        List&lt;TemplateFieldDto&gt;
        /// RETURNS:     RestApiStatus
        /// </summary>        
        public const string AddQuestionnaireTemplateFields = "{userId}/files/{fileId}/templates/add";

        #endregion

        #region Quest POST-REQUEST

        /// <summary>
        /// REQUEST:     POST [BaseUrl]/merge/[userId]/files/[fileId]/questionnaires?[sdk-arguments]
        /// DESCRIPTION: Create a new questionnaire from a merge assembly document.
        /// INPUT:       [BaseUrl]/merge/[userId]/files/[fileId]/questionnaires?[sdk-arguments]
        /// OUTPUT:      QuestionnaireDto
        /// POST:        --
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string CreateDocumentQuestionnaire = "{userId}/files/{fileId}/questionnaires";

        /// <summary>
        /// REQUEST:     POST [BaseUrl]/merge/[userId]/datasources?[sdk-arguments]
        /// DESCRIPTION: Create a new datasource, using the input from the body request.
        /// INPUT:       [BaseUrl]/merge/[userId]/datasources?[sdk-arguments]
        /// OUTPUT:      DatasourceDto
        /// POST:        DatasourceDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string AddDataSource = "{userId}/datasources";

        /// <summary>
        /// REQUEST:     POST [BaseUrl]/merge/[userId]/questionnaires/collectors/[collectorId]/executions?[sdk-arguments]
        /// DESCRIPTION: Executes a questionnaire collector using the input from the body request and returns the collector executionId
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/collectors/[collectorId]/executions?[sdk-arguments]
        /// OUTPUT:      --
        /// POST:        ValueFieldCollectionDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string AddQuestionnaireExecution = "{userId}/questionnaires/collectors/{collectorId}/executions";
        
        /// <summary>
        /// REQUEST:     POST [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/collectors?[sdk-arguments]
        /// DESCRIPTION: Adds a new collector to a questionnaire
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]/collectors?[sdk-arguments]
        /// OUTPUT:      QuestionnaireCollectorDto
        /// POST:        WidgetStyleDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string AddQuestionnaireCollector = "{userId}/questionnaires/{questionnaireId}/collectors";

        /// <summary>
        /// REQUEST:     POST [BaseUrl]/merge/[userId]/questionnaires/collectors/[collectorId]/decorate?[sdk-arguments]
        /// DESCRIPTION: Updates styling information about a specific questionnaire collector.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/collectors/[collectorId]/decorate?[sdk-arguments]
        /// OUTPUT:      --
        /// POST:        WidgetStyleDto
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string AddQuestionnaireCollectorStyle = "{userId}/questionnaires/collectors/{collectorId}/decorate";

        #endregion

        #region Quest DELETE-REQUEST

        /// <summary>
        /// REQUEST:     DELETE [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]?[sdk-arguments]
        /// DESCRIPTION: Deletes a questionnaire specified with its questionnaireId
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/[questionnaireId]?[sdk-arguments]
        /// OUTPUT:      --
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string DeleteQuestionnaire = "{userId}/questionnaires/{questionnaireId}";

        /// <summary>
        /// REQUEST:     DELETE [BaseUrl]/merge/[userId]/questionnaires/list?[sdk-arguments]
        /// DESCRIPTION: Deletes all questionnaires specified in a data transfer.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/list?[sdk-arguments]
        /// OUTPUT:      --
        /// DELETE       List&lt;validation.models.IkeyItem&gt;
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string DeleteQuestionnairesList = "{userId}/questionnaires/list";

        /// <summary>
        /// REQUEST:     DELETE [BaseUrl]/merge/[userId]/files/[fileId]/questionnaires/[questionnaireId]?[sdk-arguments]
        /// DESCRIPTION: Deletes the assosiation between a document file and a questionnaire template.
        /// INPUT:       [BaseUrl]/merge/[userId]/files/[fileId]/questionnaires/[questionnaireId]?[sdk-arguments]
        /// OUTPUT:      --
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string DeleteDocumentQuestionnaire = "{userId}/files/{fileId}/questionnaires/{questionnaireId}";

        /// <summary>
        /// REQUEST:     DELETE [BaseUrl]/merge/[userId]/datasources/[datasourceId]?[sdk-arguments]
        /// DESCRIPTION: Deletes a datasource specified with a datasourceId
        /// INPUT:       [BaseUrl]/merge/[userId]/datasources/[datasourceId]?[sdk-arguments]
        /// OUTPUT:      --
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string DeleteDataSource = "{userId}/datasources/{datasourceId}";

        /// <summary>
        /// REQUEST:     DELETE [BaseUrl]/merge/[userId]/datasources/list?[sdk-arguments]
        /// DESCRIPTION: Deletes all datasources specified in a data transfer.
        /// INPUT:       [BaseUrl]/merge/[userId]/datasources/list?[sdk-arguments]
        /// OUTPUT:      --
        /// DELETE:      List&lt;DatasourceDto&gt;
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string DeleteDataSourceList = "{userId}/datasources/list";

        /// <summary>
        /// REQUEST:     DELETE [BaseUrl]/merge/[userId]/questionnaires/collectors/[collectorId]?[sdk-arguments]
        /// DESCRIPTION: Deletes a questionnaire collector.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/collectors/[collectorId]?[sdk-arguments]
        /// OUTPUT:      --
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string DeleteQuestionnaireCollector = "{userId}/questionnaires/collectors/{collectorId}";

        /// <summary>
        /// REQUEST:     DELETE [BaseUrl]/merge/[userId]/questionnaires/collectors/list?[sdk-arguments]
        /// DESCRIPTION: Deletes all questionnaire collectors specified in the datatransfer.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/collectors/list?[sdk-arguments]
        /// OUTPUT:      --
        /// DELETE:      List&lt;validation.models.IkeyItem&gt;
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string DeleteQuestionnaireCollectorList = "{userId}/questionnaires/collectors/list";

        /// <summary>
        /// REQUEST:     DELETE [BaseUrl]/merge/[userId]/questionnaires/executions/[executionId]?[sdk-arguments]
        /// DESCRIPTION: Deletes a questionnaire execution.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/executions/[executionId]?[sdk-arguments]
        /// OUTPUT:      --
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string DeleteQuestionnaireExecution = "{userId}/questionnaires/executions/{executionId}";

        /// <summary>
        /// REQUEST:     DELETE [BaseUrl]/merge/[userId]/questionnaires/executions/list?[sdk-arguments]
        /// DESCRIPTION: Deletes all executions specified in the datatransfer list.
        /// INPUT:       [BaseUrl]/merge/[userId]/questionnaires/executions/list?[sdk-arguments]
        /// OUTPUT:      --
        /// DELETE:      List&lt;validation.models.IkeyItem&gt;
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string DeleteQuestionnaireExecutionList = "{userId}/questionnaires/executions/list";

        #endregion

        #region Template DELETE-REQUEST
        /// <summary>
        /// REQUEST:     DELETE [BaseUrl]/merge/[userId]/files/[fileId]/templates/delete?[sdk-arguments]
        /// DESCRIPTION: Delete fields from template for a document.
        /// INPUT:       [BaseUrl]/merge/[userId]/files/[fileId]/templates/delete?[sdk-arguments]
        /// OUTPUT:      --
        /// DELETE:      List&lt;string&gt; fieldIds
        /// RETURNS:     RestApiStatus
        /// </summary>
        public const string DeleteQuestionnaireTemplateFields = "{userId}/files/{fileId}/templates/delete";
    
        #endregion
    }
}
