using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using Lorvator.WizTeach.Logging;
using OfficeCore = global::Office;

namespace Lorvator.WizTeach.Office
{
	/// <summary>
	/// Draws freehand strokes and enters text on the active Excel worksheet through the Excel
	/// object model. Each public call first attaches to Excel or starts it.
	/// </summary>
	public class MSExcel
	{
		#region Declare Global Object for .Net Excel Access
		
		//Define macro variable for .Net Excel access
		Excel.Application    oXL;
		Excel.Workbook       oXL_WorkBook;
		Excel.Worksheet      oXL_WorkSheet;

		/// <summary>
		/// Missing.Value is passed for optional COM parameters so they take their defaults.
		/// </summary>
		object oMissing = System.Reflection.Missing.Value;
		object oTrue    = true;
		object oFalse   = false;

		#endregion

		#region Macro Utility

        /// <summary>
        /// Only checks that the ProgID is registered. Excel is not started.
        /// </summary>
        public bool isXLAvailable()
        {
            bool IsXL = false;
            try
            {
                //Set the Reference for Excel Application Object
                Type oType = Type.GetTypeFromProgID("Excel.Application");

                //Throw error if object type is null
                if (oType == null)
                {
                    IsXL = false;
                }
                else
                {
                    IsXL = true;
                }
            }
            catch (Exception ErrExp)
            {
                //Log Error
                string Log     = "Error MsXL:1110: " + ErrExp.ToString();
                string Display = "Error MsXL:1110: " + ErrExp.Message;
                Trace.WriteLine(Display, Log, true);
            }

            return IsXL;
        }
        
        /// <summary>
        /// Tries the running instance's active sheet first, then a new sheet in the active
        /// workbook, then a new workbook, then a new Excel instance. Failures are logged, not
        /// thrown, so the fields can stay null or keep earlier values.
        /// </summary>
        public void GetXLWorkSheet()
		{
			try
			{
				//Get existing Excel Object
				oXL = (Excel.Application)Marshal.GetActiveObject("Excel.Application");
            
				try
				{
					//Get current workbook
					oXL_WorkBook = oXL.ActiveWorkbook;
                    try
                    {
                        //Get current worksheet
                        oXL_WorkSheet = (Excel.Worksheet)oXL_WorkBook.ActiveSheet;
                    }
                    catch
                    {
                        //Create new worksheet
                        oXL_WorkSheet = (Excel.Worksheet)oXL_WorkBook.Worksheets.Add
                            (oMissing, oMissing, oMissing, Excel.XlSheetType.xlWorksheet);
                    }

                    //Maximize Excel's window
					oXL.WindowState = Excel.XlWindowState.xlMaximized;

                    //Activate the application
					oXL.ActiveWindow.Activate();
				}
				catch
				{
					// Reached when no workbook is open or when anything in the block above throws,
					// including the window calls.
					try
					{
						//Create new workbook
						oXL_WorkBook = oXL.Workbooks.Add(
							Excel.XlWBATemplate.xlWBATWorksheet);
						oXL_WorkSheet = (Excel.Worksheet)oXL_WorkBook.ActiveSheet;
					}
					catch (Exception ErrExp)
					{
						//Log Error
						string Log     = "Error MsXL:1111: " + ErrExp.ToString();
						string Display = "Error MsXL:1111: " + ErrExp.Message;
						Trace.WriteLine(Display, Log, true);
					}
				}
			}
			catch
			{
				try
				{
					//Create new application
					oXL = new Excel.Application();

					//Create new workbook
					oXL_WorkBook = oXL.Workbooks.Add(
						Excel.XlWBATemplate.xlWBATWorksheet);

					//Create new worksheet
					oXL_WorkSheet = (Excel.Worksheet)oXL_WorkBook.Worksheets.Add(
						oMissing, oMissing, oMissing, Excel.XlSheetType.xlWorksheet);

                    //Maximize Excel's window
					oXL.WindowState = Excel.XlWindowState.xlMaximized;
				}
				catch (Exception ErrExp)
				{
					//Log Error
					string Log     = "Error MsXL:1112: " + ErrExp.ToString();
					string Display = "Error MsXL:1112: " + ErrExp.Message;
					Trace.WriteLine(Display, Log, true);
				}
			}
			finally
			{
				// Excel is made visible whenever an instance was obtained, whichever path ran.
				if (oXL != null)
					oXL.Visible = true;
			}
		}

