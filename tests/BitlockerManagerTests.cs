/*
 * Runs BitlockerManager from a fresh temp copy for each test, with the WMI stub reading a volumes
 * file where C: is unlocked and E: locked. Each test reads the value left under [encryption] in
 * volumeencryption.ini beside the program. The tests expect command 1 to report the lock status, 2
 * to unlock by passphrase and 3 by numerical password. An unlock persists in the volumes file for
 * the rest of the test.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public sealed class BitlockerManagerTests : System.IDisposable
    {
        private readonly ProgramRun program = new ProgramRun("001_BitlockerManager", "BitlockerManager");

        private string Ini => Path.Combine(program.Folder, "volumeencryption.ini");

        public BitlockerManagerTests()
        {
            string volumes = Path.Combine(program.Folder, "volumes.txt");
            File.WriteAllText(volumes, "C: Unlocked system-pass 000000-000000\nE: Locked my-pass 111111-222222\n");
            program.StartInfo.Environment["ENCRYPTABLE_VOLUMES"] = volumes;
        }

        public void Dispose() => program.Dispose();

        /// <summary>Runs the program as its calling application does and reads the result it left.</summary>
        private string Result(params string[] args)
        {
            // The working directory is the temp folder, not the program's own, so the ini must be
            // written beside the program.
            Assert.Equal(0, program.Start(Path.GetTempPath(), args));
            string[] lines = File.ReadAllLines(Ini);
            Assert.Equal("[encryption]", lines[0]);
            Assert.StartsWith("value=", lines[1]);
            return lines[1].Substring("value=".Length);
        }

        [Fact]
        public void PassphraseUnlocksOnlyWithTheRightOne()
        {
            Assert.Equal("Locked", Result("1", "E:"));
            // A wrong passphrase yields the stub's nonzero failure code, and the next line checks
            // that E: stays locked.
            Assert.NotEqual("0", Result("2", "e:", "wrong-pass"));
            Assert.Equal("Locked", Result("1", "e:"));
            Assert.Equal("0", Result("2", "e:", "my-pass"));
            Assert.Equal("Unlocked", Result("1", "e:"));
        }

        [Fact]
        public void NumericalPasswordUnlocks()
        {
            Assert.Equal("0", Result("3", "e:", "111111-222222"));
            Assert.Equal("Unlocked", Result("1", "e:"));
        }

        [Fact]
        public void UnknownCommandReplacesTheValueAndKeepsTheOtherKeys()
        {
            File.WriteAllLines(Ini, new[] { "[other]", "value=kept", "[encryption]", "value=Locked", "size=1" });
            // Command 9 is unknown, so the value line is replaced in place while [other] and size
            // stay untouched.
            Assert.Equal(0, program.Start(program.Folder, "9", "e:"));
            Assert.Equal(new[] { "[other]", "value=kept", "[encryption]", "value=Unknown code", "size=1" }, File.ReadAllLines(Ini));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true, "1")]
        [InlineData(true, "2", "e:")]
        [InlineData(true, "1", "z:")]
        public void RunWithoutResultLeavesTheIniAsItWas(bool failed, params string[] args)
        {
            File.WriteAllLines(Ini, new[] { "[encryption]", "value=Locked" });
            // Missing arguments or a drive with no volume (z:) must end with the Failed code,
            // while no arguments at all exit 0. In both cases the ini is left unchanged.
            Assert.Equal(failed ? ProgramRun.Failed : 0, program.Start(program.Folder, args));
            Assert.Equal(new[] { "[encryption]", "value=Locked" }, File.ReadAllLines(Ini));
        }
    }
}
