// Plain stand-in for the Microsoft.Office.Interop.Word interop assembly: Word is a host program that
// isn't rebuilt. Only the members that frmMain calls; the program reaches Word through COM, which
// Mono lacks, so at run time the help link ends in its own message before these are used.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
  public class Application
  {
    public bool Visible { get; set; }
    public Documents Documents { get; } = new Documents();
  }

  public class Documents
  {
    public Document Open(ref object FileName, ref object Option2, ref object Option3,
      ref object Option4, ref object Option5, ref object Option6, ref object Option7,
      ref object Option8, ref object Option9, ref object Option10, ref object Option11,
      ref object ReadOnly, ref object Option13, ref object Option14, ref object Option15,
      ref object Option16) {
      return new Document();
    }
  }

  public class Document
  {
    public List<Bookmark> Bookmarks { get; } = new List<Bookmark>();

    public void Activate() {
    }
  }

  public class Bookmark
  {
    public string Name { get; set; }

    public void Select() {
    }
  }
}
