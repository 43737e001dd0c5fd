/*
 * Draws freehand strokes and inserts text into a PowerPoint presentation through COM automation.
 * GetPPTPresentation attaches to a running PowerPoint or starts one, picks or creates the
 * presentation and target slide, and sets the shared running and usePptDrawing flags. DrawFreehand
 * and InputText call it first and then rely on oPPT, oPPT_Presentation, oPPT_Slide and running.
 * DrawFreehand maps screen points to slide points by subtracting the slide's on-screen origin and
 * dividing by the zoom, then builds a freeform shape from them. The major version parsed from the
 * application's Version string switches point thinning, segment type and a focus step.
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
	/// Freehand annotating, scribble shape creation, and text input in Powerpoint 2000,2002, and 2003 using the Powerpoint Object Model
	/// </summary>
	public class MSPPT
	{
		/// <summary>
		/// Set by GetPPTPresentation on each call; when its attempts fail and are only logged,
		/// these fields keep the previous call's values or stay null.
		/// </summary>
		private PowerPoint.Application oPPT;
		private PowerPoint.Presentation oPPT_Presentation;
		private PowerPoint.Slide oPPT_Slide;

		object oMissing = System.Reflection.Missing.Value;
		
        object oTrue = true; 
		object oFalse = false;
		/// <summary>
		/// True when the active presentation's slideshow window is full screen; DrawFreehand uses
		/// it to choose between slideshow and normal-view coordinates.
		/// </summary>
		public bool running = false;
		/// <summary>
		/// Set only when the version is below 11 and a slideshow is running, in which case the
		/// slideshow pointer is switched to the pen.
		/// </summary>
		public bool usePptDrawing = false;

		/// <summary>
		/// Returns true if PowerPoint can be created
		/// </summary>
		/// <returns></returns>
		public bool isPPTAvailable() 
		{			
			bool retValue = false;			
			try 
			{
				// Only checks that the ProgID is registered and does not start PowerPoint;
				// GetTypeFromProgID returns null for an unregistered ProgID.
				Type pptType = Type.GetTypeFromProgID("PowerPoint.Application");
				if (pptType == null) 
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
                String ExceptionMessage = "Error MsPPT:1110: " + ex.ToString();
                String ExceptionMessageTitle = "Error MsPPT:1110: " + ex.Message;
                Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, true);
			}
			return retValue;
		} // isPPTAvailable										

		/// <summary>
		/// Get a reference to a Powerpoint presentation to annotate on
		/// </summary>
		public void GetPPTPresentation()
		{
			//open a presenation or use the active one - error if none available													
			try 
			{
				// Throws when no PowerPoint instance is registered as running, and the outer catch
				// then starts a new one.
				oPPT = (PowerPoint.Application) Marshal.GetActiveObject("PowerPoint.Application");
                try
                {
                    // Throws when no presentation is open, which leads to the catch that adds a
                    // new presentation.
                    oPPT_Presentation = oPPT.ActivePresentation;
                    // running is reset only after ActivePresentation succeeds; if that call
                    // throws, running keeps its previous value.
                    running = false;
                    try
                    {
                        // SlideShowWindow throws when no slideshow is open, and the empty catch
                        // leaves running false.
                        if (oPPT_Presentation.SlideShowWindow.IsFullScreen == global::Office.MsoTriState.msoTrue)
                            running = true;
                    }
                    catch { }
                    // The major version is the text before the first dot, so "11.0" gives 11.
                    if (Convert.ToInt32(oPPT.Version.Substring(0, oPPT.Version.IndexOf('.'))) < 11 && running)
                    {                        
                        usePptDrawing = true;
                        oPPT_Slide = oPPT_Presentation.SlideShowWindow.View.Slide;
                        oPPT_Presentation.SlideShowWindow.View.PointerType = PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen;
                        oPPT_Presentation.SlideShowWindow.Activate();
                    }
                    else
                    {
                        usePptDrawing = false;
                        //open normal and use autoshape drawing on the first slide
                        try
                        {
                            // Slides.Item is 1-based and throws on an empty presentation, so a
                            // title-only slide is added at position 1 instead.
                            oPPT_Slide = oPPT_Presentation.Slides.Item(1);
                        }
                        catch
                        {
                            try
                            {
                                oPPT_Slide = oPPT_Presentation.Slides.Add(1, PowerPoint.PpSlideLayout.ppLayoutTitleOnly);
                            }
                            catch (Exception ex)
                            {
                                String ExceptionMessage = "Error MsPPT:1111: " + ex.ToString();
                                String ExceptionMessageTitle = "Error MsPPT:1111: " + ex.Message;
                                Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, true);
                            }
                        }

                        try
                        {
                            oPPT.WindowState = PowerPoint.PpWindowState.ppWindowMaximized;
                        }
                        catch (Exception ex)
                        {
                            String ExceptionMessage = "Error MsPPT:1112: " + ex.ToString();
                            String ExceptionMessageTitle = "Error MsPPT:1112: " + ex.Message;
                            Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, true);
                        }
                    }
                }
                catch
                {
                    try 
			        {
				        oPPT_Presentation = oPPT.Presentations.Add(global::Office.MsoTriState.msoTrue);
				        oPPT_Slide = oPPT_Presentation.Slides.Add(1, PowerPoint.PpSlideLayout.ppLayoutTitleOnly);
			        }
			        catch (Exception ex)
			        {
                        String ExceptionMessage = "Error MsPPT:1113: " + ex.ToString();
                        String ExceptionMessageTitle = "Error MsPPT:1113: " + ex.Message;
                        Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, true);
			        }
                }
            }
			catch 
			{
				try 
				{
					// Reached when attaching failed. If creating the application also fails, oPPT
					// can remain null, and the Visible call in the finally block then throws into
					// its own logged catch.
					oPPT = new PowerPoint.Application();
					oPPT_Presentation = oPPT.Presentations.Add(global::Office.MsoTriState.msoTrue);                    
                    oPPT_Slide = oPPT_Presentation.Slides.Add(1, PowerPoint.PpSlideLayout.ppLayoutTitleOnly);
                    oPPT.WindowState = PowerPoint.PpWindowState.ppWindowMaximized;
				}
				catch (Exception ex)
				{
                    String ExceptionMessage = "Error MsPPT:1115: " + ex.ToString();
                    String ExceptionMessageTitle = "Error MsPPT:1115: " + ex.Message;
                    Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, false);
				}
			}
			finally 
			{
				try 
				{
					// Runs after every path so that the application window is shown.
					oPPT.Visible = global::Office.MsoTriState.msoTrue;
				}
				catch (Exception ex)
				{
                    String ExceptionMessage = "Error MsPPT:1116: " + ex.ToString();
                    String ExceptionMessageTitle = "Error MsPPT:1116: " + ex.Message;
                    Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, true);
				}
			}
		} //GetPPTPresentation

		public void StopPPTInk()
		{
			try 
			{
				// Returns the slideshow pointer to the automatic arrow. Any error, for example
				// when no slideshow window exists, is ignored.
				oPPT_Presentation.SlideShowWindow.View.PointerType = PowerPoint.PpSlideShowPointerType.ppSlideShowPointerAutoArrow;
			}
			catch{}
		} //StopPPTInk

		public void DrawFreehand(Screen scrn, String pArray, System.Double xFlashAdjustment, System.Double yFlashAdjustment, System.Drawing.Color pLineColour, float pLineWeight, float pLineAlpha, System.Drawing.Color pFillColour, float pFillAlpha, float dpiChange)
		{
			
            // Reacquires the application, presentation and slide on every stroke, which also
            // refreshes running.
            GetPPTPresentation();

		    //Place a trigger line on the powerpoint prior to drawing
            PowerPoint.Shape oTrigger = oPPT_Slide.Shapes.AddLine(0, 0, 0, 0);

		    // The zero-length line at slide point (0,0) marks the slide's top-left corner, and in
		    // normal view its screen pixels give the slide origin. The target slide is then
		    // switched to the one shown in the slideshow or selected in the editor.
		    if (oPPT.ActivePresentation.Slides.Count > 0)
		    {                    
			    if (running)
			    {
				    oPPT_Slide = oPPT_Presentation.Slides.Item(oPPT.ActivePresentation.SlideShowWindow.View.Slide.SlideIndex);
			    }
			    else
			    {
				    oPPT_Slide = oPPT_Presentation.Slides.Item(oPPT.ActiveWindow.Selection.SlideRange.SlideIndex);
			    }
		    }

		    // Switching to normal view and the slide pane makes ActiveWindow refer to the slide
		    // area that the pixel conversion below reads from.
		    if (!running)
		    {
				    PowerPoint._Application powerpointwindow = oPPT_Presentation.Application; // Return the application window
				    powerpointwindow.Activate();
				    oPPT.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewNormal;  // Display the normal view
				    oPPT.ActiveWindow.Panes.Item(2).Activate();	// activate the slide area so we can draw on it		
		    }
		    int LTSlideX = 0;
		    int LTSlideY = 0;

		    float divWidth;	//using divWidth, so width % can be equated
		    // Screen pixels per slide point on each axis. In a full-screen slideshow, the axis
		    // with the smaller ratio is the one the slide fills.
		    divWidth = ((float)scrn.Bounds.Width / (float)(oPPT.ActivePresentation.PageSetup.SlideWidth));				
		    float divHeight;
            divHeight = ((float)scrn.Bounds.Height / (float)(oPPT.ActivePresentation.PageSetup.SlideHeight));

		    if (running)
		    {
				    float divScale;
				    // The slideshow keeps the aspect ratio and centres the slide, so the unused
				    // border is split in half. For a 1920x1080 screen and a 720x540-point slide,
				    // divWidth is 2.67 and divHeight is 2.0. That gives a scale of 1080/540 = 2, a
				    // spare width of 1920 - 1440 = 480, and so LTSlideX = 240 and LTSlideY = 0.
				    if (divWidth < divHeight)
				    {
					    divScale = ((float)scrn.Bounds.Width / (float)oPPT.ActivePresentation.PageSetup.SlideWidth);
					    float divHeight2 = ((float)scrn.Bounds.Height - ((float)oPPT.ActivePresentation.PageSetup.SlideHeight * divScale));						
					    LTSlideX = 0;
					    LTSlideY = System.Convert.ToInt32(divHeight2 / 2);
				    }
				    else
				    {
					    divScale = ((float)scrn.Bounds.Height / (float)oPPT.ActivePresentation.PageSetup.SlideHeight);
					    float divWidth2 = ((float)scrn.Bounds.Width - ((float)oPPT.ActivePresentation.PageSetup.SlideWidth * divScale));						
					    LTSlideX = System.Convert.ToInt32(divWidth2 / 2);						
					    LTSlideY = 0;
				    }
				    oTrigger.Delete();
		    }
		    else
		    {
			    try
			    {
				    // Converts the trigger's slide-point position to screen pixels; if this fails,
				    // the origin stays at 0,0.
				    LTSlideX = oPPT.ActiveWindow.PointsToScreenPixelsX(oTrigger.Left);
				    LTSlideY = oPPT.ActiveWindow.PointsToScreenPixelsY(oTrigger.Top);						
				    oTrigger.Delete();                    
			    }
			    catch (Exception ex)
			    {
                    String ExceptionMessage = "Error MsPPT:1117: " + ex.ToString();
                    String ExceptionMessageTitle = "Error MsPPT:1117: " + ex.Message;
                    Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, true);
			    }
		    }

		    string[] s2 = pArray.Split(',');            
            List<string> s = new List<string>(s2);

            // For version 11 and below, a point is kept only if its x or y differs by more than
            // epsilon from the last kept point, and the first point is always kept. For example,
            // (0,0),(5,3),(12,0) keeps (0,0) and (12,0). Values are turned back into strings with
            // the current culture, matching the later parse.
            if (Convert.ToInt32(oPPT.Version.Substring(0, oPPT.Version.IndexOf('.'))) <= 11)
            {
                List<string> outS = new List<string>(0);
                double xp = Convert.ToDouble(s[0]);
                double yp = Convert.ToDouble(s[1]);
                double epsilon = 10;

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
		    float fa = (float)xFlashAdjustment;
		    float ff = (float)yFlashAdjustment;
		    // Treats each point as relative to a 550x400 area centred on the screen, adds the
		    // flash adjustment and subtracts the slide origin. The halving is integer division:
		    // for a 1920-wide screen with LTSlideX 240 and no adjustment, (1920-550)/2 = 685, so
		    // f1 = 445.
		    float f1 = (((scrn.Bounds.Width - ChildWinWidth)) / 2) + fa - LTSlideX;
		    float f2 = ((scrn.Bounds.Height - ChildWinHeight) / 2) + ff - LTSlideY;

		    float Zoom = 100; //Zoom factor for token

		    if(running)
		    {
			    // In a slideshow, View.Zoom is read and then replaced by the window-to-slide size
			    // ratio on the filled axis, as a percentage. A window width of 1920 over a slide
			    // width of 720 gives 266.7.
			    Zoom = oPPT.ActivePresentation.SlideShowWindow.View.Zoom;

			    if (divWidth < divHeight)
				    Zoom = ((float)oPPT.ActivePresentation.SlideShowWindow.Width / (float)oPPT.ActivePresentation.PageSetup.SlideWidth) * 100;
			    else
				    Zoom = ((float)oPPT.ActivePresentation.SlideShowWindow.Height / (float)oPPT.ActivePresentation.PageSetup.SlideHeight) * 100;
		    }
		    else
		    {
			    Zoom = oPPT.ActiveWindow.View.Zoom;
		    }

		    // Each value becomes 100 * dpiChange * (value + f1) / Zoom in slide points. For
		    // example, x 100 with f1 445, dpiChange 1 and Zoom 100 gives 545.
		    for (int i = 0; i < s.Count; i += 2)
		    {
			    p[i] = (100 * dpiChange * (Convert.ToDouble(s[i]) + f1)) / Zoom;
                p[i + 1] = (100 * dpiChange * (Convert.ToDouble(s[i + 1]) + f2)) / Zoom;
		    }

		    // The first point starts the freeform, and each later pair adds one node.
		    PowerPoint.FreeformBuilder freeShapeBuilder = (PowerPoint.FreeformBuilder)oPPT_Slide.Shapes.BuildFreeform(global::Office.MsoEditingType.msoEditingAuto, (float)p[0], (float)p[1]);

		    for (int i = 2; i < p.Length; i = i + 2)
		    {
			    global::Office.MsoSegmentType segType = global::Office.MsoSegmentType.msoSegmentLine;  // If 2003 then user line

			    // Below version 11 the nodes are curves; otherwise they are straight lines. A node
			    // that fails is logged and skipped, so the shape is still built from the remaining
			    // nodes.
			    if (Convert.ToInt32(oPPT.Version.Substring(0, oPPT.Version.IndexOf('.'))) < 11)
			    {
				    segType = global::Office.MsoSegmentType.msoSegmentCurve;
			    }

			    try
			    {
				    freeShapeBuilder.AddNodes(segType, global::Office.MsoEditingType.msoEditingAuto, (float)p[i], (float)p[i + 1], (float)(0), (float)(0), (float)(0), (float)(0));
			    }
			    catch (Exception ex)
			    {
                    String ExceptionMessage = "Error MsPPT:1118: " + ex.ToString();
                    String ExceptionMessageTitle = "Error MsPPT:1118: " + ex.Message;
                    Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, true);
			    }				
		    }

		    try
		    {

			    PowerPoint.Shape oFreeShape = freeShapeBuilder.ConvertToShape();
			    int lngColor = ColorTranslator.ToOle(pLineColour);
			    oFreeShape.Line.ForeColor.RGB = lngColor;
			    // The weight uses the same scale as the coordinates: weight 2 at Zoom 200 with
			    // dpiChange 1 gives 1 point. Transparency is the inverse of alpha, so alpha 0.8
			    // gives 0.2.
			    oFreeShape.Line.Weight = (float)(100 * dpiChange * pLineWeight) / Zoom;
			    oFreeShape.Line.Transparency = 1 - pLineAlpha;

			    //We need to create a new shape after inking to give it focus.  Get the version number of the app
			    if (Convert.ToInt32(oPPT.Version.Substring(0, oPPT.Version.IndexOf('.'))) == 12)
			    {
				    oFreeShape = oPPT_Slide.Shapes.AddLine(0, 0, 0, 0);
				    oFreeShape.Delete();
			    }
		    }
		    catch(Exception ex)
		    {
                String ExceptionMessage = "Error MsPPT:1119: " + ex.ToString();
                String ExceptionMessageTitle = "Error MsPPT:1119: " + ex.Message;
                Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, true);
		    }
        }

		public void InputText(String pText)
		{
			GetPPTPresentation();
			
			// Text goes to the slide selected in the editor window.
			if (oPPT.ActivePresentation.Slides.Count > 0)
			{				
				oPPT_Slide = oPPT_Presentation.Slides.Item(oPPT.ActiveWindow.Selection.SlideRange.SlideIndex);
			}

			PowerPoint.Selection oSelection;
			oSelection = oPPT.ActiveWindow.Selection;
			
			// Targets are tried in order: the selected text range, then the text frame of a
			// selected shape, then a new 300x300 textbox at (10,10) on the slide. Assigning Text
			// replaces whatever the chosen range held, and the trailing space keeps consecutive
			// calls from running words together.
			try
			{
				oSelection.TextRange.Text = pText + " ";
			}
			catch
			{
				try
				{
					oSelection.ShapeRange.TextFrame.TextRange.Text = pText + " ";					
                }
				catch
				{
					try
					{
                            PowerPoint.Shape oTxbChallenge = oPPT_Slide.Shapes.AddTextbox(global::Office.MsoTextOrientation.msoTextOrientationHorizontal, 10, 10, 300, 300);							
                            oTxbChallenge.TextFrame.TextRange.Text = pText + " ";
					}
					catch (Exception ex)
					{
                        String ExceptionMessage = "Error MsPPT:1120: " + ex.ToString();
                        String ExceptionMessageTitle = "Error MsPPT:1120: " + ex.Message;
                        Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, true);
					}
				}
			}
		}//InputText
	}

}
