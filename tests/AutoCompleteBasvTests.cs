/*
 * Checks the two ways an autocomplete query is answered: a prefix brings the matching securities
 * through the results event, and a null query brings the service's error text through the error
 * event. Each test waits up to five seconds on a ManualResetEvent that its handler sets.
 */
using System.Threading;
using ElriVel;
using Xunit;

namespace Tests
{
    public class AutoCompleteBasvTests
    {
        [Fact]
        public void SendNewQuery_BringsTheMatchingSuggestions()
        {
            string[] suggestions = null;
            using (ManualResetEvent answered = new ManualResetEvent(false))
            using (AutoCompleteBasv autoComplete = new AutoCompleteBasv())
            {
                autoComplete.AutoCompleteResultsEventHandler += results => { suggestions = results; answered.Set(); };
                autoComplete.SendNewQuery("ib");
                Assert.True(answered.WaitOne(5000));
            }
            // Matching ignores case and keeps list order, so "ib" brings all three securities that
            // start with IB and none of the rest.
            Assert.Equal(new[] { "IBM US Equity", "IBKR US Equity", "IBE SM Equity" }, suggestions);
        }

        [Fact]
        public void SendNewQuery_WithNoText_BringsTheServiceError()
        {
            string message = null;
            using (ManualResetEvent answered = new ManualResetEvent(false))
            using (AutoCompleteBasv autoComplete = new AutoCompleteBasv())
            {
                autoComplete.AutoCompleteErrorEventHandler += error => { message = error; answered.Set(); };
                autoComplete.SendNewQuery(null);
                Assert.True(answered.WaitOne(5000));
            }
            // This is the exact ArgumentException message that the autocsvc answer throws for a
            // query with no text.
            Assert.Equal("autocsvc: the query has no text", message);
        }
    }
}
