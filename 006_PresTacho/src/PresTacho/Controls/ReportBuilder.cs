using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using App.Strings2;

namespace PresTacho.Controls
{
    class ReportBuilder
    {
        private static readonly string SignatureLine;
        private static readonly double SpaceAfterPoints;
        private static readonly MigraDoc.DocumentObjectModel.Unit BaseFontSize;
        private static readonly string DateTimeFormat;

        private MigraDoc.DocumentObjectModel.Document document;
        private readonly TachoReading reading;
        private readonly System.Resources.ResourceManager resources;
        private MigraDoc.DocumentObjectModel.Section section;
        private PdfSharp.Drawing.XSize contentSize;

        static ReportBuilder()
        {
            SignatureLine = string.Join(string.Empty, Enumerable.Repeat(StringTable.GetString110(), 60));
            SpaceAfterPoints = 20;
            BaseFontSize = MigraDoc.DocumentObjectModel.Unit.FromPoint(10);
            DateTimeFormat = StringTable.GetString111();
            PdfSharp.Fonts.GlobalFontSettings.FontResolver = new PdfFontResolver();
        }

        public ReportBuilder(TachoReading processData, System.Resources.ResourceManager rm)
        {
            reading = processData;
            resources = rm;
        }

        private void CreateStyles()
        {
            document.AddStyle(StringTable.GetString112(), StringTable.GetString113()).Font = new MigraDoc.DocumentObjectModel.Font { Name = StringTable.GetString108(), Size = BaseFontSize };
            MigraDoc.DocumentObjectModel.Style bodyStyle = document.AddStyle(StringTable.GetString114(), StringTable.GetString113());
            bodyStyle.Font = new MigraDoc.DocumentObjectModel.Font { Name = StringTable.GetString108(), Size = BaseFontSize };
            bodyStyle.ParagraphFormat.SpaceAfter = MigraDoc.DocumentObjectModel.Unit.FromPoint(SpaceAfterPoints);
            MigraDoc.DocumentObjectModel.Style sectionTitleStyle = document.AddStyle(StringTable.GetString115(), StringTable.GetString112());
            sectionTitleStyle.Font = new MigraDoc.DocumentObjectModel.Font { Name = StringTable.GetString108(), Size = BaseFontSize };
            sectionTitleStyle.Font.Bold = true;
            MigraDoc.DocumentObjectModel.Style clippedBodyStyle = document.AddStyle(StringTable.GetString116(), StringTable.GetString114());
            clippedBodyStyle.Font.Size = BaseFontSize;
            clippedBodyStyle.Font.Name = StringTable.GetString109();
        }

        private void AddHeader(string text)
        {
            double iconWidth = 200;
            double headerHeight = 35;
            string headerText = (resources.GetString(StringTable.GetString117()) + StringTable.GetString24() + resources.GetString(StringTable.GetString118())).ToUpper();

            MigraDoc.DocumentObjectModel.Tables.Table headerTable = section.Headers.Primary.AddTable();
            headerTable.AddColumn(contentSize.Width - iconWidth);
            headerTable.AddColumn(iconWidth);
            var row = headerTable.AddRow();
            MigraDoc.DocumentObjectModel.Shapes.TextFrame textFrame = row.Cells[0].AddTextFrame();
            textFrame.Width = contentSize.Width - iconWidth;
            textFrame.Height = headerHeight;
            MigraDoc.DocumentObjectModel.Paragraph paragraph = textFrame.AddParagraph(headerText);
            paragraph.Style = StringTable.GetString112();
            paragraph.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            paragraph.Format.Font.Size = MigraDoc.DocumentObjectModel.Unit.FromPoint(18);
            MigraDoc.DocumentObjectModel.Font clippedMainFont = paragraph.Format.Font;

            paragraph = textFrame.AddParagraph(text);
            paragraph.Style = StringTable.GetString112();
            paragraph.Format.Font.Color = MigraDoc.DocumentObjectModel.Color.FromRgb(150, 150, 150);
            PdfSharp.Drawing.XFont clippedDummyXFont = new PdfSharp.Drawing.XFont(clippedMainFont.Name, (double)clippedMainFont.Size);
            textFrame.MarginTop = (headerHeight - clippedDummyXFont.GetHeight()) / 2;
            textFrame.MarginBottom = textFrame.MarginTop;

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                PresTacho.Properties.Resources.TALVELIA_poziom.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                string base64 = Convert.ToBase64String(ms.ToArray());
                MigraDoc.DocumentObjectModel.Shapes.Image image = row.Cells[1].AddImage(StringTable.GetString119() + base64);
                image.Height = MigraDoc.DocumentObjectModel.Unit.FromPoint(headerHeight);
                image.Width = MigraDoc.DocumentObjectModel.Unit.FromPoint(iconWidth);
                image.Left = MigraDoc.DocumentObjectModel.Shapes.ShapePosition.Right;
                image.Top = MigraDoc.DocumentObjectModel.Shapes.ShapePosition.Center;
            }
        }

