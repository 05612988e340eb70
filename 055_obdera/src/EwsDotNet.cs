/*
 * Wraps the Exchange Web Services managed API for a caller that passes unmanaged strings and
 * config structs. Init must run first: it copies the configuration into fields and sets
 * impersonation, proxy, credentials and URL on the shared M_service. Every later method goes
 * through that one service object. They bind messages by unique id to move, delete or mark them
 * read, or they resolve folders: the poll path is walked one segment at a time, and a target
 * folder is matched by display name among direct children or depth-first. Failures are traced and
 * returned as false, and Init and TestConnection also write the error text into the caller's
 * string.
 */
using System;
using System.Net;
using System.Collections.Generic;
using Microsoft.Exchange.WebServices.Data;
using obdera.util;

partial class EwsDotNet
{
    /// <summary>
    /// Static, so each call to Init overwrites this flag for every instance in the process.
    /// </summary>
    public static bool M_ignore_certificate_error = false;
    private ExtendedPropertyDefinition M_prop_def_service;
    private ExtendedPropertyDefinition M_prop_def_last_access;
    private string M_this_service;
    private string M_url;
    private string M_username;
    private string M_password;
    private string M_domain;
    private string M_SharedMailBox;
    /// <summary>
    /// Slash-separated folder path that GetValidFolder walks, such as "Inbox" or "Inbox/Orders".
    /// </summary>
    private string M_PollMailBox = "Inbox";
    private bool M_bPollSubFolders;
    private int M_msg_lock_timeout_min = 0;
    private bool M_allow_nested_proc_folder = false;
    private int M_max_messageid_view_num = 0;
    /// <summary>
    /// Page size of every FolderView used below, so each folder search sees at most this many
    /// folders per level.
    /// </summary>
    private int M_max_folderid_view_num = 0;
    private bool M_use_locking = false;
    private string M_ProxyServer;
    private string M_ProxyUserName;
    private string M_ProxyPassword;
    private string M_ProxyDomain;
    private int M_ProxyPort = 0;
    private bool M_OverrideCredentials = false;
    private bool M_EwsEnableNTLM = false;
    private int M_EwsSecurityProtocol = 0;
    private int M_CompatibilityFlag;

    /// <summary>
    /// The one connection object used by every EWS call in this class.
    /// </summary>
    private ExchangeService M_service = null;

    private static string me = "EwsDotNet";


