/*
 * Holds settings shared across the application as public static fields, which any code can
 * reassign and which keep one value for the whole process, together with enums for form modes,
 * sessions, paper sizes and searches, plus numeric and date format strings. Most values are set
 * inline. The string fields declared without a value stay null until some caller assigns them.
 * PDFInfo groups upload details as static members, so every part of the program reads and writes
 * the same single set of values.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Printing;
using System.Xml.Serialization;
using System.Reflection;
using System.Net.NetworkInformation;

namespace MINONO.Shared
{
    public class AppConstants    {

        /// <summary>
        /// Starts false; because it is static and not readonly, setting it anywhere changes it for
        /// every reader.
        /// </summary>
        public static bool gIsCitrix = false;

        /// <summary>
        /// These path and option strings have no initializer, so they are null until assigned and
        /// readers must allow for that.
        /// </summary>
        public static string gstrUpdateAlways;
        public static string gstrUplpdfUpdateAlways;
        public static string gDefaultUplPDFLocation;
        public static string gstrUplSrcUpdateAlways;
        public static string gDefaultUplSRCLocation;
        public static string gCOMMONDLG_PATH;
        public static string gEXCEL_PATH;


        /// <summary>
        /// Explicit values keep int casts stable: 0 is Portrait and 1 is Landscape.
        /// </summary>
        public enum PageOrientation
        {
            Portrait = 0,
            Landscape = 1
        }

        public enum UploadValues
        {
            /// <summary>
            /// Numbered 0 to 3; a zero-initialized UploadValues reads as ShowOnlyPDFandSRC.
            /// </summary>
            ShowOnlyPDFandSRC = 0, ShowOnlyPDF = 1, ShowOnlySRC = 2, ShowOnlyPDFDOCXLS = 3
        };

        /// <summary>
        /// Enum PaperSizes
        /// </summary>
        public enum PaperSizes
        {
            /// <summary>
            /// Only this member has an explicit value; the rest count up from it, so A4 is 8, and
            /// inserting a member shifts every later value.
            /// </summary>
            SizeDefault = 0,
            MinonoLabel,
            BoxLabel,
            ReelLabel,
            Size4x6,
            Size3_5x2,
            USER,
            Letter,
            A4        
        }

        // Colores de Basicos (aplicables para Grids y Forms
        public static Color ColorHotKey = Color.Yellow;
        /// <summary>
        /// These colors are static and writable, so reassigning one affects every grid and form
        /// that reads it afterwards.
        /// </summary>
        public static Color ColorInstantUpdate = Color.Pink;
        public static Color ColorSaveKey = Color.DarkOrange;
        public static Color ColorRefreshKey = Color.DarkOrange;
        public static Color ColorFieldDifference = Color.DarkOrange;
        // Colores de Columnas de Grid (aplciables para Grids)
        public static Color ColorGridColumnEditatble = Color.LightGreen;
        public static Color ColorGridColumnOnlyUpdatable = Color.LightBlue;
        /// <summary>
        /// Takes the system Control color instead of a fixed RGB value.
        /// </summary>
        public static Color ColorGridColumnNoColor = Color.FromKnownColor(KnownColor.Control);
        public static Color ColorGridColumnReadOnly = Color.Lavender;
        public static Color ColorButtonLink = Color.LightBlue;
        public static Color ColorDefault = Color.Transparent;
        public static Color ColorHasElements = Color.Orange;

        public enum LabelSource
        {
            /// <summary>
            /// Implicit values: ContinuosRoll is 0 and Avery5164 is 1.
            /// </summary>
            ContinuosRoll,
            Avery5164
        };

    /// <summary>
    /// Every member is static, so an instance of this struct holds no data; values set for one
    /// upload persist until something overwrites them.
    /// </summary>
    public struct PDFInfo
    {
        public static string Module;
        public static string Type;
        public static string IdSource;
        public static string IdFile;
        /// <summary>
        /// Without an assignment this reads as ShowOnlyPDFandSRC, the zero value.
        /// </summary>
        public static UploadValues UploadType;
        public static string Loaded;
        public static string OnlyCOpyTemp;
        public static string Comment;
        public static string ShowComments;
        public static string InclPDFAsSrc;
        public static string CveDib;
        public static string CVEITEM;
        public static string Parameter1;
        public static string Parameter2;
        public static string Parameter3;
        public static string Parameter4;
        public static string Parameter5;
        public static string Parameter6;
        public static string Parameter7;
        public static string Parameter8;
        public static string Parameter9;
        public static string Parameter10;
        public static string Parameter11;
        public static string Parameter12;
        public static string Parameter13;
    }

        public enum ActionWaiting
        {
            Running = 0,
            Saving = 1
        }

        /// <summary>
        /// Limits for fpn parameters.
        /// </summary>
        public static int FPN_SIZE_MIN = 4;
        /// <summary>
        /// Paired with FPN_SIZE_MIN, this gives the range 4 to 12.
        /// </summary>
        public static int FPN_SIZE_MAX = 12;

        /// <summary>
        /// Max. value allowed in gross for reel.
        /// </summary>
        public static int MAX_GROSS_WEIGHT = 1000000;

        public enum SessionType
        {
            /// <summary>
            /// Values fixed explicitly: XCITRIX 0, CITRIX 1, LOCAL 2.
            /// </summary>
            XCITRIX = 0,
            CITRIX = 1,
            LOCAL = 2
        }

        public enum FormMode
        {
            /// <summary>
            /// None is 0 and the rest follow in order, so View is 1 and Out is 8.
            /// </summary>
            None = 0, View, Add, Modify, Delete, Approve, Post, Close, Out
        }

        public static int MinGridColWidthFPN = 90;

        

        /// <summary>
        /// Constants for string formats.
        /// </summary>
        public static string NumFormatTwoDecAndCommas = "#,##0.00";
        public static string NumFormatFourDecAndCommas = "#,##0.0000";
        public static string NumFormatNoDecButCommas = "#,##0";
        public static string NumFormatOneDecAndCommas = "#,##0.0";
        /// <summary>
        /// A comma directly before the decimal point divides by 1000, so 12345.6 formats as "12.3";
        /// NumFormatOneDecK does the same without group separators.
        /// </summary>
        public static string NumFormatOneDecButCommasK = "#,##0,.0";
        public static string NumFormatOneDecK = "#0,.0";
        /// <summary>
        /// Standard fixed-point format with no group separators, so 1234.56 gives "1234.6".
        /// </summary>
        public static string NumFormatOneDec = "F1";
        public static string NumFormatTwoDec = "F2";
        public static string NumFormatFourDec = "F4";
        public static string NumFormatNoDec = "#0";
        /// <summary>
        /// The trailing comma divides by 1000 before rounding, so 1234567 formats as "1,235".
        /// </summary>
        public static string NumFormatNoDecButButCommasK = "#,##0,";

        /// <summary>
        /// MMM gives the culture's abbreviated month name, and each "/" becomes the culture's date
        /// separator.
        /// </summary>
        public static string DateFormatMonthName = "MMM/dd/yyyy";

        /// <summary>
        /// Default dummy numeric folio.
        /// </summary>

        public static string DefaultDummyNumericFolio = "999999";

        /// <summary>
        /// Default height and width for forms.
        /// </summary>

        public static int MAX_WIDTH_WINDOW_SPECIAL = 1243;
        /// <summary>
        /// A larger size limit than MAX_WIDTH_WINDOW and MAX_HEIGHT_WINDOW.
        /// </summary>
        public static int MAX_HEIGHT_WINDOW_SPECIAL = 800;


        public static int MAX_WIDTH_WINDOW = 1000;
        public static int MAX_HEIGHT_WINDOW = 700;
        public static int MIN_WIDTH_WINDOW = 715;
        /// <summary>
        /// Equal to MAX_HEIGHT_WINDOW, so used as bounds these two allow only a height of 700.
        /// </summary>
        public static int MIN_HEIGHT_WINDOW = 700;

        public static int FPNMetalCont_WIDTH_WINDOW = 374;
        public static int FPNMetalCont_MIN_HEIGHT_WINDOW = 321;

        /// <summary>
        /// Global constants for combos.
        /// </summary>

        public static string strAllSelLongText = "ALL SELECTED";
        /// <summary>
        /// Short form of strAllSelLongText.
        /// </summary>
        public static string strAllSelShortText = "ALL";

        /// <summary>
        /// Implicit values run from Details at 0 to Report at 6.
        /// </summary>
        public enum SearchOption { Details, F2, FillCombo, Search, Existence, ExistenceAndData, Report}

        /// <summary>
        /// RecordStatus enum to manipulate diferent modes for a record.
        /// </summary>

        public enum RecordStatus { mNotChanged, mChangedNotReplicated, mChangedAndReplicated }        
    }
}
