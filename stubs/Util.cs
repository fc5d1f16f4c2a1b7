// Stand-ins for the maker's shared utilities that the pane code calls: request ids, the build's
// language, the settings wrapper, the host's native help call and the renting of the running Excel.
using System;
using MSExcel = Microsoft.Office.Interop.Excel;

namespace Bloomberg.OfficeTools.DataModel
{
    /// <summary>
    /// Id of one request: each instance is a new id, told apart from the others by reference.
    /// </summary>
    public sealed class UniqueId
    {
    }
}

namespace Bloomberg.Util
{
    public static class BuildInfoResources
    {
        // English.
        public const int LanguageId = 0;
    }

    /// <summary>
    /// The stand-in always keeps the application's own config, the only case that is asked for
    /// (a null file).
    /// </summary>
    public sealed class AppSettingsWrapper : IDisposable
    {
        public static AppSettingsWrapper Set(string configFile)
        {
            return new AppSettingsWrapper();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The add-in host's native help call; the stand-in writes the topic to the console.
    /// </summary>
    public static class BofaddinImports
    {
        public static void OFCUI_ShowHelp(string topic)
        {
            Console.WriteLine("help: " + topic);
        }
    }

    /// <summary>
    /// Renting the Excel registered under a cookie in the system's table of running objects; this
    /// machine has neither, so the stand-in hands out its one Excel stand-in.
    /// </summary>
    public static class RunningTableUtil
    {
        private static readonly MSExcel.Application _runningExcel = new RunningExcel();

        public static void RentExcelInstance(string cookie, Action<MSExcel.Application> action)
        {
            action(_runningExcel);
        }

        private class RunningExcel : MSExcel.Application
        {
        }
    }
}

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Stand-in for Excel's interop Application; nothing calls its members.
    /// </summary>
    public interface Application
    {
    }
}
