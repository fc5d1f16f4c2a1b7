/*
 * Checks the console output of SendMeteringTail for a title full of spaces and punctuation. "My
 * F/X (Report), 1.0%" becomes NavPane_MyFXReport10, keeping only the letters and digits, and the
 * action adds _dragDropIcon or nothing.
 */
using System;
using System.IO;
using ElriVel;
using Xunit;

namespace Tests
{
    public class MeteringUtilTests
    {
        [Theory]
        [InlineData(MeteringUtil.MeteringAction.DragDropIcon, "metering: NavPane_MyFXReport10_dragDropIcon")]
        [InlineData(MeteringUtil.MeteringAction.None, "metering: NavPane_MyFXReport10")]
        public void SendMeteringTail_StripsTheTitle_AndAddsTheActionSuffix(MeteringUtil.MeteringAction action, string expected)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                MeteringUtil.SendMeteringTail("My F/X (Report), 1.0%", action);
            }
            finally
            {
                // Console output is process-wide, so it is restored even when the call throws.
                Console.SetOut(console);
            }
            // Trim drops the line break that WriteLine adds.
            Assert.Equal(expected, output.ToString().Trim());
        }
    }
}
