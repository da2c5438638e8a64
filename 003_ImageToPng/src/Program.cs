/*
 * Passes the first argument to CADConvert.StartConvert; no argument throws.
 */
using System;

namespace ImageToPng
{
    class Program
    {
        static void Main(string[] args)
        {
            CADConvert cadConvert = new CADConvert();
            cadConvert.StartConvert(args[0]);
        }
    }
}
