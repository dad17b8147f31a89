using System;
using System.Threading.Tasks;
using Microsoft.Practices.Unity;
using Sage.CRE300.AccountingCore.Repositories;
using Sage.CRE300.SetupInfrastructure.Services;
using Stubs;
using Xunit;

namespace Sage.CRE300.SetupInfrastructure.Tests
{
    public class ServicesTests
    {
        [Fact]
        public async Task CustomLabelsService_ReadsBackALabelItSet()
        {
            var container = new UnityContainer();
            container.RegisterType<ICustomLabelsRepository, InMemoryCustomLabelsRepository>(new ContainerControlledLifetimeManager());
            ICustomLabelsService service = container.Resolve<CustomLabelsService>();

            await service.SetCustomLabelAsync("JOB", "Project");

            Assert.Equal("Project", await service.GetCustomLabelAsync("JOB"));
        }
    }
}
