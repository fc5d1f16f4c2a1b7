/*
 * Sends each command-line argument as an autocomplete query and prints its suggestions, or its
 * error, under it. Both handlers set one shared AutoResetEvent, and the loop waits on it after
 * each SendNewQuery. That keeps each answer, which may arrive on another thread, under its own
 * heading before the next query goes out.
 */
using System;
using System.Threading;
using ElriVel;

namespace Example
{
    /// <summary>
    /// Prints the security suggestions for each command-line argument.
    /// </summary>
    internal class Program
    {
        private static void Main(string[] args)
        {
            // An AutoResetEvent resets itself once it releases a WaitOne, so each query's wait
            // needs a new Set from one of the handlers.
            using (AutoResetEvent answered = new AutoResetEvent(false))
            using (AutoCompleteBasv autoComplete = new AutoCompleteBasv())
            {
                autoComplete.AutoCompleteResultsEventHandler += results =>
                {
                    foreach (string result in results)
                        Console.WriteLine("  " + result);
                    answered.Set();
                };
                autoComplete.AutoCompleteErrorEventHandler += error =>
                {
                    Console.WriteLine("  error: " + error);
                    answered.Set();
                };

                foreach (string security in args)
                {
                    Console.WriteLine(security + ":");
                    autoComplete.SendNewQuery(security);
                    // There is no timeout here, so the loop moves on only after the results
                    // handler or the error handler has run.
                    answered.WaitOne();
                }
            }
        }
    }
}