        private int GetLineCount(string text, string style)
        {
            PdfSharp.Drawing.XGraphics dummyGraphics = PdfSharp.Drawing.XGraphics.CreateMeasureContext(contentSize, PdfSharp.Drawing.XGraphicsUnit.Point, PdfSharp.Drawing.XPageDirection.Downwards);
            MigraDoc.DocumentObjectModel.Style theStyle = document.Styles[style];
            PdfSharp.Drawing.XFont dummyFont = new PdfSharp.Drawing.XFont(theStyle.Font.Name, (double)theStyle.Font.Size);
            return (int)Math.Ceiling(dummyGraphics.MeasureString(text, dummyFont).Width / contentSize.Width);
        }

        private void AddFooter()
        {
            PdfSharp.Drawing.XSize pageSize = new PdfSharp.Drawing.XSize { Width = section.PageSetup.PageWidth.Point, Height = section.PageSetup.PageHeight.Point };
            MigraDoc.DocumentObjectModel.Tables.Table footerTable = section.Footers.Primary.AddTable();
            MigraDoc.DocumentObjectModel.Tables.Column column0 = footerTable.AddColumn();
            column0.Width = MigraDoc.DocumentObjectModel.Unit.FromPoint(pageSize.Width / 2);
            MigraDoc.DocumentObjectModel.Tables.Column column1 = footerTable.AddColumn();
            column1.Width = column0.Width;
            var row = footerTable.AddRow();

            MigraDoc.DocumentObjectModel.Shapes.TextFrame textFrame = row[column1.Index].AddTextFrame();
            textFrame.Orientation = MigraDoc.DocumentObjectModel.Shapes.TextOrientation.Horizontal;
            textFrame.Left = MigraDoc.DocumentObjectModel.Shapes.ShapePosition.Right;
            textFrame.Top = MigraDoc.DocumentObjectModel.Shapes.ShapePosition.Bottom;
            PdfSharp.Drawing.XGraphics dummyGraphics = PdfSharp.Drawing.XGraphics.CreateMeasureContext(pageSize, PdfSharp.Drawing.XGraphicsUnit.Point, PdfSharp.Drawing.XPageDirection.Downwards);
            MigraDoc.DocumentObjectModel.Style style = document.Styles[StringTable.GetString112()];
            PdfSharp.Drawing.XFont dummyFont = new PdfSharp.Drawing.XFont(style.Font.Name, (double)style.Font.Size);
            PdfSharp.Drawing.XSize stringSize = dummyGraphics.MeasureString(SignatureLine, dummyFont);
            textFrame.Width = MigraDoc.DocumentObjectModel.Unit.FromPoint(stringSize.Width);
            textFrame.Height = MigraDoc.DocumentObjectModel.Unit.FromPoint(dummyFont.GetHeight() * 2);
            row.Height = textFrame.Height;
            MigraDoc.DocumentObjectModel.Paragraph paragraph = textFrame.AddParagraph(SignatureLine);
            paragraph.Style = StringTable.GetString112();
            paragraph.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Right;

            paragraph = textFrame.AddParagraph();
            string signatureName = resources.GetString(StringTable.GetString120());
            paragraph.AddFormattedText(signatureName, MigraDoc.DocumentObjectModel.TextFormat.Bold);
            paragraph.Style = StringTable.GetString112();
            paragraph.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;

            textFrame = row[column0.Index].AddTextFrame();
            textFrame.Orientation = MigraDoc.DocumentObjectModel.Shapes.TextOrientation.Horizontal;
            textFrame.Left = MigraDoc.DocumentObjectModel.Shapes.ShapePosition.Left;
            textFrame.Top = MigraDoc.DocumentObjectModel.Shapes.ShapePosition.Bottom;
            textFrame.Height = MigraDoc.DocumentObjectModel.Unit.FromPoint(dummyFont.Height * 2);
            paragraph = textFrame.AddParagraph();
            paragraph.Style = StringTable.GetString112();
            paragraph.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            paragraph.AddPageField();
            paragraph.AddText(StringTable.GetString121());
            paragraph.AddNumPagesField();
        }

