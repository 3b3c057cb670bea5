/*
 * Static spreadsheet helpers that take the first entry of a comma-separated resource list and map
 * column numbers to letters.
 */
using System;

namespace zalmeRa.TwoWayXLS
{
    public static class ExcelHelpers
    {   
        public static DateTime MinimumDate = new DateTime(1899, 12, 30, 12, 00, 00, 00);


        /// <summary>
        /// Returns the Task Manager resource: the part of the topic resources
        /// before the first comma, or the whole text if there is none.
        /// </summary>
        public static string GetResourceTaskManager(string TopicResources)
        {
            int idx = TopicResources.IndexOf(',');
            // The test is idx > 0, so text with no comma (-1) or with a leading comma is returned
            // whole; for example "A,B" gives "A".
            if (idx > 0)
            {
                return TopicResources.Substring(0, idx);
            }
            else
            {
                return TopicResources;
            }
        }





        ///<summary>
        ///Converts Excel column numbers to letters.
        ///</summary>
        ///<param name="excelColumn"> is the 0-based column index (0 gives A, 26 gives AA): each caller
        /// passes the Excel column number less one.</param>

        public static string ColumnLetter(int excelColumn)
        {
            string str = "";
            string rstr;
            char leadchar;
            char trailchar;
            // The quotient picks the lead letter and the remainder the trailing one; for example
            // 28 gives 1 and 2, so 65 'A' and 67 'C', giving "AC".
            int leadch = excelColumn / 26;
            int trailch = excelColumn % 26;
            leadch = leadch + 64; //convert lead character
            trailch = trailch + 65;
       
            // A zero quotient gives a blank lead character that Trim removes, leaving one letter;
            // for example 3 gives "D".
            if (leadch > 64)
                   leadchar = (char)leadch;
                else
                   leadchar = ' ';
            
            trailchar = (char)trailch;
            rstr = leadchar.ToString() + trailchar.ToString();
            str = rstr.Trim();
            return str;
        }

    }
}
