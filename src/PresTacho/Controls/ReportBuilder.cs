/*
 * Builds a PDF report from a TachoReading with MigraDoc and PdfSharpCore and saves it to a file.
 * GeneratePdf is the entry point. It creates a fresh document and a single section, then fills
 * them through the private helpers in a fixed order. The styles are added first, because
 * GetLineCount and AddFooter read them back from document.Styles. SetupPage runs next, because it
 * computes contentSize, which the header, the tables and the line measurement all size themselves
 * from. The static constructor installs the font resolver and image source that PdfSharpCore needs
 * before any rendering happens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using App.Strings2;

namespace PresTacho.Controls
{
    class ReportBuilder
    {
        /// <summary>
        /// Built in the static constructor by repeating a table string 60 times; the footer prints
        /// it as the space for a signature.
        /// </summary>
        private static readonly string SignatureLine;
        /// <summary>
        /// Space in points left after body paragraphs and after the last row of each content table.
        /// </summary>
        private static readonly double SpaceAfterPoints;
        private static readonly MigraDocCore.DocumentObjectModel.Unit BaseFontSize;
        /// <summary>
        /// Format string shared by every date and time value the report prints.
        /// </summary>
        private static readonly string DateTimeFormat;

        /// <summary>
        /// Replaced on every GeneratePdf call and null until the first one.
        /// </summary>
        private MigraDocCore.DocumentObjectModel.Document document;
        private readonly TachoReading reading;
        private readonly System.Resources.ResourceManager resources;
        /// <summary>
        /// The only section; header, footer and all content are added to it.
        /// </summary>
        private MigraDocCore.DocumentObjectModel.Section section;
        /// <summary>
        /// Printable width and height in points inside the margins, set by SetupPage and read by
        /// the layout helpers.
        /// </summary>
        private PdfSharpCore.Drawing.XSize contentSize;

        /// <summary>
        /// The font resolver and image source are process-wide PdfSharpCore and MigraDoc settings,
        /// so they are set once here rather than per report.
        /// </summary>
        static ReportBuilder()
        {
            SignatureLine = string.Join(string.Empty, Enumerable.Repeat(StringTable.GetString110(), 60));
            SpaceAfterPoints = 20;
            BaseFontSize = MigraDocCore.DocumentObjectModel.Unit.FromPoint(10);
            DateTimeFormat = StringTable.GetString111();
            PdfSharpCore.Fonts.GlobalFontSettings.FontResolver = new PdfFontResolver();
            MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes.ImageSource.ImageSourceImpl = new PdfSharpCore.Utils.ImageSharpImageSource<SixLabors.ImageSharp.PixelFormats.Rgba32>();
        }

        /// <summary>
        /// Only stores its arguments. Nothing is built until GeneratePdf is called.
        /// </summary>
        public ReportBuilder(TachoReading reading, System.Resources.ResourceManager resources)
        {
            this.reading = reading;
            this.resources = resources;
        }

        /// <summary>
        /// Defines four named styles. The body style adds SpaceAfterPoints, the title style is
        /// based on the first style and is bold, and the last style is derived from the body style
        /// and changes only the font name. The header, footer and tables use the first style by
        /// name, so it must exist before they are built.
        /// </summary>
        private void CreateStyles()
        {
            document.AddStyle(StringTable.GetString112(), StringTable.GetString113()).Font = new MigraDocCore.DocumentObjectModel.Font { Name = StringTable.GetString108(), Size = BaseFontSize };
            MigraDocCore.DocumentObjectModel.Style bodyStyle = document.AddStyle(StringTable.GetString114(), StringTable.GetString113());
            bodyStyle.Font = new MigraDocCore.DocumentObjectModel.Font { Name = StringTable.GetString108(), Size = BaseFontSize };
            bodyStyle.ParagraphFormat.SpaceAfter = MigraDocCore.DocumentObjectModel.Unit.FromPoint(SpaceAfterPoints);
            MigraDocCore.DocumentObjectModel.Style sectionTitleStyle = document.AddStyle(StringTable.GetString115(), StringTable.GetString112());
            sectionTitleStyle.Font = new MigraDocCore.DocumentObjectModel.Font { Name = StringTable.GetString108(), Size = BaseFontSize };
            sectionTitleStyle.Font.Bold = true;
            // Inherits the body spacing. AddWrappedText both measures and renders long data
            // strings with this style.
            MigraDocCore.DocumentObjectModel.Style clippedBodyStyle = document.AddStyle(StringTable.GetString116(), StringTable.GetString114());
            clippedBodyStyle.Font.Size = BaseFontSize;
            clippedBodyStyle.Font.Name = StringTable.GetString109();
        }

        /// <summary>
        /// Fills the page header with a two-column table. The left cell holds a text frame with an
        /// uppercase title, built from two resource strings, and the given text in gray beneath it.
        /// The right cell holds the logo.
        /// </summary>
        private void AddHeader(string text)
        {
            double iconWidth = 200;
            double headerHeight = 35;
            string headerText = (resources.GetString(StringTable.GetString117()) + StringTable.GetString24() + resources.GetString(StringTable.GetString118())).ToUpper();

            MigraDocCore.DocumentObjectModel.Tables.Table headerTable = section.Headers.Primary.AddTable();
            // The two columns add up to the content width. With an A4 width of 595.28 pt and 2 cm
            // (56.69 pt) side margins, content is 481.89 pt wide, so the text column is 281.89 pt
            // and the logo column is 200 pt.
            headerTable.AddColumn(contentSize.Width - iconWidth);
            headerTable.AddColumn(iconWidth);
            var row = headerTable.AddRow();
            MigraDocCore.DocumentObjectModel.Shapes.TextFrame textFrame = row.Cells[0].AddTextFrame();
            textFrame.Width = contentSize.Width - iconWidth;
            textFrame.Height = headerHeight;
            MigraDocCore.DocumentObjectModel.Paragraph paragraph = textFrame.AddParagraph(headerText);
            paragraph.Style = StringTable.GetString112();
            paragraph.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
            paragraph.Format.Font.Size = MigraDocCore.DocumentObjectModel.Unit.FromPoint(18);
            // Keeps the font of the 18 pt title paragraph so the frame margins below can be
            // computed from its height.
            MigraDocCore.DocumentObjectModel.Font clippedMainFont = paragraph.Format.Font;

            paragraph = textFrame.AddParagraph(text);
            paragraph.Style = StringTable.GetString112();
            paragraph.Format.Font.Color = new MigraDocCore.DocumentObjectModel.Color(150, 150, 150);
            PdfSharpCore.Drawing.XFont clippedDummyXFont = new PdfSharpCore.Drawing.XFont(clippedMainFont.Name, (double)clippedMainFont.Size);
            // Centers the text vertically in the 35 pt frame. For example, a font height of 21 pt
            // gives top and bottom margins of 7 pt.
            textFrame.MarginTop = (headerHeight - clippedDummyXFont.GetHeight()) / 2;
            textFrame.MarginBottom = textFrame.MarginTop;

            // The logo is saved to PNG bytes and base64-encoded, because ImageSource.FromBinary
            // takes a name and a callback that supplies the bytes. Here the name is the prefix
            // plus the base64 text.
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.Drawing.Bitmap logo = PresTacho.Properties.Resources.TALVELIA_poziom)
                    logo.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                string base64 = Convert.ToBase64String(ms.ToArray());
                MigraDocCore.DocumentObjectModel.Shapes.Image image = row.Cells[1].AddImage(MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes.ImageSource.FromBinary(StringTable.GetString119() + base64, () => Convert.FromBase64String(base64)));
                // Stretches the image to the full 200 by 35 pt cell and anchors it right and
                // vertically centered.
                image.Height = MigraDocCore.DocumentObjectModel.Unit.FromPoint(headerHeight);
                image.Width = MigraDocCore.DocumentObjectModel.Unit.FromPoint(iconWidth);
                image.Left = MigraDocCore.DocumentObjectModel.Shapes.ShapePosition.Right;
                image.Top = MigraDocCore.DocumentObjectModel.Shapes.ShapePosition.Center;
            }
        }

        /// <summary>
        /// Estimates how many lines the text takes in the given style. It measures the whole string
        /// as one line with the style's font, divides that width by the content width and rounds
        /// up. For example, 1200 pt over 481.89 pt is 2.49, which gives 3. An empty string measures
        /// 0 and still returns 1.
        /// </summary>
        private int GetLineCount(string text, string style)
        {
            PdfSharpCore.Drawing.XGraphics dummyGraphics = PdfSharpCore.Drawing.XGraphics.CreateMeasureContext(contentSize, PdfSharpCore.Drawing.XGraphicsUnit.Point, PdfSharpCore.Drawing.XPageDirection.Downwards);
            MigraDocCore.DocumentObjectModel.Style theStyle = document.Styles[style];
            PdfSharpCore.Drawing.XFont dummyFont = new PdfSharpCore.Drawing.XFont(theStyle.Font.Name, (double)theStyle.Font.Size);
            return Math.Max(1, (int)Math.Ceiling(dummyGraphics.MeasureString(text, dummyFont).Width / contentSize.Width));
        }

        /// <summary>
        /// Builds a footer table whose two columns are each half the page width, not half the
        /// content width. The right cell holds the signature line with a bold name centered under
        /// it, and the left cell holds page numbering.
        /// </summary>
        private void AddFooter()
        {
            PdfSharpCore.Drawing.XSize pageSize = new PdfSharpCore.Drawing.XSize { Width = section.PageSetup.PageWidth.Point, Height = section.PageSetup.PageHeight.Point };
            MigraDocCore.DocumentObjectModel.Tables.Table footerTable = section.Footers.Primary.AddTable();
            MigraDocCore.DocumentObjectModel.Tables.Column column0 = footerTable.AddColumn();
            column0.Width = MigraDocCore.DocumentObjectModel.Unit.FromPoint(pageSize.Width / 2);
            MigraDocCore.DocumentObjectModel.Tables.Column column1 = footerTable.AddColumn();
            column1.Width = column0.Width;
            var row = footerTable.AddRow();

            MigraDocCore.DocumentObjectModel.Shapes.TextFrame textFrame = row[column1.Index].AddTextFrame();
            textFrame.Orientation = MigraDocCore.DocumentObjectModel.Shapes.TextOrientation.Horizontal;
            textFrame.Left = MigraDocCore.DocumentObjectModel.Shapes.ShapePosition.Right;
            textFrame.Top = MigraDocCore.DocumentObjectModel.Shapes.ShapePosition.Bottom;
            PdfSharpCore.Drawing.XGraphics dummyGraphics = PdfSharpCore.Drawing.XGraphics.CreateMeasureContext(pageSize, PdfSharpCore.Drawing.XGraphicsUnit.Point, PdfSharpCore.Drawing.XPageDirection.Downwards);
            MigraDocCore.DocumentObjectModel.Style style = document.Styles[StringTable.GetString112()];
            PdfSharpCore.Drawing.XFont dummyFont = new PdfSharpCore.Drawing.XFont(style.Font.Name, (double)style.Font.Size);
            PdfSharpCore.Drawing.XSize stringSize = dummyGraphics.MeasureString(SignatureLine, dummyFont);
            // The frame is exactly as wide as the measured signature line, and the row height is
            // set to two font lines so both footer frames fit.
            textFrame.Width = MigraDocCore.DocumentObjectModel.Unit.FromPoint(stringSize.Width);
            textFrame.Height = MigraDocCore.DocumentObjectModel.Unit.FromPoint(dummyFont.GetHeight() * 2);
            row.Height = textFrame.Height;
            MigraDocCore.DocumentObjectModel.Paragraph paragraph = textFrame.AddParagraph(SignatureLine);
            paragraph.Style = StringTable.GetString112();
            paragraph.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;

            paragraph = textFrame.AddParagraph();
            string signatureName = resources.GetString(StringTable.GetString120());
            paragraph.AddFormattedText(signatureName, MigraDocCore.DocumentObjectModel.TextFormat.Bold);
            paragraph.Style = StringTable.GetString112();
            paragraph.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;

            textFrame = row[column0.Index].AddTextFrame();
            textFrame.Orientation = MigraDocCore.DocumentObjectModel.Shapes.TextOrientation.Horizontal;
            textFrame.Left = MigraDocCore.DocumentObjectModel.Shapes.ShapePosition.Left;
            textFrame.Top = MigraDocCore.DocumentObjectModel.Shapes.ShapePosition.Bottom;
            textFrame.Height = MigraDocCore.DocumentObjectModel.Unit.FromPoint(dummyFont.Height * 2);
            paragraph = textFrame.AddParagraph();
            paragraph.Style = StringTable.GetString112();
            paragraph.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
            // Page number, separator text and page count are fields that the renderer fills in, so
            // each page shows its own numbers.
            paragraph.AddPageField();
            paragraph.AddText(StringTable.GetString121());
            paragraph.AddNumPagesField();
        }

        /// <summary>
        /// Works on a clone of the default page setup, so changes apply to this section only. The
        /// margins and A4 format are set first, and the content area is then derived from them. For
        /// A4 (595.28 by 841.89 pt) with 2, 2, 4 and 2 cm margins, this gives 481.89 by 671.81 pt.
        /// </summary>
        private void SetupPage()
        {
            section.PageSetup = document.DefaultPageSetup.Clone();
            section.PageSetup.LeftMargin = MigraDocCore.DocumentObjectModel.Unit.FromCentimeter(2.0);
            section.PageSetup.RightMargin = MigraDocCore.DocumentObjectModel.Unit.FromCentimeter(2.0);
            section.PageSetup.TopMargin = MigraDocCore.DocumentObjectModel.Unit.FromCentimeter(4.0);
            section.PageSetup.BottomMargin = MigraDocCore.DocumentObjectModel.Unit.FromCentimeter(2.0);
            section.PageSetup.HeaderDistance = MigraDocCore.DocumentObjectModel.Unit.FromCentimeter(1.5);
            section.PageSetup.FooterDistance = MigraDocCore.DocumentObjectModel.Unit.FromCentimeter(1);
            section.PageSetup.PageFormat = MigraDocCore.DocumentObjectModel.PageFormat.A4;
            MigraDocCore.DocumentObjectModel.PageSetup pageSetup = section.PageSetup;
            contentSize = new PdfSharpCore.Drawing.XSize
            {
                Width = pageSetup.PageWidth.Point - pageSetup.RightMargin.Point - pageSetup.LeftMargin.Point,
                Height = pageSetup.PageHeight.Point - pageSetup.TopMargin.Point - pageSetup.BottomMargin.Point
            };
        }

        /// <summary>
        /// Writes a bold title, then one paragraph that splits the text into lineCount pieces of
        /// equal character count with explicit line breaks. Each piece is uppercased, and the last
        /// piece takes the remainder. For 100 characters over 3 lines, partWidth is 33, so the
        /// pieces are characters 0–32, 33–65 and 66–99, the last one 34 long. Empty text gives one
        /// empty piece.
        /// </summary>
        private void AddWrappedText(string title, string text)
        {
            int lineCount = GetLineCount(text, StringTable.GetString116());
            MigraDocCore.DocumentObjectModel.Paragraph paragraph = section.AddParagraph(title);
            paragraph.Style = StringTable.GetString115();
            int partWidth = text.Length / lineCount;
            paragraph = section.AddParagraph();
            paragraph.Style = StringTable.GetString116();
            int start = 0;
            int rest = partWidth;
            for (int i = 0; i < lineCount; i++)
            {
                string part = (i == lineCount - 1 ? text.Substring(start) : text.Substring(start, rest)).ToUpper();
                start += partWidth;
                int remaining = text.Length - start;
                // Shortens the next piece when fewer than partWidth characters remain.
                rest = remaining >= partWidth ? partWidth : remaining;
                paragraph.AddText(part);
                // No break after the last piece, so the paragraph ends without an empty line.
                if (lineCount - i > 1)
                    paragraph.AddLineBreak();
            }
        }

        /// <summary>
        /// Adds a title and a two-column table with one row per entry, keys on the left and values
        /// on the right. Only the last row gets the trailing space. An empty list gives a table
        /// with no rows and no extra space.
        /// </summary>
        private void AddKeyValueTable(string title, List<(string, string)> entries)
        {
            section.AddParagraph(title).Style = StringTable.GetString115();
            MigraDocCore.DocumentObjectModel.Tables.Table table = section.AddTable();
            table.AddColumn(contentSize.Width / 2);
            table.AddColumn(contentSize.Width / 2);
            table.Style = StringTable.GetString112();
            MigraDocCore.DocumentObjectModel.Tables.Row row = null;
            foreach (var (key, value) in entries)
            {
                row = table.AddRow();
                row.Cells[0].AddParagraph(key);
                row.Cells[1].AddParagraph(value);
            }
            if (row != null)
                row.Format.SpaceAfter = MigraDocCore.DocumentObjectModel.Unit.FromPoint(SpaceAfterPoints);
        }

        /// <summary>
        /// Adds a three-column table for the RTM elements: formatted id, localized description and
        /// formatted value.
        /// </summary>
        private void AddRtmTable(string title, Almero.DSRC.NCore.RTM.IRtmData rtmData)
        {
            MigraDocCore.DocumentObjectModel.Paragraph paragraph = section.AddParagraph(title);
            paragraph.Style = StringTable.GetString115();
            MigraDocCore.DocumentObjectModel.Tables.Table table = section.AddTable();
            table.Style = StringTable.GetString112();
            // Splits the content width in the ratio 1:4:2. For 481.89 pt, one part is 68.84 pt, so
            // the columns are 68.84, 275.37 and 137.68 pt.
            double partWidth = contentSize.Width / (1 + 2 + 4);
            table.AddColumn(partWidth);
            table.AddColumn(4 * partWidth);
            table.AddColumn(2 * partWidth);
            MigraDocCore.DocumentObjectModel.Tables.Row row = null;
            foreach (Almero.DSRC.NCore.RTM.IElement element in rtmData)
            {
                row = table.AddRow();
                row.Cells[0].AddParagraph(string.Format(StringTable.GetString122(), element.Id));
                // Both the lookup key and the fallback key are built from the element id.
                string description = CommonExtensions.GetStringOrFallback(resources, string.Format(StringTable.GetString123(), element.Id), string.Format(StringTable.GetString124(), element.Id));
                row.Cells[1].AddParagraph(description);
                paragraph = row.Cells[2].AddParagraph();
                var el = element;
                // For current speed, a clone gets a detector that flags values above 90 or exactly
                // 0. For example, 95 and 0 are flagged and 50 is not. The detector is attached to
                // the clone, not to the element being iterated.
                if (element.IsId(Almero.DSRC.NCore.RTM.RemoteTachoMonitor.CURRENT_SPEED))
                {
                    el = (Almero.DSRC.NCore.RTM.IElement)element.Clone();
                    el.ManipulationDetector = c => Convert.ToInt32(c) > 90 || Convert.ToInt32(c) == 0;
                }
                // Flagged values print bold and underlined, and 0 means no extra formatting.
                MigraDocCore.DocumentObjectModel.TextFormat tf = el.ManipulationOccured ? MigraDocCore.DocumentObjectModel.TextFormat.Bold | MigraDocCore.DocumentObjectModel.TextFormat.Underline : 0;
                string text;
                // Bools map to two resource strings and UnixTime uses DateTimeFormat. DrivingTime
                // prints its raw value together with a duration or a status text, and anything
                // else uses ToString.
                switch (el.Value)
                {
                    case bool flag:
                        text = flag ? resources.GetString(StringTable.GetString126()) : resources.GetString(StringTable.GetString125());
                        break;
                    case Almero.Utils.Time.UnixTime time:
                        text = time.ToString(DateTimeFormat);
                        break;
                    default:
                        if (el is Almero.DSRC.NCore.RTM.Elements.DrivingTime dt)
                        {
                            string duration;
                            if (dt.IsValid)
                            {
                                // The value is read as minutes, so 135 becomes a 2-hour 15-minute
                                // string.
                                duration = CommonExtensions.ToHoursMinutesString(TimeSpan.FromMinutes((int)dt.Value), true);
                            }
                            else
                            {
                                // For an invalid driving time, the resource key depends on whether
                                // the value is available.
                                string key = dt.IsAvailable ? StringTable.GetString128() : StringTable.GetString127();
                                duration = resources.GetString(key);
                            }
                            text = string.Format(StringTable.GetString29(), dt.RawValue, duration);
                        }
                        else
                        {
                            text = el.ToString();
                        }
                        break;
                }
                paragraph.AddFormattedText(text, tf);
                // The speed row gets an extra table string appended, with the same bold or
                // underline formatting as the value.
                if (element.IsId(Almero.DSRC.NCore.RTM.RemoteTachoMonitor.CURRENT_SPEED))
                    paragraph.AddFormattedText(StringTable.GetString129(), tf);
            }
            if (row != null)
                row.Format.SpaceAfter = MigraDocCore.DocumentObjectModel.Unit.FromPoint(SpaceAfterPoints);
        }

        private void AddCardIdentification(string title, Almero.Reader.Cards.CardIdentification cardIdentification)
        {
            MigraDocCore.DocumentObjectModel.Paragraph paragraph = section.AddParagraph(title);
            paragraph.Style = StringTable.GetString115();
            if (paragraph.Section.Elements.LastObject is MigraDocCore.DocumentObjectModel.Tables.Table)
                paragraph.Format.SpaceBefore = MigraDocCore.DocumentObjectModel.Unit.FromPoint(6);
            MigraDocCore.DocumentObjectModel.Tables.Table table = section.AddTable();
            table.Style = StringTable.GetString112();
            table.AddColumn(contentSize.Width / 2);
            table.AddColumn(contentSize.Width / 2);
            AddRow(StringTable.GetString130(), cardIdentification.CardNumber);
            AddRow(StringTable.GetString131(), cardIdentification.CardIssuingAuthorityName);
            AddRow(StringTable.GetString132(), cardIdentification.BodyName);
            AddRow(StringTable.GetString133(), cardIdentification.BodyAddress);
            AddRow(StringTable.GetString134(), cardIdentification.HolderFirstNames);
            AddRow(StringTable.GetString135(), cardIdentification.HolderSurname);

            // Local function that adds rows to the table declared above. The row label is the
            // trimmed first capture group of a regex applied to the resource text. If the regex
            // does not match, the label is empty.
            void AddRow(string labelKey, string value)
            {
                string key = resources.GetString(labelKey);
                string label = new System.Text.RegularExpressions.Regex(StringTable.GetString149()).Match(key).Groups[1].Value.Trim();
                MigraDocCore.DocumentObjectModel.Tables.Row row = table.AddRow();
                row.Cells[0].AddParagraph(label);
                row.Cells[1].AddParagraph(value);
            }
        }

        /// <summary>
        /// Prints the numeric code and, when the code is defined, appends a formatted form of the
        /// code.
        /// </summary>
        private string FormatManufacturerCode(Almero.DSRC.Interface.ManufacturerCode manufacturerCode)
        {
            string value = manufacturerCode.Value.ToString();
            if (manufacturerCode.IsDefined)
                value += string.Format(StringTable.GetString136(), manufacturerCode);
            return value;
        }

        /// <summary>
        /// Adds the content in order: three wrapped data blocks, the monitor key-value table, the
        /// RTM table, and the card identification block under a sentence-case title.
        /// </summary>
        private void AddContent()
        {
            string title = resources.GetString(StringTable.GetString137());
            AddWrappedText(title, reading.Monitor.EncryptedData);
            title = resources.GetString(StringTable.GetString138());
            AddWrappedText(title, reading.Monitor.SecurityData);
            title = resources.GetString(StringTable.GetString139());
            // The raw RTM bytes are hex-encoded first, so they can be wrapped like the other data
            // strings.
            AddWrappedText(title, Almero.Utils.Hex.ToString(reading.RtmData.Bytes));

            var monitor = reading.Monitor;
            var headerData = new List<(string, string)>
            {
                (resources.GetString(StringTable.GetString140()), monitor.CurrentDateTime.ToString(DateTimeFormat)),
                (resources.GetString(StringTable.GetString141()), monitor.Counter.ToString()),
                (resources.GetString(StringTable.GetString142()), monitor.VUSerialNumber.SerialNumber.ToString()),
                (resources.GetString(StringTable.GetString143()) + StringTable.GetString144(), monitor.VUSerialNumber.MonthYear),
                (resources.GetString(StringTable.GetString145()), FormatManufacturerCode(monitor.VUSerialNumber.ManufacturerCode)),
                (resources.GetString(StringTable.GetString146()), monitor.MasterKeyVersion.ToString())
            };
            title = resources.GetString(StringTable.GetString138());
            AddKeyValueTable(title, headerData);

            title = resources.GetString(StringTable.GetString147());
            AddRtmTable(title, reading.RtmData);

            // Only the Extended RTM version pushes the card identification block onto a new page.
            if (reading.RtmData.Version == Almero.DSRC.NCore.RTM.Version.Extended)
                section.AddPageBreak();

            title = CommonExtensions.ToSentenceCase(resources.GetString(StringTable.GetString148()));
            AddCardIdentification(title, reading.Authority.CardId);
        }

        public void GeneratePdf(string path)
        {
            document = new MigraDocCore.DocumentObjectModel.Document();
            section = document.AddSection();
            CreateStyles();
            SetupPage();
            // The header subtitle is the target file name without folder or extension, so
            // "out/report1.pdf" gives "report1".
            AddHeader(System.IO.Path.GetFileNameWithoutExtension(path));
            AddFooter();
            AddContent();
            // The constructor argument selects Unicode output. The full layout happens in
            // RenderDocument before the file is written.
            MigraDocCore.Rendering.PdfDocumentRenderer pdfRenderer = new MigraDocCore.Rendering.PdfDocumentRenderer(true) { Document = document };
            pdfRenderer.RenderDocument();
            pdfRenderer.PdfDocument.Save(path);
        }

        /// <summary>
        /// Runs GeneratePdf on a task, so exceptions surface through the returned Task. Each call
        /// reassigns this instance's document and section, so overlapping calls on the same
        /// instance share them.
        /// </summary>
        public System.Threading.Tasks.Task GenerateAsync(string path)
        {
            return System.Threading.Tasks.Task.Factory.StartNew(() => GeneratePdf(path));
        }
    }
}
