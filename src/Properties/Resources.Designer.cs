using System.Globalization;
using System.Resources;

namespace Sage.CRE300.SetupInfrastructure.Properties
{
    /// <summary>
    /// The strings of Resources.resx, looked up in the current UI culture.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("Sage.CRE300.SetupInfrastructure.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string ConfirmCloseHeader
        {
            get { return ResourceManager.GetString("ConfirmCloseHeader", Culture); }
        }

        internal static string ConfirmCloseMessage
        {
            get { return ResourceManager.GetString("ConfirmCloseMessage", Culture); }
        }

        internal static string IDS_CUSTOMDATE_TOOLTIP
        {
            get { return ResourceManager.GetString("IDS_CUSTOMDATE_TOOLTIP", Culture); }
        }

        internal static string IDS_CUSTOMPHONE_TOOLTIP
        {
            get { return ResourceManager.GetString("IDS_CUSTOMPHONE_TOOLTIP", Culture); }
        }

        internal static string IDS_CUSTOMTIME_TOOLTIP
        {
            get { return ResourceManager.GetString("IDS_CUSTOMTIME_TOOLTIP", Culture); }
        }

        internal static string IDS_INVALID_SOCIAL
        {
            get { return ResourceManager.GetString("IDS_INVALID_SOCIAL", Culture); }
        }

        internal static string IDS_INVALID_TIME
        {
            get { return ResourceManager.GetString("IDS_INVALID_TIME", Culture); }
        }

        internal static string IDS_NUMERICVALIDATION_FAILED
        {
            get { return ResourceManager.GetString("IDS_NUMERICVALIDATION_FAILED", Culture); }
        }

        internal static string IDS_REQUIREDENTRY
        {
            get { return ResourceManager.GetString("IDS_REQUIREDENTRY", Culture); }
        }

        internal static string IDS_VALIDATION_ZERONOTALLOWED
        {
            get { return ResourceManager.GetString("IDS_VALIDATION_ZERONOTALLOWED", Culture); }
        }
    }
}
