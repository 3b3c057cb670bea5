/*
 * Runs one export: it reads the active map's XML and transforms it with the chosen XSL template.
 * The result is written to the output file, which is then opened with its default program. The
 * thread culture is set to en-US while this runs. Any exception is reported in a message box
 * instead of being passed to the caller.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using Mindjet.MindManager.Interop;
using System.Windows.Forms;
using System.Diagnostics;


namespace zalmeRa.MatrixExport
{
    class MatrixConvert
    {
        public MatrixConvert(string TemplateFile, string OutputFile, Mindjet.MindManager.Interop.Application applicationObject)
        {
            System.Globalization.CultureInfo startingCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.IO.FileStream myFileStream = null, f = null;
            try
            {
                // The culture is fixed to en-US so that culture-dependent formatting during the
                // transform does not follow the user's settings.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

                // lets first grab the XML from MindManager
                string mmxml  = applicationObject.ActiveDocument.Xml;

                // Now I need an XML reader to read the XML text.
                System.IO.TextReader tr = new System.IO.StringReader(mmxml);

                // Read the memory stream.
                XmlTextReader xtr = new XmlTextReader(tr);
                // With no resolver, external DTDs and entities in the map XML are not fetched.
                xtr.XmlResolver = null;
                
                XPathDocument myXPathDoc = new XPathDocument(xtr);

                myFileStream = System.IO.File.OpenRead
                        (TemplateFile);

                // Add the stream to a xmlReader.
                XmlTextReader myXmlReader = new XmlTextReader
                        (myFileStream);
                // The same rule applies to the template, so xsl:include and xsl:import references
                // are not resolved.
                myXmlReader.XmlResolver = null;

                // Load the transformation.
                XslTransform myXslTransform = new XslTransform();
                myXslTransform.Load(myXmlReader);

                // Use the XSL File and the XML Instance to create an output file.
                System.IO.File.Delete(OutputFile);

                // The earlier delete matters because OpenWrite does not truncate; a shorter output
                // would otherwise leave the tail of an older file.
                f = System.IO.File.OpenWrite(OutputFile);
                // The null argument list means the template receives no external parameters.
                myXslTransform.Transform(myXPathDoc, null, f);
                f.Close();

                // The shell opens the finished file in the default program for .html; the stream
                // is closed first so the file is complete.
                Process.Start(OutputFile);

                myXmlReader.Close();

                xtr.Close();
                tr.Close();

                // Restore the culture..
                System.Threading.Thread.CurrentThread.CurrentCulture = startingCulture;


            }
            catch(Exception e)
            {
                // The lines above that close the files and restore the culture may have been
                // skipped, so that is done here too.
                if (f != null) f.Close();
                if (myFileStream != null) myFileStream.Close();
                System.Threading.Thread.CurrentThread.CurrentCulture = startingCulture;
                // Shows the message and stack trace; the export stops there and nothing is
                // rethrown.
                MessageBox.Show("An error occured: \r\n" + e.Message + "\r\n" + e.StackTrace + "\r\n\r\nThe export process has been canceled.", "cyteZa!Matrix export");
            }
        }
    }
}
