/*
 * Reads and writes custom labels by key through a repository resolved from the Unity container at
 * construction. Each synchronous repository call runs on a thread-pool task so that callers can
 * await it.
 */
using Microsoft.Practices.Unity;
using Sage.CRE300.AccountingCore.Repositories;
using System.Threading.Tasks;

namespace Sage.CRE300.SetupInfrastructure.Services
{
    public class CustomLabelsService : ICustomLabelsService
    {
        private readonly ICustomLabelsRepository repository;

        public CustomLabelsService(IUnityContainer container)
        {
            repository = container.Resolve<ICustomLabelsRepository>();
        }

        public async Task<string> GetCustomLabelAsync(string key)
        {
            return await Task.Run(() =>
            {
                return repository.GetLabel(key);
            });
        }

        public async Task SetCustomLabelAsync(string key, string value)
        {
            await Task.Run(() =>
            {
                repository.SetLabel(key, value);
            });
        }
    }
}
