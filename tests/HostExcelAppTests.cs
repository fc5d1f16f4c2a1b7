/*
 * Checks that HostExcelApp.RentExcelInstance hands its action the Application set on HostExcelApp
 * when one is set. Once that property is null again, the action gets a different, rented instance.
 */
using GarneLix.Excel;
using Xunit;
using MSExcel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    public class HostExcelAppTests
    {
        private class InjectedExcel : MSExcel.Application
        {
        }

        [Fact]
        public void RentExcelInstance_UsesTheInjectedApplication_ElseRentsTheRunningOne()
        {
            InjectedExcel injected = new InjectedExcel();
            MSExcel.Application handed = null;
            HostExcelApp.Application = injected;
            try
            {
                HostExcelApp.RentExcelInstance("cookie", application => handed = application);
                Assert.Same(injected, handed);
            }
            finally
            {
                // Application is static, so it is reset in finally to keep the injected instance
                // from reaching other tests.
                HostExcelApp.Application = null;
            }

            handed = null;
            HostExcelApp.RentExcelInstance("cookie", application => handed = application);
            Assert.NotNull(handed);
            Assert.NotSame(injected, handed);
        }
    }
}