		#endregion

		#region Draw Freehand Line Inline

		/// <summary>
		/// pArray holds comma-separated x,y pixel values. Each point is shifted so a 550x400 area
		/// sits centred on the screen, moved by the flash adjustments, made relative to the sheet
		/// origin, then scaled by dpiChange and by 100 over the zoom.
		/// </summary>
		public void DrawFreehand(Screen scrn, string pArray, double xFlashAdjustment, double yFlashAdjustment,
			Color pLineColour, float pLineWeight, float pLineAlpha, Color pFillColour, float pFillAlpha, float dpiChange)
		{
			//Get worksheet and excel application
			GetXLWorkSheet();

			//Create a line to set starting point of the drawing
			Excel.Shape addLine     = oXL_WorkSheet.Shapes.AddLine(0, 0, 0, 0);
						// The zero-length line at (0,0) gives the screen pixel position of the
						// sheet origin at the current scroll and zoom. If the conversion fails,
						// both offsets stay 0.
						oXL_WorkSheet.Activate();

			//Check if zoom is not set to 100%
			double Zoom      = 100;
			double xLineLoc  = 0;
			double yLineLoc  = 0;

			//Get next window location since it depends on zoom
			try
			{
				xLineLoc = oXL.ActiveWindow.PointsToScreenPixelsX((int)(addLine.Left));
				yLineLoc = oXL.ActiveWindow.PointsToScreenPixelsY((int)(addLine.Top));

				//Now delete the line
				addLine.Delete();
			}
			catch (Exception ErrExp)
			{
				//Log Error
				string Log     = "Error MsXL:1113: " + ErrExp.ToString();
				string Display = "Error MsXL:1113: " + ErrExp.Message;
				Trace.WriteLine(Display, Log, true);
			}

			//Format list and resize input to what is use for next builder
			string[] arrPts = pArray.Split(',');
			List<string> lstPts = new List<string>(arrPts);

			//Reduce the number of points to draw
			if (Convert.ToInt32(oXL.Version.Substring(0, oXL.Version.IndexOf('.'))) < 11)
			{
				List<string> arr = new List<string>(0);
				
				//Get earlier points
				double xOld = Convert.ToDouble(lstPts[0]);
				double yOld = Convert.ToDouble(lstPts[1]);
				double xyDifference = 10;

				//Add the begining points
				arr.Add(xOld.ToString());
				arr.Add(yOld.ToString());

				//Have to reduce points
				for (int i = 2; i < lstPts.Count; i += 2)
				{
					//Get new points
					double xNew = Convert.ToDouble(lstPts[i]);
					double yNew = Convert.ToDouble(lstPts[i + 1]);

					//Only pick up ones beyond the threshold
					if ((xOld - xNew < -xyDifference) || (xOld - xNew > xyDifference) ||
						(yOld - yNew < -xyDifference) || (yOld - yNew > xyDifference))
					{
						xOld = Convert.ToDouble(lstPts[i]);
						yOld = Convert.ToDouble(lstPts[i + 1]);

						//Add new double
						arr.Add(xOld.ToString());
						arr.Add(yOld.ToString());
					}
				}

				//Reset to new list
				lstPts = arr;
			}

			//Reset points
			double[] Pts = new double[lstPts.Count];

			//Set the limits
			int xLimit             = 550;
			int yLimit             = 400;

			//Flash position adjustments
			double XAdjustment     = xFlashAdjustment;
			double YAdjustment     = yFlashAdjustment;

			//Adjust the points for horizonal and vertical position screen
			double xPos            = ((scrn.Bounds.Width - xLimit) / 2) + XAdjustment - xLineLoc;
			double yPos            = ((scrn.Bounds.Height - yLimit) / 2) + YAdjustment - yLineLoc;

			//Check if zoom is not set to normal
			try
			{
				Zoom   = (double)oXL.ActiveWindow.Zoom;
			}
			catch
			{
				Zoom   = 100;
			}
			// If reading the zoom fails, 100 is used, so no zoom scaling is applied.
			int iPctNormal = Convert.ToInt32(Zoom);

			//Normalize DPI
			for (int i = 0; i < lstPts.Count; i += 2)
			{
				// With x 100, xPos 345, dpiChange 1 and zoom 200, this gives 100*445/200 = 222.5.
				Pts[i]     = ((100 * (dpiChange * (Convert.ToDouble(lstPts[i]) + xPos))) / iPctNormal);
				Pts[i + 1] = ((100 * (dpiChange * (Convert.ToDouble(lstPts[i + 1]) + yPos))) / iPctNormal);
			}

			//Creat a FreeFormBuilder
			Excel.FreeformBuilder FreeFormBuilder = oXL_WorkSheet.Shapes.BuildFreeform
				(OfficeCore.MsoEditingType.msoEditingAuto, (float)Pts[0], (float)Pts[1]);

			// A failing node is logged and skipped, so the rest of the stroke is still added.
			for (int i = 2; i < Pts.Length; i += 2)
			{
				//Initial segment type straight
				OfficeCore.MsoSegmentType segType = OfficeCore.MsoSegmentType.msoSegmentLine;

				//Check if earlier than version 11.0
				if (Convert.ToInt32(oXL.Version.Substring(0, oXL.Version.IndexOf('.'))) < 11)
				{
					segType = OfficeCore.MsoSegmentType.msoSegmentCurve;
				}

				try
				{
					//Add nodes
					FreeFormBuilder.AddNodes(
						segType,
						OfficeCore.MsoEditingType.msoEditingAuto,
						(float)Pts[i], (float)Pts[i + 1],
						oMissing, oMissing, oMissing, oMissing);
				}
				catch (Exception ErrExp)
				{
					//Log Error
					string Log     = "Error MsXL:1114: " + ErrExp.ToString();
					string Display = "Error MsXL:1114: " + ErrExp.Message;
					Trace.WriteLine(Display, Log, true);
				}
			}

			try
			{
				//Convert to shape
				Excel.Shape lineDrawn = FreeFormBuilder.ConvertToShape();

				//Set the line color and weight
				lineDrawn.Line.ForeColor.RGB    = ColorTranslator.ToOle(pLineColour);
				// Weight is scaled like the points. Transparency is the inverse of alpha, so alpha
				// 0.8 gives 0.2.
				lineDrawn.Line.Weight           = (float)((100 * (dpiChange * pLineWeight)) / iPctNormal);
				lineDrawn.Line.Transparency     = (1 - pLineAlpha);
			}
			catch (Exception ErrExp)
			{
				//Log Error
				string Log     = "Error MsXL:1115: " + ErrExp.ToString();
				string Display = "Error MsXL:1115: " + ErrExp.Message;
				Trace.WriteLine(Display, Log, true);
			}
		}

