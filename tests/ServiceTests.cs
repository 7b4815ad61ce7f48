/*
 * Tests the service's next-run calculation and its job loading through reflection on ServiceBakBD.
 * NextSlot calls the private static GetTimpPanaLaBackup with a weekday mask and a time of day. It
 * reads the computed moment from the out argument, which Invoke writes back into the args array.
 * Bit maps a DayOfWeek to the mask bit built from DaySchedule.Monday, so masks can be formed for
 * days relative to today.
 */
using System;
using System.IO;
using System.Reflection;
using BakUtils;
using BackupBD;
using Xunit;

namespace BackEnd.Tests
{
    public class ServiceTests
    {
        static readonly MethodInfo getSlot = typeof(ServiceBakBD).GetMethod("GetTimpPanaLaBackup", BindingFlags.NonPublic | BindingFlags.Static);

        static DateTime NextSlot(int schedule, int hour, int minute)
        {
            // The null holds the out parameter's slot; after Invoke, args[2] holds the value the
            // method produced.
            object[] args = { schedule, new DateTime(2000, 1, 1, hour, minute, 0), null };
            Assert.True((bool)getSlot.Invoke(null, args));
            return (DateTime)args[2];
        }

        static int Bit(DayOfWeek d)
        {
            // Shifts so that Monday is the lowest bit. Monday (1) gives (1+6)%7 = 0, Wednesday (3)
            // gives 2, and Sunday (0) gives 6.
            return (int)DaySchedule.Monday << (((int)d + 6) % 7);
        }

        [Fact]
        public void NextSlotIsTodayNextTickedDayOrNextWeek()
        {
            // Expected slots are built from today's date because the method works from the current
            // day.
            DateTime today = DateTime.Today;
            int todayBit = Bit(today.DayOfWeek);
            int inTwoDaysBit = Bit(today.AddDays(2).DayOfWeek);

            // Still ahead today.
            Assert.Equal(today.AddHours(23).AddMinutes(59), NextSlot(todayBit | inTwoDaysBit, 23, 59));
            // Passed today: the next ticked day.
            Assert.Equal(today.AddDays(2), NextSlot(todayBit | inTwoDaysBit, 0, 0));
            // Passed today and only today ticked: the same weekday next week.
            Assert.Equal(today.AddDays(7), NextSlot(todayBit, 0, 0));
            // No weekday ticked: no slot, the worker asks again a minute later.
            Assert.False((bool)getSlot.Invoke(null, new object[] { 0, today, null }));
        }

        [Fact]
        public void JobsFileWithNoJobsStartsNoWorker()
        {
            string dir = TestEnv.NewFolder();
            // A jobs file whose root element holds no jobs is written to the new current folder,
            // which LoadJobs reads.
            File.WriteAllText(Path.Combine(dir, "BackupJobs.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<JobElement />");
            Directory.SetCurrentDirectory(dir);
            ServiceBakBD service = new ServiceBakBD();
            CfgTests.Call(service, "LoadJobs");
            Assert.Empty(CfgTests.Get<System.Collections.Generic.List<System.Threading.Thread>>(service, "listThreads"));
        }
    }
}
