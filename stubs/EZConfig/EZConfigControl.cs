// Stand-in for the barcode control of the HHP.DataCollection.EZConfig library, which can't be had:
// only the members that the forms call. The Aztec symbols are drawn by the ZXing.Net package.
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ZXing;
using ZXing.Aztec;

namespace HHP.DataCollection.EZConfig
{
  /// <summary>
  /// Holds the payload and writes it as one or more Aztec symbols, numbered from 1.
  /// </summary>
  public class EZConfigControl : Control
  {
    /// <summary>
    /// The most characters put in one symbol; a longer payload is split over several symbols.
    /// </summary>
    private const int MAX_SYMBOL_CHARS = 1000;
    private const int SYMBOL_SIZE = 400;

    public string RawData { get; set; } = "";
    public BCE_AztecParams AztecParams { get; set; }
    public int ActiveBarcode { get; set; } = 1;

    public int NumberOfBarcodes {
      get { return (RawData.Length + MAX_SYMBOL_CHARS - 1) / MAX_SYMBOL_CHARS; }
    }

    /// <summary>
    /// Writes the active barcode's part of the payload to a PNG file.
    /// </summary>
    public void SavePng(string path) {
      if (ActiveBarcode < 1 || ActiveBarcode > NumberOfBarcodes) {
	throw new EZConfigException("No barcode " + ActiveBarcode + " in the payload", 1);
      }
      int start = (ActiveBarcode - 1) * MAX_SYMBOL_CHARS;
      BarcodeWriter writer = new BarcodeWriter();
      writer.Format = BarcodeFormat.AZTEC;
      writer.Options = new AztecEncodingOptions { Width = SYMBOL_SIZE, Height = SYMBOL_SIZE, Margin = 2 };
      using (var bitmap = writer.Write(RawData.Substring(start, Math.Min(MAX_SYMBOL_CHARS, RawData.Length - start)))) {
	bitmap.Save(path, ImageFormat.Png);
      }
    }
  }

  /// <summary>
  /// The maker's Aztec settings; the stand-in keeps ZXing.Net's own Aztec defaults.
  /// </summary>
  public class BCE_AztecParams
  {
    public BCE_AztecParams(int param1, int param2, int param3, int param4) {
    }
  }

  public class EZConfigException : Exception
  {
    public int ErrNum { get; private set; }

    public EZConfigException(string message, int errNum) : base(message) {
      ErrNum = errNum;
    }
  }
}