        private void SetupPage()
        {
            section.PageSetup = document.DefaultPageSetup.Clone();
            section.PageSetup.LeftMargin = MigraDoc.DocumentObjectModel.Unit.FromCentimeter(2.0);
            section.PageSetup.RightMargin = MigraDoc.DocumentObjectModel.Unit.FromCentimeter(2.0);
            section.PageSetup.TopMargin = MigraDoc.DocumentObjectModel.Unit.FromCentimeter(4.0);
            section.PageSetup.BottomMargin = MigraDoc.DocumentObjectModel.Unit.FromCentimeter(2.0);
            section.PageSetup.HeaderDistance = MigraDoc.DocumentObjectModel.Unit.FromCentimeter(1.5);
            section.PageSetup.FooterDistance = MigraDoc.DocumentObjectModel.Unit.FromCentimeter(1);
            section.PageSetup.PageFormat = MigraDoc.DocumentObjectModel.PageFormat.A4;
            MigraDoc.DocumentObjectModel.PageSetup pageSetup = section.PageSetup;
            contentSize = new PdfSharp.Drawing.XSize
            {
                Width = pageSetup.PageWidth.Point - pageSetup.RightMargin.Point - pageSetup.LeftMargin.Point,
                Height = pageSetup.PageHeight.Point - pageSetup.TopMargin.Point - pageSetup.BottomMargin.Point
            };
        }

