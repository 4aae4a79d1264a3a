/*
 * Writes log lines to Trace, each prefixed by a severity label; exception entries add the
 * exception's message and, on request, its stack trace.
 */
using System;
using System.Diagnostics;

namespace Lornevia.CommonAndInterfaces.Utility.Logging
{
    public static class MsgLog
    {
        public static void LogExMessage(string message, Exception ex, MessageType type, bool withStackTrace)
        {
            // The exception must be non-null, since its Message is read unconditionally.
            Trace.WriteLine(type + ": " + message + ": " + ex.Message + (withStackTrace ? " " + ex.StackTrace : ""));
        }

        public static void LogDebugMessage(string message)
        {
            Trace.WriteLine(MessageType.DEBUG + ": " + message);
        }
    }
}