		#endregion

		#region Input Keyboard Text

		/// <summary>
		/// Writes the text into every cell of the selection. In cell edit mode, the text is typed
		/// once into the cell being edited and the loop stops.
		/// </summary>
		public void InputText(string pText)
		{
			//Get worksheet and excel application
			GetXLWorkSheet();

			//Select input range
			Excel.Range inputRange = (Excel.Range)oXL.Selection;
			foreach (Excel.Range cell in inputRange.Cells)
			{
				//Need to check if in edit mode to cancel editcell mode
				if (IsEditMode())
				{
					//Enter text for activecell, typing SendKeys' special characters as they are
					SendKeys.SendWait(System.Text.RegularExpressions.Regex.Replace(pText, @"[+^%~(){}\[\]]", "{$0}"));
					break;
				}
				else
				{
					//Enter text
					cell.Value = pText;
				}
			}
		}
		
		#endregion

		#region Check for Worksheet EditMode

		//Check if excel in edit mode
		private bool IsEditMode()
		{
			//Get menu control for edit cell mode
			int xlEditCell      = 18;
			// Edit mode is inferred from this control being disabled. If the control is not found,
			// the method reports false.
			OfficeCore.CommandBarControl xlEditControl = oXL.CommandBars["Worksheet Menu Bar"].FindControl
			        (OfficeCore.MsoControlType.msoControlButton, xlEditCell, oMissing, oMissing, oTrue);

			//Check if control is not null and disabled
			if (xlEditControl != null && xlEditControl.Enabled == false)
			{
				//In editmode return true
				return true;
			}

			//Not in editmode return false
			return false;
		}

		#endregion
	}
}