        private void AddWrappedText(string title, string text)
        {
            int lineCount = GetLineCount(text, StringTable.GetString116());
            MigraDoc.DocumentObjectModel.Paragraph paragraph = section.AddParagraph(title);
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
                int x = text.Length - start;
                rest = x >= partWidth ? partWidth : x;
                paragraph.AddText(part);
                if (lineCount - i > 1)
                    paragraph.AddLineBreak();
            }
        }

        private void AddKeyValueTable(string title, List<(string, string)> entries)
        {
            section.AddParagraph(title).Style = StringTable.GetString115();
            MigraDoc.DocumentObjectModel.Tables.Table table = section.AddTable();
            table.AddColumn(contentSize.Width / 2);
            table.AddColumn(contentSize.Width / 2);
            table.Style = StringTable.GetString112();
            MigraDoc.DocumentObjectModel.Tables.Row row = null;
            foreach (var (key, value) in entries)
            {
                row = table.AddRow();
                row.Cells[0].AddParagraph(key);
                row.Cells[1].AddParagraph(value);
            }
            if (row != null)
                row.Format.SpaceAfter = MigraDoc.DocumentObjectModel.Unit.FromPoint(SpaceAfterPoints);
        }

        private void AddRtmTable(string title, Almero.DSRC.NCore.RTM.IRtmData rtmData)
        {
            MigraDoc.DocumentObjectModel.Paragraph paragraph = section.AddParagraph(title);
            paragraph.Style = StringTable.GetString115();
            MigraDoc.DocumentObjectModel.Tables.Table table = section.AddTable();
            table.Style = StringTable.GetString112();
            double partWidth = contentSize.Width / (1 + 2 + 4);
            table.AddColumn(partWidth);
            table.AddColumn(4 * partWidth);
            table.AddColumn(2 * partWidth);
            MigraDoc.DocumentObjectModel.Tables.Row row = null;
            foreach (Almero.DSRC.NCore.RTM.IElement element in rtmData)
            {
                row = table.AddRow();
                row.Cells[0].AddParagraph(string.Format(StringTable.GetString122(), element.Id));
                string description = CommonExtensions.GetStringOrFallback(resources, string.Format(StringTable.GetString123(), element.Id), string.Format(StringTable.GetString124(), element.Id));
                row.Cells[1].AddParagraph(description);
                paragraph = row.Cells[2].AddParagraph();
                var el = element;
                if (element.IsId(Almero.DSRC.NCore.RTM.RemoteTachoMonitor.CURRENT_SPEED))
                {
                    el = (Almero.DSRC.NCore.RTM.IElement)element.Clone();
                    el.ManipulationDetector = c => Convert.ToInt32(c) > 90 || Convert.ToInt32(c) == 0;
                }
                MigraDoc.DocumentObjectModel.TextFormat tf = el.ManipulationOccured ? MigraDoc.DocumentObjectModel.TextFormat.Bold | MigraDoc.DocumentObjectModel.TextFormat.Underline : 0;
                string text;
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
                                duration = CommonExtensions.ToHoursMinutesString(TimeSpan.FromMinutes((int)dt.Value), true);
                            }
                            else
                            {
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
                if (element.Id == 18)
                    paragraph.AddFormattedText(StringTable.GetString129(), tf);
            }
            if (row != null)
                row.Format.SpaceAfter = MigraDoc.DocumentObjectModel.Unit.FromPoint(SpaceAfterPoints);
        }

        private void AddCardIdentification(string title, Almero.Reader.Cards.CardIdentification cardIdentification)
        {
            MigraDoc.DocumentObjectModel.Paragraph paragraph = section.AddParagraph(title);
            paragraph.Style = StringTable.GetString115();
            if (paragraph.Section.Elements.LastObject is MigraDoc.DocumentObjectModel.Tables.Table)
                paragraph.Format.SpaceBefore = MigraDoc.DocumentObjectModel.Unit.FromPoint(6);
            MigraDoc.DocumentObjectModel.Tables.Table table = section.AddTable();
            table.Style = StringTable.GetString112();
            table.AddColumn(contentSize.Width / 2);
            table.AddColumn(contentSize.Width / 2);
            AddRow(StringTable.GetString130(), cardIdentification.CardNumber);
            AddRow(StringTable.GetString131(), cardIdentification.CardIssuingAuthorityName);
            AddRow(StringTable.GetString132(), cardIdentification.BodyName);
            AddRow(StringTable.GetString133(), cardIdentification.BodyAddress);
            AddRow(StringTable.GetString134(), cardIdentification.HolderFirstNames);
            AddRow(StringTable.GetString135(), cardIdentification.HolderSurname);

            void AddRow(string labelKey, string value)
            {
                string key = resources.GetString(labelKey);
                string label = new System.Text.RegularExpressions.Regex(StringTable.GetString149()).Match(key).Groups[1].Value.Trim();
                MigraDoc.DocumentObjectModel.Tables.Row row = table.AddRow();
                row.Cells[0].AddParagraph(label);
                row.Cells[1].AddParagraph(value);
            }
        }

        private string FormatManufacturerCode(Almero.DSRC.Interface.ManufacturerCode manufacturerCode)
        {
            string value = manufacturerCode.Value.ToString();
            if (manufacturerCode.IsDefined)
                value += string.Format(StringTable.GetString136(), manufacturerCode);
            return value;
        }

        private void AddContent()
        {
            string title = resources.GetString(StringTable.GetString137());
            AddWrappedText(title, reading.Monitor.EncryptedData);
            title = resources.GetString(StringTable.GetString138());
            AddWrappedText(title, reading.Monitor.SecurityData);
            title = resources.GetString(StringTable.GetString139());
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

            if (reading.RtmData.Version == Almero.DSRC.NCore.RTM.Version.Extended)
                section.AddPageBreak();

            title = CommonExtensions.ToSentenceCase(resources.GetString(StringTable.GetString148()));
            AddCardIdentification(title, reading.Authority.CardId);
        }

        public void GeneratePdf(string path)
        {
            document = new MigraDoc.DocumentObjectModel.Document();
            section = document.AddSection();
            CreateStyles();
            SetupPage();
            AddHeader(System.IO.Path.GetFileNameWithoutExtension(path));
            AddFooter();
            AddContent();
            MigraDoc.Rendering.PdfDocumentRenderer pdfRenderer = new MigraDoc.Rendering.PdfDocumentRenderer(true) { Document = document };
            pdfRenderer.RenderDocument();
            pdfRenderer.PdfDocument.Save(path);
        }

        public void GenerateAsync(string path)
        {
            System.Threading.Tasks.Task.Factory.StartNew(() => GeneratePdf(path));
        }
    }
}
