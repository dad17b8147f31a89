using System.Threading.Tasks;
using Sage.Business.CRE;
using Sage.STO.ApplicationAccessor;

namespace Sage.CRE300.SetupInfrastructure.Services
{
    public class InstalledApplicationsService : IInstalledApplicationsService
    {
        public bool IsApplicationInstalled(string abbr)
        {
            // Null or empty abbreviations return false without calling ApplicationAccessor, so a
            // missing abbreviation never reaches the accessor.
            if (string.IsNullOrEmpty(abbr)) return false;
            return ApplicationAccessor.IsApplicationInstalled(abbr);
        }

        public bool IsApplicationInstalledWithDMCheck(string abbr)
        {
            if (string.IsNullOrEmpty(abbr)) return false;
            return ApplicationAccessor.IsApplicationInstalledWithDMCheck(abbr);
        }

        public async Task<bool> IsApplicationInstalledAsync(string abbr)
        {
            //This approach will put the calls in the Thread pool queue and honour the parallelism. 
            //Although ApplicationAccessor does not have asynchronous entry points and under the covers still blocks. 
            return await Task.Run(() => IsApplicationInstalled(abbr));
        }

        /// <summary>
        /// Unlike the install checks, both abbreviations go to AppInterfaceServices without an
        /// empty check, and a new instance is created on every call.
        /// </summary>
        public bool IsInterfaceActive(string abbr1, string abbr2)
        {
            var appInterfaceServices = new AppInterfaceServices();
            // Only the returned flag is used; the interface info it hands out is discarded.
            return appInterfaceServices.GetActiveInterfaceInfo(abbr1, abbr2, out _);
        }

        public async Task<bool> IsInterfaceActiveAsync(string abbr1, string abbr2)
        {
            //This approach will put the calls in the Thread pool queue and honour the parallelism. 
            //Although ApplicationAccessor does not have asynchronous entry points and under the covers still blocks. 
            return await Task.Run(() => IsInterfaceActive(abbr1, abbr2));
        }
    }
}
