// Stand-in for the CAD library that ImageToPng converts with; that renderer is not rebuilt here.
// The licence check always refuses. Image.Save writes a blank page of the asked size as a PNG.
using System;
using System.IO;
using Aspose.CAD.ImageOptions;
using StbImageWriteSharp;

namespace Aspose.CAD
{
    public class License
    {
        public void SetLicense(Stream licenseStream)
        {
            throw new InvalidOperationException("The licence is not valid.");
        }
    }

    public class Image : IDisposable
    {
        private Image()
        {
        }

        public static Image Load(string filePath)
        {
            using (File.OpenRead(filePath))
            {
            }
            return new Image();
        }

        public void Save(string filePath, PngOptions options)
        {
            int width = (int)options.VectorRasterizationOptions.PageWidth;
            int height = (int)options.VectorRasterizationOptions.PageHeight;
            byte[] blankPage = new byte[width * height * 3];
            Array.Fill(blankPage, (byte)255);
            using (FileStream output = File.Create(filePath))
            {
                new ImageWriter().WritePng(blankPage, width, height, ColorComponents.RedGreenBlue, output);
            }
        }

        // Load holds no file open, so there is nothing to release.
        public void Dispose()
        {
        }
    }
}

namespace Aspose.CAD.ImageOptions
{
    public class CadRasterizationOptions
    {
        public float PageWidth { get; set; }
        public float PageHeight { get; set; }
        public bool AutomaticLayoutsScaling { get; set; }
        public bool NoScaling { get; set; }
    }

    public class PngOptions
    {
        public CadRasterizationOptions VectorRasterizationOptions { get; set; }
    }
}
