/*
 * Copies edits from an Excel project worksheet back into a MindManager map. The constructor does
 * all the work: it sets the central topic text from cell A1, then walks the data rows from row 4
 * and finds each map topic by the GUID in column 8. For a found topic it writes text, start and
 * due dates, percent complete, priority, duration and resources, each only where the sheet value
 * differs from the map. Rows whose GUID matches no topic are skipped, and the progress form steps
 * once per row.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;
using MMJ = Mindjet.MindManager.Interop;
using zalmeRa.TwoWayXLS;

namespace zalmeRa.TwoWayXLS
{
  public class UpdateMM
  {
    /// <summary>
    /// TotalRows counts data rows, not the last row number; with TotalRows 3 the loop reads rows 4,
    /// 5 and 6.
    /// </summary>
    public UpdateMM(MMJ.Document mmDocument, Worksheet xlProjectsheet, int TotalRows, frmProgress ProgressForm)
    { 
      ProgressForm.SetStatus("Updating map...");

      string sXlID;
      MMJ.Topic topicToUpdate;
      string sTopicText;
      DateTime tempDate;
      Range tempRange;
      int tempInt;
      MMJ.MmTaskPriority priorityMM;

      MMJ.Topic centralTopic = mmDocument.VisibleCentralTopic;
      

      centralTopic.Text = xlProjectsheet.Cells[1, 1].Value2.ToString();

      for (int CurrentRow = 4; CurrentRow < TotalRows + 4; CurrentRow++)
      {
        // Update progress bar 
        ProgressForm.SetStep();

        sXlID = Convert.ToString(xlProjectsheet.Cells[CurrentRow, 8].Value2);

        // Find the topic from Excel, in the MM Document
        topicToUpdate = (MMJ.Topic)mmDocument.Range(MMJ.MmRange.mmRangeAllTopics).FindByGuid(sXlID);
        
        if (topicToUpdate != null)
        {
          sTopicText = Convert.ToString(xlProjectsheet.Cells[CurrentRow, 1].Value2);
          if (sTopicText == null)
          {
            topicToUpdate.Text = "";
          }
          else
          {
            if (topicToUpdate.Text != sTopicText) {
              topicToUpdate.Text = sTopicText;
            }
          }

          // Update progress bar status 
          ProgressForm.SetSubStatus("Processing topic '" + sTopicText + "'");

          tempRange = (Range)xlProjectsheet.Cells[CurrentRow, 2];
          // Value2 holds an Excel serial day number, and .Date drops any time part; a date not
          // after ExcelHelpers.MinimumDate leaves the map's start date unchanged.
          tempDate = DateTime.FromOADate(Convert.ToDouble(tempRange.Value2)).Date;
          if (tempDate > ExcelHelpers.MinimumDate && tempDate != topicToUpdate.Task.StartDate)
          {
            topicToUpdate.Task.StartDate = tempDate;
          }

          tempRange = (Range)xlProjectsheet.Cells[CurrentRow, 3];
          tempDate = DateTime.FromOADate(Convert.ToDouble(tempRange.Value2)).Date;
          if (tempDate > ExcelHelpers.MinimumDate && tempDate != topicToUpdate.Task.DueDate)
          {
            topicToUpdate.Task.DueDate = tempDate;
          }

          tempRange = (Range)xlProjectsheet.Cells[CurrentRow, 4];
          tempInt = Convert.ToInt32(tempRange.Value2);
          if (tempInt != topicToUpdate.Task.Complete)
          {
            // A sheet value of 0 overwrites completion only when the task's Complete is not -1, so
            // a -1 in the map survives a 0 in the sheet; negative sheet values are never written.
            if ((tempInt == 0) && (topicToUpdate.Task.Complete != -1)) {
              topicToUpdate.Task.Complete = tempInt;
            } else if (tempInt > 0) {
              topicToUpdate.Task.Complete = tempInt;
            }
          }

          tempRange = (Range)xlProjectsheet.Cells[CurrentRow, 5];
          tempInt = Convert.ToInt32(tempRange.Value2);
          // Values 1 to 9 map to the matching priority; any other number, including 0, gives no
          // priority.
          switch (tempInt)
          {
            case 1:
              priorityMM = MMJ.MmTaskPriority.mmTaskPriority1;
              break;
            case 2:
              priorityMM = MMJ.MmTaskPriority.mmTaskPriority2;
              break;
            case 3:
              priorityMM = MMJ.MmTaskPriority.mmTaskPriority3;
              break;
            case 4:
              priorityMM = MMJ.MmTaskPriority.mmTaskPriority4;
              break;
            case 5:
              priorityMM = MMJ.MmTaskPriority.mmTaskPriority5;
              break;
            case 6:
              priorityMM = MMJ.MmTaskPriority.mmTaskPriority6;
              break;
            case 7:
              priorityMM = MMJ.MmTaskPriority.mmTaskPriority7;
              break;
            case 8:
              priorityMM = MMJ.MmTaskPriority.mmTaskPriority8;
              break;
            case 9:
              priorityMM = MMJ.MmTaskPriority.mmTaskPriority9;
              break;
            default:
              priorityMM = MMJ.MmTaskPriority.mmTaskPriorityNone;
              break;
          }
          if (priorityMM != topicToUpdate.Task.Priority)
          {
            topicToUpdate.Task.Priority = priorityMM;
          }

          tempRange = (Range)xlProjectsheet.Cells[CurrentRow, 6];
          // Convert.ToInt32 rounds a fractional duration to the nearest even integer at halves, so
          // 2.5 hours becomes 2 and 3.5 becomes 4.
          tempInt = Convert.ToInt32(tempRange.Value2);
          if (tempInt != topicToUpdate.Task.DurationInHours)
          {
            topicToUpdate.Task.DurationInHours = tempInt;
          }

          tempRange = (Range)xlProjectsheet.Cells[CurrentRow, 7];
          string nextAssigneeName = Convert.ToString(tempRange.Value2);
          // if the next assignee name in Excel is blank at the moment
          if (nextAssigneeName == "")
          {
            tempRange.Value2 = "-";
            tempRange.Cells.Interior.ColorIndex = 2;
          }
          // trim '-' which represents an erased value for the assignee name
          if (nextAssigneeName == "-")
          {
            nextAssigneeName = "";
          }
          if (nextAssigneeName != topicToUpdate.Task.Resources)
          {
            topicToUpdate.Task.Resources = nextAssigneeName;
          }
        }
      }
    }

  }

}
