/*
 * Draws freehand strokes and types text into a Word document through COM automation.
 * GetWordDocument attaches to a running Word or starts one, uses the active document or adds one,
 * and leaves oWord and oWordDoc for DrawFreehand and InputText, both of which call it first.
 * DrawFreehand finds the document origin on screen with a temporary shape, converts screen points
 * to document points using the pane's zoom, and builds a freeform line. InputText types at the
 * selection with overtype temporarily turned off.
 */
using System;
using System.Drawing;

using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Lorvator.WizTeach.Office
{
	/// <summary>
	/// Freehand annotating, scribble shape creation, and text input in Word 2000,2002, and 2003 using the Word Object Model
	/// </summary>
	public class MSWord
	{
		/// <summary>
		/// Set by GetWordDocument; when its attempts fail, these fields keep the previous call's
		/// values or stay null.
		/// </summary>
		Word.Application oWord;
		Word.Document oWordDoc;

		object oMissing = System.Reflection.Missing.Value;

		object oTrue = true;
		object oFalse = false;

		public bool isWordAvailable()
		{
			bool retValue = false;
			try 
			{
				// Checks registration only and does not start Word.
				Type wordType = Type.GetTypeFromProgID("Word.Application");
				if (wordType == null) 
				{
					retValue = false;
				}
				else 
				{
					retValue = true;
				}
			}
			catch (Exception ex)
			{
                String ExceptionMessage = "Error MsWord:1110: " + ex.ToString();
                String ExceptionMessageTitle = "Error MsWord:1110: " + ex.Message;
                Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, false);
			}
			return retValue;
		} // isWordAvailable										

		/// <summary>
		/// Get a reference to a Word Document to annotate on
		/// </summary>
		public void GetWordDocument()
		{
			//open a document or use the active one - error if none available															
			try
			{
				try
				{
					try
					{
						// Throws when Word is not running, which leads to starting a new instance.
						oWord = (Word.Application) Marshal.GetActiveObject("Word.Application");
						try
						{
							// ActiveDocument throws when no document is open. The catch then adds
							// a blank document but does not maximize or activate the window.
							oWordDoc = oWord.ActiveDocument;						
							oWord.WindowState = Word.WdWindowState.wdWindowStateMaximize;
							oWord.Activate(); 
						}
						catch
						{
							try 
							{
								// Passing Missing.Value by ref leaves each optional parameter at
								// its default.
								oWordDoc = oWord.Documents.Add(ref oMissing, ref oMissing, ref oMissing, ref oMissing);							
							}
							catch(Exception ex)
							{
                                String ExceptionMessage = "Error MsWord:1111: " + ex.ToString();
                                String ExceptionMessageTitle = "Error MsWord:1111: " + ex.Message;
                                Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, true);
							}
						}
					}
					catch 
					{
						try 
						{
							oWord = new Word.Application();
                            
							oWordDoc = oWord.Documents.Add(ref oMissing, ref oMissing, ref oMissing, ref oMissing);
							oWord.WindowState = Word.WdWindowState.wdWindowStateMaximize;
						}
						catch (Exception ex)
						{
                            String ExceptionMessage = "Error MsWord:1112: " + ex.ToString();
                            String ExceptionMessageTitle = "Error MsWord:1112: " + ex.Message;
                            Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, true);
						}
					}
				}
				finally 
				{
					// Runs on every path. If no application was obtained, this throws and the
					// outer catch logs it.
					oWord.Visible = true;
				}
			}
			catch (Exception ex)
			{
                String ExceptionMessage = "Error MsWord:1113: " + ex.ToString();
                String ExceptionMessageTitle = "Error MsWord:1113: " + ex.Message;
                Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, true);
			}
		}

		public void DrawFreehand(System.Windows.Forms.Screen scrn, String pArray, System.Double xFlashAdjustment, System.Double yFlashAdjustment, System.Drawing.Color pLineColour, float pLineWeight, float pLineAlpha, System.Drawing.Color pFillColour, float pFillAlpha, float dpiChange)
		{		
			GetWordDocument();			

		    try
			{
                // GetPoint returns the screen left, top, width and height in pixels of this
                // zero-size line at document point (0,0), which gives the document origin on
                // screen.
                Word.Shape oTrigger = oWordDoc.Shapes.AddLine(0, 0, 0, 0);
				int LTSlideX=0;
				int LTSlideY=0;		
				int triggerWidth=0;
				int triggerHeight=0;

				//this gets the topleft of form window on screen
				oWordDoc.ActiveWindow.GetPoint(ref LTSlideX, ref LTSlideY, ref triggerWidth, ref triggerHeight, oTrigger);                
                oTrigger.Delete();
				
				string[] s2 = pArray.Split(',');

                List<string> s = new List<string>(s2);

                // Below version 11 the points are thinned: a point is kept only when x or y moves
                // more than 10 from the last kept point. The int version is compared with 11.0 as
                // a double, which gives the same result as comparing with 11.
                if (Convert.ToInt32(oWord.Version.Substring(0, oWord.Version.IndexOf('.'))) < 11.0)
                {
                    List<string> outS = new List<string>(0);
                    double xp = Convert.ToDouble(s[0]);
                    double yp = Convert.ToDouble(s[1]);
                    double epsilon = 10.0;

                    outS.Add(xp.ToString());
                    outS.Add(yp.ToString());

                    for (int i = 2; i < s.Count; i += 2)
                    {
                        if ((xp - Convert.ToDouble(s[i])) < -epsilon || (xp - Convert.ToDouble(s[i])) > epsilon
                            || (yp - Convert.ToDouble(s[i + 1])) < -epsilon || (yp - Convert.ToDouble(s[i + 1])) > epsilon)
                        {
                            xp = Convert.ToDouble(s[i]);
                            yp = Convert.ToDouble(s[i + 1]);
                            outS.Add(xp.ToString());
                            outS.Add(yp.ToString());
                        }
                    }

                    s = outS;
                }

				double[] p = new double[s.Count];

				int ChildWinWidth = 550;
				int ChildWinHeight = 400;
				
                // Uses the same mapping as the PowerPoint path: a centred 550x400 area, plus the
                // flash adjustment, minus the origin. The integer halving truncates before the
                // float cast, so (1025 - 550) / 2 = 237.
                double f1 = (float)((scrn.Bounds.Width - ChildWinWidth) / 2) + xFlashAdjustment - LTSlideX;
				double f2 = (float)((scrn.Bounds.Height - ChildWinHeight) / 2) + yFlashAdjustment - LTSlideY;

				for (int i = 0; i < s.Count; i += 2)
				{
					// Divides by the active pane's zoom percentage, which is read again for every
					// coordinate. For example, x 50 with f1 300, dpiChange 1 and zoom 200 gives
					// 175 points.
					p[i] = (100 * dpiChange * (Convert.ToDouble(s[i]) + f1)) / oWordDoc.ActiveWindow.ActivePane.View.Zoom.Percentage;
                    p[i + 1] = (100 * dpiChange * (Convert.ToDouble(s[i + 1]) + f2)) / oWordDoc.ActiveWindow.ActivePane.View.Zoom.Percentage;
				}

                Word.FreeformBuilder freeShapeBuilder = (Word.FreeformBuilder)oWordDoc.Shapes.BuildFreeform(global::Office.MsoEditingType.msoEditingCorner, (float)p[0], (float)p[1]);

                // Nodes normally start at the fourth point (index 6), so the second and third
                // points are not added. With three or fewer points, they start at the third point
                // (index 4). Five points give nodes from points four and five, and two points give
                // no nodes.
                int startIndex = 6;
                int length = p.Length / 2;
                if (length <= 3)
                {
                    startIndex = 4;
                }

                // Each node is added with a corner editing type, and a node that fails is logged
                // and the loop continues.
                for (int i = startIndex; i < p.Length; i += 2)
                {

                    try
                    {
                        global::Office.MsoSegmentType segType = global::Office.MsoSegmentType.msoSegmentLine;  // If 2003 then user line

                        if (Convert.ToInt32(oWord.Version.Substring(0, oWord.Version.IndexOf('.'))) < 11.0)
                        {
                            segType = global::Office.MsoSegmentType.msoSegmentCurve;
                        }

                        freeShapeBuilder.AddNodes(segType, global::Office.MsoEditingType.msoEditingCorner, (float)p[i], (float)p[i + 1], 0, 0, 0, 0);
                    }
                    catch (Exception ex)
                    {
                        String ExceptionMessage = "Error MsWord:1114: " + ex.ToString();
                        String ExceptionMessageTitle = "Error MsWord:1114: " + ex.Message;
                        Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, false);
                    }
                }

				try
				{
					Word.Shape oFreeShape;

				    oFreeShape = freeShapeBuilder.ConvertToShape();
				    int lngColor = ColorTranslator.ToOle(pLineColour);
				    oFreeShape.Line.ForeColor.RGB = lngColor;                            
                    // Scaled like the coordinates: weight 3 at zoom 150 with dpiChange 1 gives 2
                    // points. Transparency is 1 - alpha.
                    oFreeShape.Line.Weight = (float)(100 * dpiChange * pLineWeight) / oWordDoc.ActiveWindow.ActivePane.View.Zoom.Percentage;

				    oFreeShape.Line.Transparency = 1 - pLineAlpha;
				}
				catch(Exception ex)
				{
                    String ExceptionMessage = "Error MsWord:1115: " + ex.ToString();
                    String ExceptionMessageTitle = "Error MsWord:1115: " + ex.Message;
                    Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, true);
				}
			}
			catch(Exception ex)
			{
                String ExceptionMessage = "Error MsWord:1116: " + ex.ToString();
                String ExceptionMessageTitle = "Error MsWord:1116: " + ex.Message;
                Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, true);
			}
        }      

        public void InputText(String pText)
		{

			// The selection is taken after GetWordDocument, so it belongs to whichever Word
			// instance that call attached to or started.
			GetWordDocument();
			Word.Selection oSelection = oWord.Selection;
			
			//Determines if you are in insert or overwrite mode when typing in Word.
			bool isOvertypeMode = oWord.Options.Overtype;

			//If in "Overtype" mode 
			if (oWord.Options.Overtype == true)
				oWord.Options.Overtype = false;

			// Only an insertion point or a normal text selection receives text. Any other
			// selection type leaves the document unchanged, but the overtype setting is still
			// restored.
			if (oSelection.Type == Word.WdSelectionType.wdSelectionIP)
			{
				//In selection line is a text input point
				oSelection.TypeText(pText + " ");
			}
			else if (oSelection.Type == Word.WdSelectionType.wdSelectionNormal)
			{
				//In selection, is highlighted text								
				if (oWord.Options.ReplaceSelection)
				{
					// With ReplaceSelection on, typing would replace the highlighted text, so
					// collapsing to its start inserts the text before it instead.
					object direction = Word.WdCollapseDirection.wdCollapseStart;				
					oSelection.Collapse(ref direction);					
				}
				
				oSelection.TypeText(pText + " ");
			}				

			// Restores the user's original overtype setting, which was saved before it was
			// switched off.
			oWord.Options.Overtype = isOvertypeMode;
		} //InputText
	}
}
