/// <summary>
/// One row of the Master/StringMaster table: a key plus the text columns ja, en, tc, sc and ko,
/// each filled from the CSV column of the same name.
/// </summary>
public class StringMaster : MasterBase
{
    public string key
    {
        get;
        private set;
    }

    public string ja
    {
        get;
        private set;
    }

    public string en
    {
        get;
        private set;
    }

    public string tc
    {
        get;
        private set;
    }

    public string sc
    {
        get;
        private set;
    }

    public string ko
    {
        get;
        private set;
    }
}

public class StringMasterTable : MasterTableBase<StringMaster>
{
    private static readonly string FilePath = "Master/StringMaster";

    public void Load()
    {
        base.Load (FilePath);
    }
}
