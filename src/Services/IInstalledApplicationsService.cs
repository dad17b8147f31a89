using System.Threading.Tasks;

namespace Sage.CRE300.SetupInfrastructure.Services
{
    /// <summary>
    /// Tells which applications are installed and which interfaces between them are active.
    /// </summary>
    public interface IInstalledApplicationsService
    {
        bool IsApplicationInstalled(string abbr);

        bool IsApplicationInstalledWithDMCheck(string abbr);

        Task<bool> IsApplicationInstalledAsync(string abbr);

        bool IsInterfaceActive(string abbr1, string abbr2);

        Task<bool> IsInterfaceActiveAsync(string abbr1, string abbr2);
    }
}
