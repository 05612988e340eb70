/*
 * Dispatches document-assembly HTTP requests to one operation, chosen from the last segment of the
 * request path or, for the merge routes, from the text starting at MergeQuestionnaire/. Most
 * operations read one JSON object, taken from the contractData parameter on GET or from the raw
 * request body otherwise. They resolve file names inside the shared temp folder through
 * CombineTempPath, call the injected assembly service, and write the result through WriteContext
 * as camelCased JSON, wrapped in a JSONP callback on GET when the callback name is valid. Image
 * uploads are saved under the temp folder and reported as a small JSON object whose error field
 * replaces an error status. Any exception that reaches ProcessRequest becomes a 500 response
 * carrying a failure object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Routing;
using Galnoras.Assembly;
using Galnoras.Assembly.Contract;
using Galnoras.Assembly.Data;
using Galnoras.Assembly.Exceptions;
using Galnoras.Common;
using Newtonsoft.Json;
using Galnoras.Web.UI;
using Galnoras.Web.UI.Handlers;

namespace Galnoras.Web.Assembly.InternalHttpHandlers
{
    internal class ServiceHttpHandler : IHttpHandler
    {
        /// <summary>
        /// Format string for both size-limit failures in UploadFile; {0} receives the limit in
        /// megabytes, and both uses pass 2.
        /// </summary>
        private const string UploadFileTooLargeMsg = "Too large file size. Could not be greater than {0} Mbytes";

        private const string UploadMethod = "Upload";

        private readonly IGalnorasAssemblyService galnorasAssemblyService;
        /// <summary>
        /// Root folder for every client-supplied file name. The upload and merge routes also turn
        /// it into a site-relative URL by removing the application's physical path from it.
        /// </summary>
        private readonly string tempPath;

        /// <summary>
        /// Resolves the temp folder and the service from the StructureMap container once per
        /// instance; these two readonly fields are the only state shared between requests.
        /// </summary>
        public ServiceHttpHandler()
        {
            tempPath = WidgetFactory.GetTempPath();
            this.galnorasAssemblyService = StructureMap.ObjectFactory.GetInstance<IGalnorasAssemblyService>();
        }

        /// <summary>
        /// Route-aware constructor; the route data is ignored and setup is identical to the
        /// parameterless constructor.
        /// </summary>
        public ServiceHttpHandler(RouteData routeData)
            : this()
        {
        }

        /// <summary>
        /// Returning true lets ASP.NET reuse one instance across requests, which stays correct only
        /// while all per-request data is kept in locals rather than fields.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return true;
            }
        }

        public void ProcessRequest(HttpContext context)
        {
            try
            {
                var requestPath = context.Request.Path;
                // Merge routes have multi-segment names, so everything from MergeQuestionnaire/
                // onward is kept. For example, /svc/MergeQuestionnaire/collector/merge/ yields
                // MergeQuestionnaire/collector/merge after trailing slashes are trimmed, while
                // /svc/GetDocumentFields yields GetDocumentFields from the last path segment.
                var mergeIndex = requestPath.IndexOf("MergeQuestionnaire/", StringComparison.Ordinal);
                var methodName = mergeIndex >= 0
                    ? requestPath.Substring(mergeIndex).TrimEnd('/')
                    : Path.GetFileName(requestPath);
                switch (methodName)
                {
                    case "GetDocumentFields":
                        this.GetDocumentFields(context);
                        break;
                    case "AddQuestionnaire":
                        this.AddQuestionnaire(context);
                        break;
                    // Alias route that creates a questionnaire exactly as AddQuestionnaire does.
                    case "MergeQuestionnaire/questionnaire":
                        this.AddQuestionnaire(context);
                        break;
                    case "MergeQuestionnaire/collector/merge":
                        this.GetQuestionnaireCollectorMerge(context);
                        break;
                    case "MergeQuestionnaire/collector":
                        this.MergeQuestionnaire(context);
                        break;
                    case "GetUploadFileUrl":
                        this.GetUploadFileUrl(context);
                        break;
                    case "UploadFile":
                        this.UploadFile(context);
                        break;
                    // The three page and image routes are handed to separate handler classes that
                    // write their own responses.
                    case "assembly-views":
                        var viewDocumentHandler = new AssemblyViewDocumentHandler();
                        viewDocumentHandler.ProcessRequest(context);
                        break;
                    case "assemblyPageImageUrls":
                        var getImageUrlsHandler = new AssemblyGetImageUrlsHandler();
                        getImageUrlsHandler.ProcessRequest(context);
                        break;
                    case "assemblyPageImage":
                        // Uses the product from WidgetFactory and falls back to the assembly
                        // product constant when WidgetFactory returns null.
                        var product = WidgetFactory.GetProduct() ?? AssemblyConstants.Product;
                        var getImageHandler = new GetDocumentPageImageHandler(product);
                        getImageHandler.ProcessRequest(context);
                        break;
                    case "GetTemplateEditorFields":
                        this.GetTemplateEditorFields(context);
                        break;
                    case "SaveTemplate":
                        this.SaveTemplate(context);
                        break;
                    // Unknown names get a 404 with a small HTML body. This includes the empty name
                    // that Path.GetFileName produces for a path ending in a slash outside the
                    // merge routes.
                    default:
                        context.Response.Clear();
                        context.Response.StatusCode = 404;
                        context.Response.StatusDescription = "Not supported method";
                        context.Response.Write("<h1>Not supported method</h1>");
                        context.Response.Flush();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failure body for any exception thrown by the operations above.
                // TrialLimitsExceeded lets clients tell a trial-quota failure from other errors.
                // JavaScriptSerializer keeps these property names PascalCase, unlike the camelCase
                // success bodies from WriteContext.
                var responseObj = new
                {
                    ResponseStatus = "Fail",
                    ErrorMessage = ex.Message,
                    TrialLimitsExceeded = ex is TrialQuottaExceededException
                };

                var responseSerializer = new JavaScriptSerializer();
                // The error is wrapped as JSONP only for GET requests whose callback passes
                // IsValidCallback; every other request gets the bare JSON text.
                var isJsonP = context.Request.HttpMethod == "GET" && IsValidCallback(context.Request.Params["callback"]);

                // The status stays 500 even when the body is JSONP-wrapped.
                context.Response.StatusCode = 500;
                context.Response.ContentType = "text/plain";
                context.Response.ContentEncoding = System.Text.Encoding.UTF8;
                var responseContent = responseSerializer.Serialize(responseObj);

                context.Response.Write(
                    isJsonP
                        ? string.Format(
                            "{0}({1})", context.Request.Params["callback"], responseContent)
                    : responseContent);
            }
        }

        /// <summary>
        /// Serializes data with Json.NET as indented JSON with camelCase property names, so
        /// ResponseStatus becomes responseStatus. It writes the result as text/plain in UTF-8,
        /// either bare or wrapped as callback(json).
        /// </summary>
        private static void WriteContext(HttpContext context, bool isJsonP, object data)
        {
            dynamic responseContent = JsonConvert.SerializeObject(data, Formatting.Indented,
                new JsonSerializerSettings
                {
                    ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
                });

            context.Response.ContentType = "text/plain";
            context.Response.ContentEncoding = System.Text.Encoding.UTF8;
            // Callers pass isJsonP as true for every GET, so this second check decides the output:
            // a GET without a usable callback parameter receives plain JSON.
            if (isJsonP && IsValidCallback(context.Request.Params["callback"]))
            {
                context.Response.Write(
                    string.Format(
                        "{0}({1})", context.Request.Params["callback"], responseContent));
                return;
            }

            context.Response.Write(responseContent);
        }

        /// <summary>
        /// Accepts only a dotted chain of JavaScript-style identifiers. For example, cb,
        /// jQuery123_456 and app.done pass, while an empty value, 1cb or a name containing
        /// parentheses or spaces fails.
        /// </summary>
        private static bool IsValidCallback(string callback)
        {
            return !string.IsNullOrEmpty(callback)
                && Regex.IsMatch(callback, @"^[A-Za-z_$][A-Za-z0-9_$]*(\.[A-Za-z_$][A-Za-z0-9_$]*)*$");
        }

        /// <summary>
        /// Resolves a client-supplied relative name against tempPath and throws ArgumentException
        /// unless the normalized result lies inside that folder. With tempPath C:\tmp, a\b.xml is
        /// accepted, while ..\x.xml (resolving to C:\x.xml) or a rooted D:\x.xml is rejected. A
        /// null name makes Path.Combine throw instead.
        /// </summary>
        private string CombineTempPath(string relativeFileName)
        {
            var combinedPath = Path.Combine(tempPath, relativeFileName);
            // An empty tempPath is treated as the current directory. The trailing separator keeps
            // a sibling such as C:\tmp2\x from matching the prefix C:\tmp.
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(tempPath) ? "." : tempPath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(combinedPath);
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid file path");
            }

            // The unnormalized combination is returned; the full path is used only for the
            // containment check.
            return combinedPath;
        }

        /// <summary>
        /// Returns the template fields and the document type name for the document named by
        /// documentPah, which is required and must resolve inside the temp folder.
        /// </summary>
        private void GetDocumentFields(HttpContext context)
        {
            // Same input convention as the other JSON operations: GET reads the contractData
            // parameter, and any other method reads the whole request body.
            var isJsonP = context.Request.HttpMethod == "GET";
            var requestBody = isJsonP
                ? context.Request.Params["contractData"]
                : new System.IO.StreamReader(context.Request.InputStream).ReadToEnd();

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // JavaScriptSerializer turns the JSON into a dictionary of primitives, nested
            // dictionaries and ArrayList instances; the code below relies on that shape when it
            // casts values.
            var resultObj = serializer.Deserialize<Dictionary<string, object>>(requestBody);

            string sourceFilename = null;

            // The key is spelled documentPah, and clients must send it with that exact spelling. A
            // value that is not a string fails the cast and ends as a 500 response.
            if (resultObj.ContainsKey("documentPah"))
            {
                sourceFilename = (string) resultObj["documentPah"];
            }

            if (string.IsNullOrWhiteSpace(sourceFilename))
            {
                throw new Exception("Document path must be provided");
            }

            var fileName = this.CombineTempPath(sourceFilename);
            var fields = this.galnorasAssemblyService.GetTemplatesFields(fileName);
            var type = this.galnorasAssemblyService.GetDocumentType(fileName);
            // DocumentType is sent as the enum member name rather than its number.
            var results = new
            {
                ResponseStatus = "Ok",
                Fields = fields,
                DocumentType = type.ToString(),
            };

            WriteContext(context, isJsonP, results);
        }

        /// <summary>
        /// Builds QuestionnaireSaveOptions from the posted fields and returns the service's
        /// CreateQuestionnaire result. Only the first entry of originalDataXmlList is used, and it
        /// must resolve inside the temp folder.
        /// </summary>
        private void AddQuestionnaire(HttpContext context)
        {
            var isJsonP = context.Request.HttpMethod == "GET";
            var requestBody = isJsonP
                                  ? context.Request.Params["contractData"]
                                  : new System.IO.StreamReader(context.Request.InputStream).ReadToEnd();

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var resultObj = serializer.Deserialize<Dictionary<string, object>>(requestBody);

            var inputXmlRelativeFileNames = new List<string>();
            string authorId = null;
            string inputFileName = null;
            string title = null;
            QuestionnairePageInfo[] questions = null;
            Galnoras.Common.QuestionnaireStatus status = Common.QuestionnaireStatus.Undefined;

            if (resultObj.ContainsKey("originalDataXmlList"))
            {
                var questionarieXmlList = resultObj["originalDataXmlList"];
                // JSON arrays arrive from JavaScriptSerializer as ArrayList, and each element is
                // stored by its ToString form.
                foreach (var file in ((System.Collections.ArrayList) questionarieXmlList))
                {
                    inputXmlRelativeFileNames.Add(file.ToString());
                }
            }

            if (resultObj.ContainsKey("authorId"))
            {
                authorId = (string) resultObj["authorId"];
            }

            if (resultObj.ContainsKey("saveFileName"))
            {
                inputFileName = (string) resultObj["saveFileName"];
            }

            if (resultObj.ContainsKey("title"))
            {
                title = (string) resultObj["title"];
            }

            if (resultObj.ContainsKey("status"))
            {
                // The value is parsed as an int and narrowed to byte before the enum cast; in the
                // default unchecked context, 258 becomes 2. A non-numeric value makes int.Parse
                // throw.
                status = (Galnoras.Common.QuestionnaireStatus)(byte)int.Parse(resultObj["status"].ToString());
            }

            if (resultObj.ContainsKey("questions"))
            {
                try
                {
                    // Round trip: the untyped dictionary graph is written back to JSON so Json.NET
                    // can bind it to the typed QuestionnairePageInfo array. Any failure is
                    // rethrown with a clearer message and the original exception as its inner
                    // exception.
                    var pages = serializer.Serialize(resultObj["questions"]);
                    questions = JsonConvert.DeserializeObject<QuestionnairePageInfo[]>(pages);
                }
                catch (Exception ex)
                {
                    throw new Exception("Error during processing questions", ex);
                }
            }

            // The log file takes the save name's base name with an .xml extension in the temp
            // folder. For example, out/report.docx gives report.xml, and a missing saveFileName
            // gives just .xml.
            var dataFileTemplate = Path.GetFileNameWithoutExtension(inputFileName) + ".xml";
            var logPathFileName = Path.Combine(tempPath, dataFileTemplate);
            // An absent or empty originalDataXmlList leaves the list empty, so indexing it throws
            // and the request ends as a 500 response.
            var inputOriginalXmlPathFileName = this.CombineTempPath(inputXmlRelativeFileNames[0]);
            var saveOptions = new QuestionnaireSaveOptions(inputOriginalXmlPathFileName, logPathFileName, authorId, title, questions, status);
            var responseBody = this.galnorasAssemblyService.CreateQuestionnaire(saveOptions);
            WriteContext(context, isJsonP, responseBody);
        }

        /// <summary>
        /// Returns questionnaire merge data loaded either from a stored collector or from an XML
        /// file in the temp folder; at least one of the two must be supplied.
        /// </summary>
        private void GetQuestionnaireCollectorMerge(HttpContext context)
        {
            var isJsonP = context.Request.HttpMethod == "GET";
            var requestBody = isJsonP
                                  ? context.Request.Params["contractData"]
                                  : new System.IO.StreamReader(context.Request.InputStream).ReadToEnd();

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var resultObj = serializer.Deserialize<Dictionary<string, object>>(requestBody);

            string inputFileName = null;
            long? collectorId = null;
            
            if (resultObj.ContainsKey("dataXmlPath"))
            {
                inputFileName = (string)resultObj["dataXmlPath"];
            }

            long id;

            // Convert.ToString accepts the id either as a JSON number or as a numeric string, such
            // as 42 or "42"; an unparsable value is ignored as if absent.
            if (resultObj.ContainsKey("collectorId") && Int64.TryParse(Convert.ToString(resultObj["collectorId"]), out id))
            {
                collectorId = id;
            }

            if (string.IsNullOrWhiteSpace(inputFileName) && !collectorId.HasValue)
            {
                throw new ArgumentException("Fields dataXmlPath or collectorId must be provided");
            }

            QuestionnaireMergeInfo result;
            // When both inputs are present, collectorId wins and dataXmlPath is not read.
            if (collectorId.HasValue)
            {
                result = this.galnorasAssemblyService.GetQuestionnaire(collectorId.Value);
            }
            else
            {
                var inputPathFileName = this.CombineTempPath(inputFileName);
                result = this.galnorasAssemblyService.GetQuestionnaireFromXml(inputPathFileName);
            }

            WriteContext(context, isJsonP, result);
        }

        /// <summary>
        /// Merges the posted field values and images into the questionnaire file and returns a URL
        /// to the saved output. Both dataXmlPath and saveFileName are needed, because
        /// CombineTempPath rejects a missing name.
        /// </summary>
        private void MergeQuestionnaire(HttpContext context)
        {
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

            var isJsonP = context.Request.HttpMethod == "GET";
            var requestBody = isJsonP
                                  ? context.Request.Params["contractData"]
                                  : new System.IO.StreamReader(context.Request.InputStream).ReadToEnd();

            var resultObj = serializer.Deserialize<Dictionary<string, object>>(requestBody);
            
            string inputFileName = null;
            int? numberOfCollectors = null;
            int res;

            // Only positive counts are kept; 0, negative or non-numeric values leave
            // numberOfCollectors null.
            if (resultObj.ContainsKey("numberOfCollectors") &&
                int.TryParse(resultObj["numberOfCollectors"].ToString(), out res) && (res > 0))
            {
                numberOfCollectors = res;
            }

            if (resultObj.ContainsKey("dataXmlPath"))
            {
                inputFileName = (string)resultObj["dataXmlPath"];
            }


            Galnoras.Common.FileType inputOutputFileType;
            FileType? saveFileType = null;
            // The file type is matched case-insensitively against FileType names. Enum.TryParse
            // also accepts numeric strings, and an unmatched value leaves saveFileType null.
            if (resultObj.ContainsKey("fileType") && Enum.TryParse((string)resultObj["fileType"], true, out inputOutputFileType))
            {
                saveFileType = inputOutputFileType;
            }
            string saveFilename = null;

            if (resultObj.ContainsKey("saveFileName"))
            {
                saveFilename = (string)resultObj["saveFileName"];
            }

            DatasourceField[] datasourceFields = null;
            if (resultObj.ContainsKey("dataFieldEntity"))
            {
                try
                {
                    // Same dictionary-to-JSON round trip as for questions, here binding
                    // DatasourceField and, below, PostedImage arrays.
                    var fieldsData = serializer.Serialize(resultObj["dataFieldEntity"]);
                    datasourceFields = JsonConvert.DeserializeObject<DatasourceField[]>(fieldsData);
                }
                catch (Exception ex)
                {
                    throw new Exception("Error during processing DatasourceField array", ex);
                }
            }

            PostedImage[] postedImages = null;
            if (resultObj.ContainsKey("imageFieldEntity"))
            {
                try
                {
                    var imagesData = serializer.Serialize(resultObj["imageFieldEntity"]);
                    postedImages = JsonConvert.DeserializeObject<PostedImage[]>(imagesData);
                }
                catch (Exception ex)
                {
                    throw new Exception("Error during processing PostedImage array", ex);
                }
            }

            var inputPathFileName = this.CombineTempPath(inputFileName);
            var saveOptionspathName = this.CombineTempPath(saveFilename);

            var saveOptions = new QuestionnaireMergeOptions(numberOfCollectors, inputPathFileName, saveOptionspathName, datasourceFields, postedImages, saveFileType);

            this.galnorasAssemblyService.MergeQuestionnaire(saveOptions);

            // Turns the physical temp folder into an app-relative path. For example, with
            // application path C:\site\ and tempPath C:\site\Temp, this gives Temp.
            var relativePath = tempPath.Replace(context.Request.PhysicalApplicationPath, string.Empty);

            // Builds the URL from the raw saveFilename rather than the combined path. In the
            // example above, this resolves ~/Temp/out.docx to an absolute virtual path such as
            // /Temp/out.docx for a root application.
            var saveFilePath = VirtualPathUtility.ToAbsolute(@"~/" + relativePath + @"/" + saveFilename);

            var result = new { ResponseStatus = "Ok", Entity = new { Url = saveFilePath } };

            WriteContext(context, isJsonP, result);
        }

        /// <summary>
        /// Returns a hand-built JSON object whose url points at the service path under the site
        /// root, with a fixed query string appended.
        /// </summary>
        private void GetUploadFileUrl(HttpContext context)
        {
            var result = string.Format(
                "{{\"url\": \"{0}{1}?isJsonP={2}\"}}",
                WidgetFactory.GetSiteRootUrl(),
                WidgetFactory.GetServiceRelativePath(),
                "UploadFile");

            context.Response.Write(result);
        }

        /// <summary>
        /// Saves one uploaded image under UploadedContractImages in the temp folder. It replies
        /// with its path, its content type or an error message. Validation failures are reported
        /// inside the JSON body, not as an error status.
        /// </summary>
        private void UploadFile(HttpContext context)
        {
            var result = new TextValues();

            try
            {
                // Reading Files makes ASP.NET parse the request body; an over-limit request
                // surfaces here as the HttpException handled below.
                if (context.Request.Files.Count == 0)
                {
                    throw new ProcessingException("Could not find file for uploading");
                }
                if (context.Request.Files.Count > 1)
                {
                    throw new ProcessingException("Attempting upload more than 1 file");
                }

                var file = context.Request.Files[0];
                // The content type sent by the client only has to contain image, in any letter
                // case.
                if (!file.ContentType.ToLower().Contains("image"))
                {
                    throw new ProcessingException("Invalid file format");
                }

                // Uploads over 2097152 bytes are refused, and the message reports the limit as 2.
                if (file.ContentLength > 2097152)
                {
                    throw new ProcessingException(string.Format(UploadFileTooLargeMsg, 2));
                }

                string imagesPath;
                string relativePath;
                // Every upload gets a fresh GUID-based name with a .png extension, whatever its
                // actual image type; the original content type is reported separately.
                var fileName = string.Format("image_{0}.png", Guid.NewGuid());

                imagesPath = Path.Combine(tempPath, "UploadedContractImages");
                var uploadedFileType = file.ContentType;

                if (!Directory.Exists(imagesPath))
                {
                    try
                    {
                        Directory.CreateDirectory(imagesPath);
                    }
                    catch (Exception)
                    {
                        throw new ProcessingException("Couldn't create upload directory");
                    }
                }

                var filePath = Path.Combine(imagesPath, fileName);        

                try
                {
                    file.SaveAs(filePath);
                }
                catch
                {
                    throw new ProcessingException("Couldn't create upload directory");
                }

                // Backslashes become slashes and outer slashes are trimmed, so C:\site\Temp under
                // C:\site\ gives ~/Temp/UploadedContractImages/image_<guid>.png.
                relativePath = tempPath.Replace(context.Request.PhysicalApplicationPath, string.Empty);
                relativePath = relativePath.Replace(@"\", "/").Trim('/');

                result.SetFirstText(string.Format(@"~/{0}/UploadedContractImages/{1}", relativePath, fileName));
                result.SetSecondText(uploadedFileType);
            }
            catch (ProcessingException ex)
            {
                // Known validation and IO failures go into the errorMessage field, and the
                // response is written normally.
                result.SetThirdText(ex.Message);
            }
            catch (HttpException httpEx)
            {
                // Code 3004 marks a request larger than the runtime's maximum request length and
                // is reported with the same size message; any other HttpException propagates to
                // ProcessRequest.
                var webEventCode = httpEx.WebEventCode;
                const int HttpRuntime_MaxRequestLengthExceeded = 3004;
                if (webEventCode == HttpRuntime_MaxRequestLengthExceeded)
                {
                    result.SetThirdText(string.Format(UploadFileTooLargeMsg, 2));
                }
                else
                {
                    throw;
                }
            }
            catch (Exception)
            {
                throw;
            }

            context.Response.Write(this.GetImageResultInfo(result));
        }

        /// <summary>
        /// Serializes the three TextValues slots with plain Json.NET; the lowercase property names
        /// are given explicitly because no camelCase resolver is used here.
        /// </summary>
        private string GetImageResultInfo(TextValues result)
        {
            var jsonSerializer = new JsonSerializer();
            using (var textWriter = new StringWriter())
            {
                var resultInfo = new
                                     {
                                         filePath = result.GetFirstText(),
                                         contentType = result.GetSecondText(),
                                         errorMessage = result.GetThirdText()
                                     };

                jsonSerializer.Serialize(textWriter, resultInfo);

                return textWriter.ToString();
            }
        }

        /// <summary>
        /// Returns template-editor fields for documentPah after confirming that the document type
        /// is supported.
        /// </summary>
        private void GetTemplateEditorFields(HttpContext context)
        {
            var isJsonP = context.Request.HttpMethod == "GET";
            var requestBody = isJsonP
                ? context.Request.Params["contractData"]
                : new System.IO.StreamReader(context.Request.InputStream).ReadToEnd();

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var resultObj = serializer.Deserialize<Dictionary<string, object>>(requestBody);

            string sourceFilename = null;

            if (resultObj.ContainsKey("documentPah"))
            {
                sourceFilename = (string)resultObj["documentPah"];
            }

            if (string.IsNullOrWhiteSpace(sourceFilename))
            {
                throw new Exception("Document path must be provided");
            }

            var fileName = this.CombineTempPath(sourceFilename);
            var type = this.galnorasAssemblyService.GetDocumentType(fileName);
            // Unknown and Slides documents are refused before the service is asked for editor
            // data.
            if (type == DocumentType.Unknown || type == DocumentType.Slides)
            {
                throw new AssemblyException("Not supported file type");
            }

            var contractResult = this.galnorasAssemblyService.GetTemplateEditorData(fileName);

            var results = new
            {
                ResponseStatus = "Ok",
                Fields = contractResult.Fields,
            };

            WriteContext(context, isJsonP, results);
        }

        /// <summary>
        /// Saves edited template fields, either into a new file or back over the source document.
        /// It responds with the combined save path serialized as a JSON string.
        /// </summary>
        private void SaveTemplate(HttpContext context)
        {
            var isJsonP = context.Request.HttpMethod == "GET";
            var requestBody = isJsonP
                                  ? context.Request.Params["contractData"]
                                  : new System.IO.StreamReader(context.Request.InputStream).ReadToEnd();

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var resultObj = serializer.Deserialize<Dictionary<string, object>>(requestBody);

            string documentPath = null;
            string saveFileName = null;
            TemplateEditorField[] fields = null;

            if (resultObj.ContainsKey("documentPah"))
            {
                documentPath = (string)resultObj["documentPah"];
            }

            // This operation reads saveFilename with a lowercase n, unlike the saveFileName key
            // read by AddQuestionnaire and MergeQuestionnaire.
            if (resultObj.ContainsKey("saveFilename"))
            {
                saveFileName = (string)resultObj["saveFilename"];
            }

            if (resultObj.ContainsKey("fieldEntity"))
            {
                try
                {
                    var fieldsData = serializer.Serialize(resultObj["fieldEntity"]);
                    fields = JsonConvert.DeserializeObject<TemplateEditorField[]>(fieldsData);
                }
                catch (Exception ex)
                {
                    throw new Exception("Error during processing DatasourceField array", ex);
                }
            }

            var inputPathFileName = this.CombineTempPath(documentPath);
            // A blank saveFilename makes the target the source document itself. Both paths must
            // resolve inside the temp folder, and a missing documentPah makes CombineTempPath
            // throw.
            var saveOptionspathName = this.CombineTempPath(!string.IsNullOrWhiteSpace(saveFileName) ? saveFileName : documentPath);

            var saveOptions = new TemplateSaveOptions(inputPathFileName, saveOptionspathName, fields);
            this.galnorasAssemblyService.SaveTemplate(saveOptions);

            WriteContext(context, isJsonP, saveOptionspathName);
        }
    }
}
