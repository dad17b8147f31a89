// Stand-in for the installation records of the accounting program and its application interfaces,
// which cannot be had here. The installed applications are the comma-separated abbreviations in
// the environment variable SETUP_INSTALLED_APPLICATIONS; the active interfaces are the pairs in
// SETUP_ACTIVE_INTERFACES, such as JC:GL,AP:GL.
using System;
using System.Linq;

namespace Sage.STO.ApplicationAccessor
{
    public static class ApplicationAccessor
    {
        public static bool IsApplicationInstalled(string abbr)
        {
            if (abbr == null)
            {
                throw new ArgumentNullException("abbr");
            }

            return InstalledEntries("SETUP_INSTALLED_APPLICATIONS").Contains(abbr, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The installation kept here has no separate data-manager record, so the check is the
        /// install check.
        /// </summary>
        public static bool IsApplicationInstalledWithDMCheck(string abbr)
        {
            return IsApplicationInstalled(abbr);
        }

        internal static string[] InstalledEntries(string variable)
        {
            return (Environment.GetEnvironmentVariable(variable) ?? string.Empty)
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }
    }
}

namespace Sage.Business.CRE
{
    using Sage.STO.ApplicationAccessor;

    /// <summary>
    /// An active interface between two applications.
    /// </summary>
    public interface IAppInterface
    {
    }

    public class AppInterfaceServices
    {
        /// <summary>
        /// True when the interface from the first application to the second is active; the
        /// interface is handed out then, else null.
        /// </summary>
        public bool GetActiveInterfaceInfo(string abbr1, string abbr2, out IAppInterface appInterface)
        {
            bool active = ApplicationAccessor.InstalledEntries("SETUP_ACTIVE_INTERFACES")
                .Contains(abbr1 + ":" + abbr2, StringComparer.OrdinalIgnoreCase);
            appInterface = active ? new ActiveInterface() : null;
            return active;
        }

        private sealed class ActiveInterface : IAppInterface
        {
        }
    }

    public enum DateFormat
    {
        MonthDayYear = 1,
        MonthDay = 2,
        MonthYear = 3
    }

    public enum PhoneFormat
    {
        SevenDigtDash = 1,
        TenDigitDash = 2,
        TenDigtParens = 3
    }
}
