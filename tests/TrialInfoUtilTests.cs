/*
 * Tests the trial logic. The first GetTrailInfo call writes an encrypted start record and returns
 * 14. A start date 20 days back yields 0, and one 3 days ahead or a plaintext file yields -1. A
 * wrong serial leaves activation empty.
 */
using System;
using System.IO;
using SybeRex.OutlookPlugIn.PluginFramework;
using Xunit;

namespace SybeRex.OutlookPlugIn.Tests
{
    public class TrialInfoUtilTests
    {
        public TrialInfoUtilTests()
        {
            // xUnit builds a new instance per test, so every test starts with no trial file.
            File.Delete(TestEnvironment.TrialFile);
        }

        [Fact]
        public void FirstRunStartsFourteenDaysInAnEncryptedFileThatTheNextCallReads()
        {
            Assert.Equal(14, TrialInfoUtil.GetTrailInfo());

            // No plaintext marker in the raw file shows the record is encrypted.
            Assert.DoesNotContain("OLDate", File.ReadAllText(TestEnvironment.TrialFile));
            Assert.StartsWith("OLDate:", CrypHelper.DecryptTextFromFile(TestEnvironment.TrialFile));
            Assert.Equal(14, TrialInfoUtil.GetTrailInfo());
        }

        [Fact]
        public void TrialEndsAfterFourteenDaysAndRefusesAClockSetBack()
        {
            // Twenty days exceeds the fourteen-day window, leaving 0.
            CrypHelper.EncryptTextToFile(string.Format("OLDate:{0}#OLCount:1", DateTime.Now.AddDays(-20)), TestEnvironment.TrialFile);
            Assert.Equal(0, TrialInfoUtil.GetTrailInfo());

            // A start date three days ahead looks like a clock set back, so -1.
            CrypHelper.EncryptTextToFile(string.Format("OLDate:{0}#OLCount:1", DateTime.Now.AddDays(3)), TestEnvironment.TrialFile);
            Assert.Equal(-1, TrialInfoUtil.GetTrailInfo());
        }

        [Fact]
        public void ATrialFileNotWrittenByTheProductIsIllegal()
        {
            File.WriteAllText(TestEnvironment.TrialFile, "OLDate:2026-01-01#OLCount:1");
            Assert.Equal(-1, TrialInfoUtil.GetTrailInfo());
        }

        [Fact]
        public void AWrongSerialNeverActivates()
        {
            // True only reports that the call completed; the checks below show nothing was
            // activated.
            Assert.True(TrialInfoUtil.InsertActivatedInfo(new string('A', 32), "someone"));

            Assert.Equal(-1, TrialInfoUtil.GetTrailInfo());
            Assert.Equal(string.Empty, TrialInfoUtil.GetActivetedUName());
            Assert.Equal(string.Empty, TrialInfoUtil.GetActivetedInfo());
        }
    }
}
