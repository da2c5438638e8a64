using System.IO;
using Aspose.CAD;
using Aspose.CAD.ImageOptions;
using System;

namespace ImageToPng
{
    public class CADConvert
    {
        public void StartConvert(string filePath)
        {
            try
            {
                #region License
                // The license must be set before Image.Load so the conversion runs licensed.
                Aspose.CAD.License objLicense = new Aspose.CAD.License();
                MemoryStream asposeLicense = new MemoryStream(Convert.FromBase64String("BASE64_ENCODED_LICENSE_PLACEHOLDER"));
                objLicense.SetLicense(asposeLicense);
                #endregion
                // The PNG goes beside the input, replacing any existing file of that name.
                string directoryName = Path.GetDirectoryName(filePath);
                string filename = Path.GetFileNameWithoutExtension(filePath);
                string outputFilePath = Path.Combine(directoryName, filename + ".png");
                // Setting the RasterizationOptions to set the page size when converting the drawing to PNG
                CadRasterizationOptions rasterizationOptions = new CadRasterizationOptions();
                using Image originalImage = Image.Load(filePath);
                // The output is always a 1400 by 650 page; with NoScaling false and automatic
                // layout scaling on, the drawing is scaled to fit it.
                rasterizationOptions.PageWidth = 1400;
                rasterizationOptions.PageHeight = 650;
                rasterizationOptions.AutomaticLayoutsScaling = true;
                rasterizationOptions.NoScaling = false;
                PngOptions imageOptions = new PngOptions();
                imageOptions.VectorRasterizationOptions = rasterizationOptions; // - Optional, if vector image is source
                // Saving the vector file as PNG using specified options
                originalImage.Save(outputFilePath, imageOptions);
            }
            catch (Exception)
            {
                // Any failure in licensing, loading or saving ends the whole process with exit
                // code -1, so a caller sees no exception and no output file.
                Environment.Exit(-1);
            }
        }
    }
}
