/*
 * Runs an action against Excel: directly on an application set through the write-only property,
 * otherwise on an instance rented by cookie from RunningTableUtil.
 */
using System;
using Bloomberg.Util;
using MSExcel = Microsoft.Office.Interop.Excel;

namespace GarneLix.Excel
{
    public class HostExcelApp
    {
        private static MSExcel.Application _application = null;

        public static MSExcel.Application Application
        {
            set { _application = value; }
        }

        public static void RentExcelInstance(string cookie, Action<MSExcel.Application> action)
        {
            if (_application == null)
            {
                RunningTableUtil.RentExcelInstance(cookie, action);
            }
            else
                action.Invoke(_application);
        }
    }
}
