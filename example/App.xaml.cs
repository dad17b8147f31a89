using System.Windows;
using Sage.CRE300.SetupInfrastructure.Setup;

namespace SetupExample
{
    public partial class App : Application
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
            // No host program: the window gets no end-task notifier.
            new SetupWindow(new VendorSetupViewModel(), null).Show();
        }
    }
}
