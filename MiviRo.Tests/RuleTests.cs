/*
 * Each test starts Form1 on the shared Pack with chosen text swapped in, waits for a pass, and
 * checks how a box formats the answer. Read takes its arguments as old/new pairs, and the caller
 * must dispose the window it returns.
 */
using System;
using Xunit;

namespace MiviRo.Tests
{
    /// <summary>The rules that ShowSMBusData and the poll loop apply to what the battery answers.</summary>
    public class RuleTests
    {
        /// <summary>Starts Form1 on the example pack with these lines replaced and waits for a full pass.</summary>
        static MiviRoWindow Read(params string[] replace)
        {
            string pack = JobTests.Pack;
            // Arguments are consumed two at a time, so an odd count would index past the end.
            for (int i = 0; i < replace.Length; i += 2) pack = pack.Replace(replace[i], replace[i + 1]);
            MiviRoWindow w = new MiviRoWindow(pack);
            w.Show();
            // Box 2 and the last box, 21, both leaving N/A is taken as a completed pass.
            Assert.True(MiviRoWindow.WaitFor(() => w.Box(2) != "N/A" && w.Box(21) != "N/A"));
            return w;
        }

        [Fact]
        public void Temperature_MarksBelowZeroAndTenths()
        {
            using (MiviRoWindow w = Read("08 2982", "08 2700"))
            {
                // Replacing 2982 with 2700 gives a value below zero with tenths, shown as "-3.5
                // .".
                Assert.Equal("-3.5  .", w.Box(1));
                w.Plug(JobTests.Pack.Replace("08 2982", "08 2985"));
                // With 2985, the whole number 25 shows with no trailing mark.
                Assert.True(MiviRoWindow.WaitFor(() => w.Box(1) == "25"));
            }
        }

        [Fact]
        public void Current_ChargingIsPositive()
        {
            using (MiviRoWindow w = Read("0A -1250", "0A 1250"))
            {
                Assert.Equal("1250 mA", w.Box(3));
            }
        }

        [Fact]
        public void Capacity_InTenMilliwattHoursWhenBatteryModeBit15IsSet()
        {
            // 57344 is 24576 plus 32768, so only bit 15 changes. The three capacity boxes keep
            // their numbers but switch unit to 10mwh.
            using (MiviRoWindow w = Read("03 24576", "03 57344"))
            {
                Assert.Equal("4350 10mwh", w.Box(8));
                Assert.Equal("5000 10mwh", w.Box(9));
                Assert.Equal("5200 10mwh", w.Box(14));
            }
        }

        [Fact]
        public void Names_OtherNamesStayAndATooLongOneIsAnError()
        {
            // A changed device name is shown as given, while a 29-character chemistry string shows
            // Error.
            using (MiviRoWindow w = Read("Project-13583", "Pack-13583", "22 LION", "22 LITHIUM-ION-POLYMER-CELLS-XYZ"))
            {
                Assert.Equal("Pack-13583", w.Box(20));
                Assert.Equal("Error", w.Box(21));
            }
        }

        [Fact]
        public void UnansweredRegister_StaysNAAndTheLinkIsShownLost()
        {
            // Removing the text "0C 2" leaves one register unanswered.
            using (MiviRoWindow w = new MiviRoWindow(JobTests.Pack.Replace("0C 2", "")))
            {
                w.Show();
                Assert.True(MiviRoWindow.WaitFor(() => w.Box(3) == "-1250 mA"));
                // Box 3 fills first. Then the lost-link picture shows and box 3 clears.
                Assert.True(MiviRoWindow.WaitFor(() => w.Shows(3) && w.Box(3) == "N/A"));
                // Boxes 5 and 6 must stay N/A for all 4000 ms, so no value is shown for them once
                // the register goes unanswered.
                Assert.False(MiviRoWindow.WaitFor(() => w.Box(5) != "N/A" || w.Box(6) != "N/A", 4000));
            }
        }
    }
}
