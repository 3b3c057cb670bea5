/*
 * Writes a mind-map topic tree into an Excel worksheet, one row per written topic, with columns A
 * to G holding the text, start, due date, completion, priority, duration in hours and resources.
 * GenerateTopics walks the children depth-first and recurses into each child. It passes a running
 * row count down and returns the updated count so that numbering continues across subtrees. It
 * relies on the sheet, the progress form, the resource table and the trial flag already being set.
 */
using System;
using System.Drawing;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using Mindjet.MindManager.Interop;
using System.Windows.Forms;
using System.Collections;
using zalmeRa.TwoWayXLS;

namespace zalmeRa.OneWayXLS
{
	public class ToExcel {

        /// <summary>
        /// Every cell is written through get_Range on this sheet.
        /// </summary>
        Worksheet xlProjectsheet;

		// Store a reference to the activated document object.
		private Document mmDocument;

		// Storing Resources
		Hashtable Resources;

		private frmProgress ProgressForm;

		/// <summary>
		/// When true, filtering is ignored and only the first rows are written.
		/// </summary>
		private bool isTrial;

		//
		// Generate Excel Document
		//
		private int GenerateTopics(Topic mmParentTopic, int TopicLevel, int RowNumber) {

		string Resource;
		int ResourceColorIndex;
		float PercentComplete;
		int Duration;
		string Priority;
		string StartDate;
		string EndDate;

		string Comments;

		// Keeps the count on entry to find the rows this call and its descendants wrote.
		int NewRowNumber = RowNumber;
		int TopicCount = mmParentTopic.AllSubTopics.Count;
		Topic currTopic;
		Microsoft.Office.Interop.Excel.Range range;

			// Enumerate through all children topics
			for (int i = 1; i <= TopicCount; i++) {
				// Progress advances once per top-level child only.
				if (TopicLevel == 1) {
					ProgressForm.SetStep();
				}

				// Obtain reference to child topic by its index.
				currTopic = mmParentTopic.AllSubTopics[i];

				// Check if filtered or trial version
				if (isTrial ? (RowNumber <= 15) : (!currTopic.Filtered)) {

					// In trial mode a topic is written only while the count, checked before this
					// increment, is at most 15. Otherwise only unfiltered topics are written.
					RowNumber++;

					// Get topic text
					string myValue = currTopic.Text;

					// Get some stuff
					PercentComplete = currTopic.Task.Complete;
					Priority = currTopic.Task.Priority.ToString();
							Duration = currTopic.Task.DurationInHours;
					Resource = currTopic.Task.Resources;
					StartDate = currTopic.Task.StartDate.ToString(new System.Globalization.CultureInfo("en-US"));
					EndDate = currTopic.Task.DueDate.ToString(new System.Globalization.CultureInfo("en-US"));

					// Get topic notes
					Comments = currTopic.Notes.Text;

					// Write to Excel
					ProgressForm.SetStatus("Adding '" + currTopic.Text + "'");
					
					// The sheet row is the count plus 3, so with a count of 0 on entry the first
					// topic lands in A4.
					string A1Cell = "A" + (RowNumber + 3).ToString();
					range = xlProjectsheet.get_Range(A1Cell, A1Cell);
					range.Value2 = myValue;

					// Level-1 text gets color index 5, and levels 1 and 2 are bold.
					if (TopicLevel == 1) {
						range.Font.ColorIndex = 5;
					}

					if (TopicLevel < 3) {
						range.Font.Bold = true;
					}
					
					// The en-US text is used only for this test: a date equal to the OLE
					// Automation zero date is written as a dash, and any other date is written as
					// the DateTime itself.
					if (StartDate != "12/30/1899 12:00:00 AM") {
						string B1Cell = "B" + (RowNumber + 3).ToString();
						range = xlProjectsheet.get_Range(B1Cell, B1Cell);
						range.Value2 = currTopic.Task.StartDate;
					}
					else {
						string B1Cell = "B" + (RowNumber + 3).ToString();
						range = xlProjectsheet.get_Range(B1Cell, B1Cell);
						range.Value2 = "-";
					}

					if (EndDate != "12/30/1899 12:00:00 AM") {
						string C1Cell = "C" + (RowNumber + 3).ToString();
						range = xlProjectsheet.get_Range(C1Cell, C1Cell);
						range.Value2 = currTopic.Task.DueDate;
					}
					else {
						string C1Cell = "C" + (RowNumber + 3).ToString();
						range = xlProjectsheet.get_Range(C1Cell, C1Cell);
						range.Value2 = "-";
					}

					// A completion of -1 is written as 0.
					if (PercentComplete.ToString() != "-1") {
						string D1Cell = "D" + (RowNumber + 3).ToString();
						range = xlProjectsheet.get_Range(D1Cell, D1Cell);
						range.Value2 = currTopic.Task.Complete;
					}
					else {
						string D1Cell = "D" + (RowNumber + 3).ToString();
						range = xlProjectsheet.get_Range(D1Cell, D1Cell);
						range.Value2 = 0;
					}

					string E1Cell = "E" + (RowNumber + 3).ToString();
					range = xlProjectsheet.get_Range(E1Cell, E1Cell);
					range.Value2 = currTopic.Task.Priority;

					string F1Cell = "F" + (RowNumber + 3).ToString();
					range = xlProjectsheet.get_Range(F1Cell, F1Cell);
					range.Value2 = currTopic.Task.DurationInHours;

					// Carriage returns become spaces, and a non-empty note becomes a comment on
					// the column A cell, sized to fit its text.
					Comments = Comments.Replace('\r', ' ');
					if (Comments != "")
					{
						string A1CellG = "A" + (RowNumber + 3).ToString();
						range = xlProjectsheet.get_Range(A1CellG, A1CellG);
						range.AddComment(Comments);
						range.Comment.Shape.TextFrame.AutoSize = true;
					}

					if (Resource != "") {
						// get the resource
						int CommaPos = Resource.IndexOf(',');
						// Only the name before the first comma keys the color, and a comma at
						// position 0 leaves the string whole.
						if (CommaPos > 0) {
							Resource = Resource.Substring(0, CommaPos);
						}

						// Do we have a record of this resource
						if (Resources.ContainsKey(Resource)) {
							// The resource table persists across the recursion, so a name keeps
							// one color for the whole export.
							ResourceColorIndex = Convert.ToInt32(Resources[Resource]);
						}
						else {
							// A new name gets Count + 5, so the first is 5 and the second 6; the
							// cell still shows the full resource list.
							ResourceColorIndex = Resources.Count + 5;
							Resources.Add(Resource, ResourceColorIndex);
						}
						string G1Cell = "G" + (RowNumber + 3).ToString();
						range = xlProjectsheet.get_Range(G1Cell, G1Cell);
						range.Interior.ColorIndex = ResourceColorIndex;

						range.Value2 = currTopic.Task.Resources;

					}
					else {
						string G1Cell = "G" + (RowNumber + 3).ToString();
						range = xlProjectsheet.get_Range(G1Cell, G1Cell);
						range.Value2 = "-";
					}
				}

				// Subtopics of topic
				if (TopicLevel <= 8) {
					// Recursion runs even for skipped topics, so their subtopics can still be
					// written; a level-9 call makes no further call.
					RowNumber = GenerateTopics(currTopic, TopicLevel + 1, RowNumber);
				}
			}

			// Groups the rows written below a parent, but not at level 1. For example, entering
			// with count 5 and leaving with 8 groups rows 9:11.
			if (RowNumber > NewRowNumber && TopicLevel > 1)
			{
				range = xlProjectsheet.get_Range(NewRowNumber + 4 + ":" + (RowNumber + 3), Type.Missing);
				range.Group(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
			}
			// The caller carries on numbering from this count.
			return RowNumber;
		}

	}

}
