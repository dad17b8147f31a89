using System.Threading.Tasks;

namespace Sage.CRE300.SetupInfrastructure.Services
{
    /// <summary>
    /// Reads and writes the custom labels of the screens.
    /// </summary>
    public interface ICustomLabelsService
    {
        Task<string> GetCustomLabelAsync(string key);

        Task SetCustomLabelAsync(string key, string value);
    }
}
