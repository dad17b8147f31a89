// Stand-in for the accounting program's exception-handling and diagnostics libraries, which cannot
// be had here: data-access errors are reported through the given delegate, and messages go to
// System.Diagnostics.Trace.
using System;
using System.Data.Common;
using System.Diagnostics;
using Sage.Data.CRE;

namespace Sage.AOF
{
    public delegate void ReportError(string title, string message);

    public static class ReportErrorExceptionHandler
    {
        /// <summary>
        /// Reports a database exception, or one that wraps it, under the data-access policy and
        /// answers true; answers false for anything else.
        /// </summary>
        public static bool HandleException(Exception ex, string policy, string title, ReportError reportError)
        {
            if (policy != Constants.DataAccessExceptionHandler)
            {
                return false;
            }

            for (var inner = ex; inner != null; inner = inner.InnerException)
            {
                if (inner is DbException)
                {
                    reportError(title, inner.Message);
                    return true;
                }
            }

            return false;
        }
    }
}

namespace Sage.Data.CRE
{
    using Sage.AOF;

    public static class Constants
    {
        public const string DataAccessExceptionHandler = "DataAccessExceptionHandler";
    }

    public class PervasiveExceptionHandler
    {
        /// <summary>
        /// Reports an exception of the database provider, known by its namespace, and answers true;
        /// answers false for anything else. The provider is not here, so none occurs.
        /// </summary>
        public bool HandleException(Exception ex, string title, ReportError reportError)
        {
            string space = ex?.GetType().Namespace ?? string.Empty;
            if (!space.StartsWith("Pervasive.", StringComparison.Ordinal))
            {
                return false;
            }

            reportError(title, ex.Message);
            return true;
        }
    }
}

namespace Sage.Diagnostics
{
    public enum MessageType
    {
        Information,
        Warning,
        Error
    }

    public static class EventLogger
    {
        public static void WriteMessage(string source, string message, MessageType type)
        {
            Trace.WriteLine(type + ": " + message, source);
        }
    }

    public static class ErrorTrace
    {
        public static void WriteLine(object sender, string message)
        {
            Trace.WriteLine(message, sender?.GetType().FullName);
        }
    }
}
