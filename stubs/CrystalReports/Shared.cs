// Stand-in for Crystal Reports' CrystalDecisions.Shared: only the members the project calls.
namespace CrystalDecisions.Shared
{
    public enum ExportDestinationType { NoDestination, DiskFile }

    public enum ExportFormatType { NoFormat, PortableDocFormat, Excel, WordForWindows }

    public enum PaperOrientation { DefaultPaperOrientation, Portrait, Landscape }

    /// <summary>Paper sizes by the printer's raw kind; custom kinds are cast from PaperSize.RawKind.</summary>
    public enum PaperSize { DefaultPaperSize = 0, PaperLetter = 1, PaperA4 = 9 }

    public interface IFormatOptions { }

    public interface IDestinationOptions { }

    public class ExcelFormatOptions : IFormatOptions
    {
        public bool ExcelUseConstantColumnWidth { get; set; }
    }

    public class DiskFileDestinationOptions : IDestinationOptions
    {
        public string DiskFileName { get; set; }
    }

    public class ExportOptions
    {
        public ExportDestinationType ExportDestinationType { get; set; }
        public ExportFormatType ExportFormatType { get; set; }
        public IFormatOptions FormatOptions { get; set; }
        public IDestinationOptions DestinationOptions { get; set; }
    }
}
