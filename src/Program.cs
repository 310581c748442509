/*
 * Entry point. It builds a CDoc from the command-line arguments and opens the ReportGenerator
 * window only when ReadModelGeneralData returns true; otherwise the process ends without showing a
 * form.
 */
using System;
using System.Windows.Forms;

namespace PTReportGenerator
{
    static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main(string[] ArgList)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Parsing current document
            CDoc NewDocument = new CDoc(ArgList);

            bool bRunData = NewDocument.ReadModelGeneralData();

            if (bRunData)
            {
                Application.Run(new ReportGenerator(NewDocument));
            }
        }

        /// <summary>
        /// Builds a CDoc from an argument array without reading the model data.
        /// </summary>
        public static CDoc CreateNewDocument(string[] ArgList)
        {
            return new CDoc(ArgList);
        }
    }
}
