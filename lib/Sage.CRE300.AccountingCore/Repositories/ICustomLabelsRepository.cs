namespace Sage.CRE300.AccountingCore.Repositories
{
    /// <summary>
    /// Where the custom labels of the screens are kept.
    /// </summary>
    public interface ICustomLabelsRepository
    {
        string GetLabel(string key);

        void SetLabel(string key, string value);
    }
}