    /// <summary>
    /// Returns true once the service has proxy, credentials and URL set; on any exception it copies
    /// the message into omessage and returns false.
    /// </summary>
    unsafe public bool Init(EwsConfig* config, std.silc_string* omessage)
    {
        bool kq = true;
        WebProxy proxy = null;
        CredentialCache credentialCache = null;
        proxy = null;

        UtilCli.Convert2Managed(&config->M_this_service, ref M_this_service);
        UtilCli.Convert2Managed(&config->M_url, ref M_url);
        UtilCli.Convert2Managed(&config->M_username, ref M_username);
        UtilCli.Convert2Managed(&config->M_password, ref M_password);
        UtilCli.Convert2Managed(&config->M_domain, ref M_domain);
        UtilCli.Convert2Managed(&config->M_SharedMailBox, ref M_SharedMailBox);
        UtilCli.Convert2Managed(&config->M_PollMailBox, ref M_PollMailBox);
        UtilCli.Convert2Managed(&config->M_ProxyServer, ref M_ProxyServer);
        UtilCli.Convert2Managed(&config->M_ProxyUserName, ref M_ProxyUserName);
        UtilCli.Convert2Managed(&config->M_ProxyPassword, ref M_ProxyPassword);
        UtilCli.Convert2Managed(&config->M_ProxyDomain, ref M_ProxyDomain);

        M_OverrideCredentials = config->M_ProxyOverrideCredentials ? true : false;
        M_ignore_certificate_error = config->M_ignore_certificate_error != 0 ? true : false;
        M_ProxyPort = config->M_ProxyPort;

        M_bPollSubFolders = config->M_bPollSubFolders != 0 ? true : false;

        M_msg_lock_timeout_min = config->M_msg_lock_timeout_min;
        M_allow_nested_proc_folder = config->M_allow_nested_proc_folder != 0 ? true : false;

        M_max_messageid_view_num = config->M_max_messageid_view_num;
        M_max_folderid_view_num = config->M_max_folderid_view_num;
        M_use_locking = config->M_use_locking == 0 ? true : false;

        M_EwsEnableNTLM = config->M_EwsEnableNTLM != 0 ? true : false;
        M_EwsSecurityProtocol = config->M_SecurityProtocol;

        M_CompatibilityFlag = config->M_CompatibilityFlag;

        TraceCli.WriteStr(me, trace.Id.I, "Configured EwsSecurityProtocol : {0}", M_EwsSecurityProtocol);
        if (config->M_EwsEnableNTLM != 0)
        {
            TraceCli.WriteStr(me, trace.Id.I, "ewsEnabledInInit flag is enabled");
        }

        try
        {
            // Every later step dereferences M_service, so it must be non-null once this call
            // returns.
            InitMembers();

            // Shared by the proxy and service credential branches; it is only filled on the NTLM
            // paths.
            credentialCache = new CredentialCache();

            // If SMTP alias was specified, enable impersonation.
            if (config->M_use_impersonation != 0 && !string.IsNullOrEmpty(M_SharedMailBox))
            {
                // Impersonation needs both the config flag and a shared mailbox address; the
                // mailbox is named by its SMTP address.
                M_service.ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, M_SharedMailBox);
                // Exchange uses this header to route the request to the impersonated mailbox.
                M_service.HttpHeaders.Add("X-AnchorMailbox", M_SharedMailBox);
            }

            //If Proxy Server was specified then only update proxy settings else use default proxy settings
            if (!string.IsNullOrEmpty(M_ProxyServer))
            {
                // With no proxy server configured this block is skipped and M_service keeps its
                // own proxy settings.
                proxy = new WebProxy(M_ProxyServer, M_ProxyPort);

                // Override credentials for Proxy server if flag is set to true.
                if (M_OverrideCredentials == kq)
                {
                    // The proxy credential is chosen in order: blank user name means default
                    // credentials; otherwise a blank domain means user and password only;
                    // otherwise NTLM means a cache entry; otherwise user, password and domain.
                    if (M_ProxyUserName.Trim().Length == 0)
                        proxy.UseDefaultCredentials = true;
                    else if (M_ProxyDomain.Trim().Length == 0)
                        proxy.Credentials = new NetworkCredential(M_ProxyUserName, M_ProxyPassword);
                    else if (M_EwsEnableNTLM)
                    {
                        // new Uri needs an absolute URI, so a bare host name such as "proxy"
                        // throws here and Init returns false.
                        credentialCache.Add(new Uri(M_ProxyServer), "NTLM", new NetworkCredential(M_ProxyUserName, M_ProxyPassword, M_ProxyDomain));
                        proxy.Credentials = credentialCache;
                    }
                    else
                        proxy.Credentials = new NetworkCredential(M_ProxyUserName, M_ProxyPassword, M_ProxyDomain);
                }
                else
                {
                    // Without the override flag the proxy authenticates with the process's default
                    // credentials.
                    proxy.UseDefaultCredentials = true;
                }

                M_service.WebProxy = proxy;
            }

            if (M_username.Contains("@"))
            {
                M_service.Credentials = new NetworkCredential(M_username, M_password);
            }
            else if (M_EwsEnableNTLM)
            {
                TraceCli.WriteStr(me, trace.Id.I, "NTLM option is enabled for EWS.");
                // The cache entry is keyed to the EWS URL with the NTLM scheme, so these
                // credentials apply only to that URI and scheme.
                credentialCache.Add(new Uri(M_url), "NTLM", new NetworkCredential(M_username, M_password, M_domain));
                M_service.Credentials = credentialCache;
            }
            else
            {
                TraceCli.WriteStr(me, trace.Id.I, "NTLM option is not enabled for EWS.");
                M_service.Credentials = new NetworkCredential(M_username, M_password, M_domain);
            }

            // Keeps the explicit Credentials set above in use instead of the process identity.
            M_service.UseDefaultCredentials = false;

            var networkCreds = credentialCache.GetCredential(new Uri(M_url), "NTLM");

            // Set last, after impersonation, proxy and credentials are in place.
            M_service.Url = new Uri(M_url);
            return true;

        }
        catch (Exception ex)
        {
            UtilCli.Convert2Std(ex.Message, omessage);
            TraceCli.WriteStr(me, trace.Id.E, "Cannot initialize EWS managed API at {0}. \n {1}", M_url, ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Resolves the target folder by display name before binding the message, so an unknown folder
    /// fails without contacting the item.
    /// </summary>
    unsafe public bool MoveMessage(std.silc_string* uniqueId, std.silc_string* folderName)
    {
        string mid = null, foldername = null;
        UtilCli.Convert2Managed(uniqueId, ref mid);
        UtilCli.Convert2Managed(folderName, ref foldername);

        try
        {
            TraceCli.WriteStr(me, trace.Id.D, "Moving message {0} to {1}", mid, foldername);

            //Bind message object using the item id.
            var prop_set = new PropertySet(ItemSchema.Id);
            FolderId fid = null;
            // The lookup starts at the message-folder root of the own or shared mailbox; see
            // FindFolderId(string).
            if (false == FindFolderId(foldername, ref fid))
            {
                TraceCli.WriteStr(me, trace.Id.E, "Folder not found: {0}", foldername);
                return false;
            }

            Item item = null;

            try
            {
                // Only the Id property is loaded, which is all Move needs; a bind failure is
                // logged as a missing message, separately from move errors.
                item = Item.Bind(M_service, mid, prop_set);
            }
            catch (Exception exception)
            {
                TraceCli.WriteStr(me, trace.Id.E, "Message is not present in Mail box . EWS returned exception. {0}", exception.ToString());
                return false;
            }

            item.Move(fid);
            TraceCli.WriteStr(me, trace.Id.D, "Move OK");
            return true;
        }
        catch (Exception exception)
        {
            TraceCli.WriteStr(me, trace.Id.E, "Cannot move message. EWS returned exception. {0}", exception.ToString());
            return false;
        }
    }

    /// <summary>
    /// hardDelete true removes the item permanently; false moves it to Deleted Items.
    /// </summary>
    unsafe public bool DeleteMessage(std.silc_string* uniqueId, bool hardDelete)
    {
        Item item = null;
        string mid = null;

        UtilCli.Convert2Managed(uniqueId, ref mid);

        PropertySet prop_set = new PropertySet(ItemSchema.Id);
        try
        {
            // A failed bind returns false before any delete or move is tried.
            item = Item.Bind(M_service, mid, prop_set);
        }
        catch (Exception exception)
        {
            TraceCli.WriteStr(me, trace.Id.E, "Cannot access message . EWS returned exception. {0}", exception.ToString());
            return false;
        }

        if (null == item)
        {
            TraceCli.WriteStr(me, trace.Id.E, "Cannot access message . EWS returned null.");
            return false;
        }

        try
        {
            if (hardDelete)
            {
                item.Delete(DeleteMode.HardDelete);
            }
            else
            {
                // A soft delete is a move, so the item stays recoverable from Deleted Items.
                item.Move(WellKnownFolderName.DeletedItems);
            }
            return true;
        }
        catch (Exception exception)
        {
            TraceCli.WriteStr(me, trace.Id.E, "Cannot delete message. EWS returned exception. {0}", exception.ToString());
            return false;
        }
    }

    /// <summary>
    /// Succeeds when the configured poll folder can be resolved; omessage is written only on
    /// failure.
    /// </summary>
    unsafe public bool TestConnection(std.silc_string* omessage)
    {
        FolderId fid = null;
        try
        {
            // Most paths of GetValidFolder query the server, so an exception here lands in the
            // catch below.
            fid = GetValidFolder();
            if (fid == null)
            {
                UtilCli.Convert2Std(string.Format("Cannot connect to EWS at Url {0}. with folder {1}", M_url, M_PollMailBox), omessage);
                TraceCli.WriteStr(me, trace.Id.E, "Cannot connect to EWS at Url {0}. with folder {1}",M_url, M_PollMailBox);
                return false;
            }
            // In this case GetValidFolder returned the Inbox name without a server call, so a real
            // bind is needed to test the connection and credentials.
            if (string.IsNullOrEmpty(M_SharedMailBox) 
                && fid.FolderName is WellKnownFolderName 
                && ((WellKnownFolderName)fid.FolderName) == WellKnownFolderName.Inbox)
            {
                // Only the bind matters; an exception from it goes to the catch and returns false.
                Folder rootfolder = Folder.Bind(M_service, (WellKnownFolderName)fid.FolderName);    
            }
            return true;
        }
        // Catch exceptions on attempt to connect to root folder.
        catch (Exception exception)
        {
            UtilCli.Convert2Std(exception.Message, omessage);
            TraceCli.WriteStr(me, trace.Id.E, "Cannot connect to EWS at Url {0}. {1}", M_url, exception.ToString());
            return false;
        }
    }

    /// <summary>
    /// Loads the message, sets IsRead and writes it back; any EWS failure returns false.
    /// </summary>
    unsafe public bool MarkMessageAsRead(std.silc_string* uniqueId)
    {
        EmailMessage emailMessage = null;
        string mid = null;
        ItemId itemId = null;

        UtilCli.Convert2Managed(uniqueId, ref mid);

        try
        {
            TraceCli.WriteStr(me, trace.Id.D, "Marking the processed email message with Id={0} as read.", mid);

            try
            {
                // Binding by id loads the message's properties before the change is made.
                itemId = new ItemId(mid); 
                emailMessage = EmailMessage.Bind(M_service, itemId);
                emailMessage.IsRead = true;
                //Update will update to inbox and Mail box update as well
                emailMessage.Update(ConflictResolutionMode.AutoResolve);
            }
            catch (Exception exception)
            {
                TraceCli.WriteStr(me, trace.Id.E, "Message is not present in Mail box . EWS returned exception. {0}", exception.ToString());
                return false;
            }
            TraceCli.WriteStr(me, trace.Id.D, "Marking the processed email message with Id={0} as read, OK", mid);
            return true;
        }
        catch (Exception exception)
        {
            TraceCli.WriteStr(me, trace.Id.E, "Cannot mark processed email with Id={0} as read. EWS returned exception: {1}", mid, exception.ToString());
            return false;
        }
    }

    /// <summary>
    /// Leaves outProp null when props is null or no property has that name; if several match, the
    /// last one wins because the loop never breaks.
    /// </summary>
    private void GetExtendedProperty(ref ExtendedProperty outProp, ExtendedPropertyCollection props, string name)
    {
        outProp = null;
        if (null != props)
        {
            for (int i = 0; i < props.Count; ++i)
            {
                if (props[i].PropertyDefinition.Name == name)
                    outProp = props[i];
            }
        }
    }


    /// <summary>
    /// Binds the message-folder root of the shared mailbox when one is set, else of the service's
    /// own mailbox, then searches below it by display name.
    /// </summary>
    private bool FindFolderId(string folderName, ref FolderId folderId)
    {

        Folder folder;
        FolderId rootFolderId = null;
        Mailbox inbox = null;
        try
        {
            folder = null;
            //OpenFolder
            if (string.IsNullOrEmpty(M_SharedMailBox))
            {
                folder = Folder.Bind(M_service, WellKnownFolderName.MsgFolderRoot);
            }
            else
            {
                inbox = new Mailbox(M_SharedMailBox);
                rootFolderId = new FolderId(WellKnownFolderName.MsgFolderRoot, inbox);
                folder = Folder.Bind(M_service, rootFolderId);
            }

            // An exception during the bind is caught here and reported as not found.
            return FindFolderId(folder, folderName, ref folderId);
        }
        catch (Exception exception)
        {
            TraceCli.WriteStr(me, trace.Id.E, "Cannot find folder {0}. Unable to bind to root folder. EWS returned exception. {1}", folderName, exception.ToString());
            return false;
        }
    }

    /// <summary>
    /// Sets folderId to null first and returns true only when a folder with exactly this display
    /// name is found under rootfolder.
    /// </summary>
    private bool FindFolderId(Folder rootfolder, string folderName, ref FolderId folderId)
    {
        TraceCli.WriteStr(me, trace.Id.D, "Searching for folder {0} in {1} ...", folderName, rootfolder.DisplayName);
        Folder folder = null;
        FindFoldersResults findFoldersResults = null;
        SearchFilter sf = null;
        FolderView folderView = null;
        folderId = null;
        try
        {
            TraceCli.WriteStr(me, trace.Id.D, "AllowNestedProcessedFolder = {0}", M_allow_nested_proc_folder);
            // Without nesting, a single server-side filter on DisplayName searches the folders
            // FindFolders returns for this view, and the first hit wins.
            if (!M_allow_nested_proc_folder)
            {
                folderView = new FolderView(M_max_folderid_view_num);
                sf = new SearchFilter.IsEqualTo(FolderSchema.DisplayName, folderName);
                findFoldersResults = M_service.FindFolders(rootfolder.Id, sf, folderView);

                if (findFoldersResults.Folders.Count > 0)
                {
                    folderId = findFoldersResults.Folders[0].Id;
                    return true;
                }
                else
                    return false;
            }

            // For nested processed folder
            else
            {
                // With nesting, the search is depth-first: each child is compared, then its whole
                // subtree, before the next sibling.
                using (IEnumerator<Folder> folders = rootfolder.FindFolders(new FolderView(M_max_folderid_view_num)).GetEnumerator())
                {
                    while (folders.MoveNext())
                    {
                        folder = folders.Current;
                        TraceCli.WriteStr(me, trace.Id.D, "Folder {0} found in {1} ...", folderName, rootfolder.DisplayName);
                        if (folder.DisplayName == folderName)
                        {
                            folderId = folder.Id;
                            TraceCli.WriteStr(me, trace.Id.D, "Folder {0} found in {1} ...", folderName, rootfolder.DisplayName);
                            return true;
                        }
                        else if (FindFolderId(folder, folderName, ref folderId))
                        {
                            // A recursive call that throws catches its own exception and returns
                            // false, so the search goes on with the remaining siblings.
                            return true;
                        }
                    }
                }
                TraceCli.WriteStr(me, trace.Id.D, "Folder {0} could not be found.", folderName);
                return false;
            }
        }
        catch (Exception exception)
        {
            TraceCli.WriteStr(me, trace.Id.E, "Cannot find folder {0}. EWS returned exception. {1}", folderName, exception.ToString());
            return false;
        }
    }

    /// <summary>
    /// Returns the first non-empty item page found, visiting folders in order. A folder with no
    /// items but with subfolders ends the loop: whatever its subtree returns, even empty, is
    /// returned, and later siblings are not visited. With no subfolders, it returns the last result
    /// or null.
    /// </summary>
    private FindItemsResults<Item> FindItemsReccursively(Folder rootfolder, ItemView view)
    {
        FindItemsResults<Item> itemResults = null;
        foreach (Folder folder in rootfolder.FindFolders(new FolderView(M_max_folderid_view_num)))
        {
            itemResults = M_service.FindItems(folder.Id, view);
            if (null != itemResults && null != itemResults.Items && itemResults.Items.Count > 0)
                return itemResults;

            if (folder.ChildFolderCount > 0)
                return FindItemsReccursively(folder, view);
        }
        return itemResults;
    }

    // Bind to folder with wellknown folder name
    private FolderId GetValidFolder(WellKnownFolderName wellknownfolder)
    {
        // Walks M_PollMailBox one segment at a time from the given well-known root. For example,
        // "Inbox/Orders" finds Inbox under the root, then Orders under Inbox. Returns null as soon
        // as a segment has no match.
        FolderId fid;
        string[] folders = M_PollMailBox.Split('/');
        Mailbox inbox = null;
        SearchFilter sf = null;
        FolderView folderView = new FolderView(M_max_folderid_view_num);

        // Is impersonation
        if (!string.IsNullOrEmpty(M_SharedMailBox))
        {
            // A shared mailbox makes the walk start in that mailbox instead of the service's own.
            inbox = new Mailbox(M_SharedMailBox);
        }
        fid = new FolderId(wellknownfolder, inbox);
        foreach (string folderName in folders)
        {
            // The "Public Folders" segment names the root chosen by the caller, so it is skipped
            // rather than searched.
            if (folderName != "Public Folders")
            {
                sf = new SearchFilter.IsEqualTo(FolderSchema.DisplayName, folderName);
                FindFoldersResults folderResults = M_service.FindFolders(fid, sf, folderView);
                // A missing segment breaks out with null, so TestConnection reports the path as
                // not found.
                if (folderResults.TotalCount < 1)
                {
                    fid = null;
                    break;
                }
                else
                {
                    fid = folderResults.Folders[0].Id;
                }
            }
        }
        return fid;
    }

    /// <summary>
    /// Chooses the root for the poll path: the own Inbox needs no lookup, paths containing "Public
    /// Folder" start at the public folders root, and all others start at the message-folder root.
    /// </summary>
    private FolderId GetValidFolder()
    {
        // The Inbox test ignores case, so "inbox" also matches; the Public Folder test below is
        // case-sensitive.
        if (string.IsNullOrEmpty(M_SharedMailBox) && (string.Equals(M_PollMailBox.ToUpper(), "INBOX")))
        {
            // Converted implicitly to a FolderId, so no server request is made here.
            return WellKnownFolderName.Inbox;
        }

        WellKnownFolderName wellknowfolder = WellKnownFolderName.MsgFolderRoot;
        wellknowfolder = (M_PollMailBox.Contains("Public Folder")) ? WellKnownFolderName.PublicFoldersRoot : wellknowfolder;
        return GetValidFolder(wellknowfolder);
    }
}
