/*
 * Starts playsound from the temp folder and expects it to report playing completehint.wav from its
 * own folder.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class PlaysoundTests
    {
        [Fact]
        public void PlaysTheHintBesideItselfFromAnotherWorkingDirectory()
        {
            using ProgramRun program = new ProgramRun("002_playsound", "playsound");
            Assert.Equal(0, program.Start(Path.GetTempPath()));
            Assert.Contains("played " + Path.Combine(program.Folder, "completehint.wav"), program.Error);
        }
    }
}
