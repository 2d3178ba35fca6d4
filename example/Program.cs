/*
 * Turns the command-line arguments into an 8-bit image, each character's code becoming one pixel,
 * and lists each plate the reader reports in it.
 */
using System;
using cm;
using gx;

// Opens the reader, builds an 8-bit image with one row per argument, and prints every plate found.
class Program {
    static unsafe void Main(string[] args) {
        // Width is the longest argument, at least 1: for AB and XYZ it is 3, so the buffer holds 6
        // bytes and row AB ends in one zero pixel.
        int width = 1;
        foreach (string arg in args) width = Math.Max(width, arg.Length);
        byte[] pixels = new byte[width * args.Length];
        for (int y = 0; y < args.Length; y++)
            for (int x = 0; x < args[y].Length; x++) pixels[y * width + x] = (byte)args[y][x];
        using (cmAnpr anpr = new cmAnpr()) {
            fixed (byte* p = pixels) {
                _gxIMAGE image = new _gxIMAGE { pixels = p, width = width, height = args.Length, rowsize = width };
                for (bool found = anpr.FindFirst(&image); found; found = anpr.FindNext()) {
                    Console.WriteLine("{0}: characters {1}, tips {2}, confidence {3}, type {4}, color {5}, background {6}",
                        anpr.GetText(), anpr.GetNCharacters(), anpr.GetNTips(), anpr.GetConfidence(),
                        anpr.GetType(), anpr.GetColor(), anpr.GetBkColor());
                }
            }
        }
    }
}
