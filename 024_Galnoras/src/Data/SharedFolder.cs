/*
 * Carries one shared folder's record as plain get/set properties: ids, path and name, an access
 * byte, creation and change times, and subfolder and file counts. No property checks or derives
 * anything, and every value is stored and returned as given.
 */
using System;
  
namespace Galnoras.Data
{
    public class SharedFolder
{
private decimal id;

/// <summary>
/// Nullable, so a folder can carry no parent id at all, which stays distinct from an id of zero.
/// </summary>
private decimal? parent_id;

private decimal? shared_folder_id;

private decimal user_id;

private decimal owner_id;

private string path;

private string name;

/// <summary>
/// The access value is kept as a raw nullable byte. Null and each of the 256 values are stored as
/// they are, with no mapping here.
/// </summary>
private byte? access;

/// <summary>
/// Both timestamps are nullable and start null, so code reading them must handle a missing time.
/// </summary>
private DateTime? created_on;

private DateTime? modified_on;

/// <summary>
/// The counts are stored, not counted: they stay 0 on a new instance and change only when set.
/// </summary>
private int subfolder_count;

private int file_count;

public SharedFolder()
{
}

public decimal Id
    {
        get
        { 
            return id; 
        }
        set 
        { 
            id = value; 
        }
    }

public decimal? ParentId
    {
        get
        { 
            return parent_id; 
        }
        set 
        { 
            parent_id = value; 
        }
    }

public decimal? SharedFolderId
    {
        get
        { 
            return shared_folder_id; 
        }
        set 
        { 
            shared_folder_id = value; 
        }
    }

public decimal UserId
    {
        get
        { 
            return user_id; 
        }
        set 
        { 
            user_id = value; 
        }
    }

public decimal OwnerId
    {
        get
        { 
            return owner_id; 
        }
        set 
        { 
            owner_id = value; 
        }
    }

public string Path
    {
        get
        { 
            return path; 
        }
        set 
        { 
            path = value; 
        }
    }

public string Name
    {
        get
        { 
            return name; 
        }
        set 
        { 
            name = value; 
        }
    }

public byte? Access
    {
        get
        { 
            return access; 
        }
        set 
        { 
            access = value; 
        }
    }

public DateTime? CreatedOn
    {
        get
        { 
            return created_on; 
        }
        set 
        { 
            created_on = value; 
        }
    }

public DateTime? ModifiedOn
    {
        get
        { 
            return modified_on; 
        }
        set 
        { 
            modified_on = value; 
        }
    }

public int SubfolderCount
    {
        get
        { 
            return subfolder_count; 
        }
        set 
        { 
            subfolder_count = value; 
        }
    }

public int FileCount
    {
        get
        { 
            return file_count; 
        }
        set 
        { 
            file_count = value; 
        }
    }
}
}
