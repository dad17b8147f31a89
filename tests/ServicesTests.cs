/*
 * Tests the custom label and installed-application services against the environment variables that
 * ApplicationAccessor reads. xUnit builds a new instance for each test, so the constructor gives
 * every test GL and AP installed and the interfaces JC:GL and AP:GL. Dispose clears both variables
 * after each test.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Practices.Unity;
using Sage.CRE300.AccountingCore.Repositories;
using Sage.CRE300.SetupInfrastructure.Services;
using Stubs;
using Xunit;

namespace Sage.CRE300.SetupInfrastructure.Tests
{
    public class ServicesTests : IDisposable
    {
        private readonly IInstalledApplicationsService installed = new InstalledApplicationsService();

        public ServicesTests()
        {
            // The space after the comma is removed when entries are split, so "AP" still matches.
            Environment.SetEnvironmentVariable("SETUP_INSTALLED_APPLICATIONS", "GL, AP");
            Environment.SetEnvironmentVariable("SETUP_ACTIVE_INTERFACES", "JC:GL,AP:GL");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SETUP_INSTALLED_APPLICATIONS", null);
            Environment.SetEnvironmentVariable("SETUP_ACTIVE_INTERFACES", null);
        }

        [Fact]
        public async Task CustomLabelsService_ReadsBackALabelItSet()
        {
            var container = new UnityContainer();
            // The container-controlled lifetime keeps one repository instance, so the label set
            // and the label read go through the same dictionary.
            container.RegisterType<ICustomLabelsRepository, InMemoryCustomLabelsRepository>(new ContainerControlledLifetimeManager());
            // Unity builds the concrete service without a registration of its own.
            ICustomLabelsService service = container.Resolve<CustomLabelsService>();

            await service.SetCustomLabelAsync("JOB", "Project");

            Assert.Equal("Project", await service.GetCustomLabelAsync("JOB"));
        }

        [Fact]
        public async Task InstalledApplications_FollowTheInstallation()
        {
            Assert.True(this.installed.IsApplicationInstalled("AP"));
            Assert.True(this.installed.IsApplicationInstalledWithDMCheck("GL"));
            Assert.False(this.installed.IsApplicationInstalled("JC"));
            Assert.True(await this.installed.IsApplicationInstalledAsync("GL"));
            Assert.False(await this.installed.IsApplicationInstalledAsync("PR"));
        }

        /// <summary>
        /// ApplicationAccessor throws on a null abbreviation, yet every service method must answer
        /// false for null or empty.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public async Task InstalledApplications_EmptyAbbreviationAnswersFalse(string abbr)
        {
            Assert.False(this.installed.IsApplicationInstalled(abbr));
            Assert.False(this.installed.IsApplicationInstalledWithDMCheck(abbr));
            Assert.False(await this.installed.IsApplicationInstalledAsync(abbr));
        }

        [Fact]
        public async Task Interfaces_FollowTheActiveInterfaces()
        {
            Assert.True(this.installed.IsInterfaceActive("JC", "GL"));
            // Pairs are matched as from:to, so GL:JC is not active though JC:GL is.
            Assert.False(this.installed.IsInterfaceActive("GL", "JC"));
            Assert.True(await this.installed.IsInterfaceActiveAsync("AP", "GL"));
            Assert.False(await this.installed.IsInterfaceActiveAsync("AR", "GL"));
        }
    }
}
