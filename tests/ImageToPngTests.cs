/*
 * Runs ImageToPng on a minimal DXF file. The stub's licence check always refuses, so the test
 * expects the Failed exit code and no drawing.png.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class ImageToPngTests
    {
        [Fact]
        public void RefusedLicenceExitsMinusOneAndWritesNoPng()
        {
            using ProgramRun program = new ProgramRun("003_ImageToPng", "ImageToPng");
            string drawing = Path.Combine(program.Folder, "drawing.dxf");
            File.WriteAllLines(drawing, new[] { "0", "SECTION", "2", "ENTITIES", "0", "ENDSEC", "0", "EOF" });
            Assert.Equal(ProgramRun.Failed, program.Start(Path.GetTempPath(), drawing));
            Assert.False(File.Exists(Path.Combine(program.Folder, "drawing.png")));
        }
    }
}
