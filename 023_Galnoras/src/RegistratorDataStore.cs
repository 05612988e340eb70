/// <summary>
/// Counts uses of each registered operation in a file written with DataContractSerializer and
/// allows at most 40 uses of each. RegisterOperation reads the stored RegistratorData, increments
/// the count for the operation and writes the data back, all under one static lock.
/// OperationAvailable reads the count under the same lock and compares it with 40. The file sits
/// under the root storage path, or under the cache path when GetRootStoragePath returns null. A
/// failed read falls back to an empty RegistratorData, and a failed write is ignored.
/// </summary>
internal sealed class RegistratorDataStore : RegistrationStoreBase
{
    private readonly string folder;

    private readonly System.Runtime.Serialization.DataContractSerializer serializer;

    public RegistratorDataStore()
    {
        Galnoras.Web.UI.IRootPathFinder hp = new Galnoras.Web.UI.RootPathFinder();
        this.folder = hp.GetRootStoragePath() ?? hp.GetCachePath();
        this.serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(Galnoras.Assembly.License.RegistratorData));
    }

    /// <summary>
    /// The lock is static, so every instance's read-modify-write sequence runs on the same lock
    /// object.
    /// </summary>
    private static readonly object synchronizator = new object();

    private string filename()
    {
        return System.IO.Path.Combine(this.folder, StringResolver.DecodeString(-573982857));
    }

    /// <summary>
    /// Each listed operation gets its own message formatted with the limit of 40; any other value
    /// gets the product banner.
    /// </summary>
    public string GetOperationMessage(Galnoras.Assembly.License.RegisterOperation operation)
    {
        switch (operation)
        {
            case Galnoras.Assembly.License.RegisterOperation.MergeFragments:
                return string.Format(StringResolver.DecodeString(-573982899), 40);

            case Galnoras.Assembly.License.RegisterOperation.OptimizeDocument:
                return string.Format(StringResolver.DecodeString(-573983601), 40);

            case Galnoras.Assembly.License.RegisterOperation.SplitDocument:
                return string.Format(StringResolver.DecodeString(-573983529), 40);

            case Galnoras.Assembly.License.RegisterOperation.PackageDocument:
                return string.Format(StringResolver.DecodeString(-573983725), 40);

            case Galnoras.Assembly.License.RegisterOperation.ExtractDataFromDocuments:
                return string.Format(StringResolver.DecodeString(-573983654), 40);

            case Galnoras.Assembly.License.RegisterOperation.GenerateTemplateFieldsFromDocumentFields:
                return string.Format(StringResolver.DecodeString(-573983256), 40);

            default:
                return ProductInfo.GetProductBanner();
        }
    }

    public void RegisterOperation(Galnoras.Assembly.License.RegisterOperation operation)
    {
        lock (synchronizator)
        {
            // Loading and saving inside the lock keeps each increment whole with respect to other
            // calls in this process, so no counts are lost.
            var data = this.getRegistratorData();
            data.increase(operation);
            this.saveRegistratorData(data);
        }
    }

    public bool OperationAvailable(Galnoras.Assembly.License.RegisterOperation operation)
    {
        int itemsCount;
        lock (synchronizator)
        {
            var data = this.getRegistratorData();
            itemsCount = data.getCount(operation);
        }

        // The check is strictly less than: with 39 recorded uses the operation is still available,
        // and with 40 it is not.
        return itemsCount < 40;
    }

    private void saveRegistratorData(Galnoras.Assembly.License.RegistratorData data)
    {
        // IO and serialization errors are swallowed, so a failed save silently leaves the earlier
        // count on disk.
        try
        {
            // FileMode.Create truncates any existing file, so the whole data object is rewritten
            // on every save.
            using (System.IO.Stream stream = System.IO.File.Open(this.filename(), System.IO.FileMode.Create))
            {
                this.serializer.WriteObject(stream, data);
            }
        }
        catch (System.IO.IOException)
        {
        }
        catch (System.Runtime.Serialization.SerializationException)
        {
        }
    }

    private Galnoras.Assembly.License.RegistratorData getRegistratorData()
    {
        // A missing file means no operations have been recorded yet.
        if (!System.IO.File.Exists(this.filename()))
        {
            return new Galnoras.Assembly.License.RegistratorData();
        }

        try
        {
            Galnoras.Assembly.License.RegistratorData result = null;
            using (System.IO.Stream stream = System.IO.File.Open(this.filename(), System.IO.FileMode.Open))
            {
                result = (Galnoras.Assembly.License.RegistratorData)this.serializer.ReadObject(stream);
            }

            return result;
        }
        catch (System.IO.IOException)
        {
            // An IO failure, such as a locked file, yields fresh data and leaves the file as it
            // is.
            return new Galnoras.Assembly.License.RegistratorData();
        }
        catch (System.Runtime.Serialization.SerializationException)
        {
            // Content that cannot be deserialized is deleted so the next save starts a new file; a
            // failed delete is ignored.
            try
            {
                System.IO.File.Delete(this.filename());
            }
            catch
            {
            }

            return new Galnoras.Assembly.License.RegistratorData();
        }
    }
}
