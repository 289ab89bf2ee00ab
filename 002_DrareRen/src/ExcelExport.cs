/*
 * Writes the grid export as an Excel workbook (.xlsx) with DocumentFormat.OpenXml. The first row
 * holds the headers the caller passes; then one row per grid row, read through the form's
 * getMatchedRow, which already gives the visible cells in column order with line breaks and quotes
 * removed. Every cell is written as text. An existing file is replaced. Errors reach the caller,
 * which hides its progress panel and skips SaveSeenList.
 */
using System.Collections.Generic;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace LinkedinLeadExtractor
{
    public class ExcelExport
    {
        public void CreateExcelDoc(string fileName, List<string> headers, int rowCount, CrawlerForm form)
        {
            using (SpreadsheetDocument document = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new Workbook();

                WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                SheetData sheetData = new SheetData();
                worksheetPart.Worksheet = new Worksheet(sheetData);

                Sheets sheets = workbookPart.Workbook.AppendChild(new Sheets());
                sheets.Append(new Sheet() { Id = workbookPart.GetIdOfPart(worksheetPart), SheetId = 1, Name = "Sheet1" });

                sheetData.Append(CreateRow(headers));
                for (int i = 0; i < rowCount; i++)
                {
                    sheetData.Append(CreateRow(form.getMatchedRow(i)));
                }

                workbookPart.Workbook.Save();
            }
        }

        private Row CreateRow(List<string> values)
        {
            Row row = new Row();
            foreach (string value in values)
            {
                row.Append(new Cell()
                {
                    DataType = CellValues.InlineString,
                    InlineString = new InlineString(new Text(value) { Space = SpaceProcessingModeValues.Preserve })
                });
            }
            return row;
        }
    }
}
