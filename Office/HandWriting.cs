/*
 * Turns handwriting, passed as comma-separated point lists, into recognized text with the
 * Microsoft.Ink analyzer. DoesRecognizerExist checks whether an installed recognizer supports a
 * culture and, as a side effect, stores that culture's LCID in languageId. ReadFromPoints builds
 * one stroke per input string, tags all strokes with the stored LCID and runs the analysis. Call
 * DoesRecognizerExist first when a language other than the default is wanted, because
 * ReadFromPoints never sets languageId itself.
 */
using System;
using System.Globalization;
using Microsoft.Ink;
using System.Drawing;
using System.Text;

namespace Lorvator.WizTeach.Office
{
	/// <summary>
	/// HandWriting support methods
	/// </summary>
	public class HandWriting 
    {
        /// <summary>
        /// Shared with ReadFromPoints and overwritten by every DoesRecognizerExist call, including
        /// one that returns false.
        /// </summary>
        int languageId = 0x0409;//English

        public bool DoesRecognizerExist(CultureInfo Lang)
        {
            languageId = Lang.LCID;
            Recognizers recognizers = new Recognizers();
	        if (recognizers.Count > 0) 
            {			
		        foreach (Recognizer recognizer in recognizers) 
                {
                    try
                    {
                        // Languages holds LCIDs, and the first match in any recognizer ends the
                        // search. An exception while reading one recognizer is logged, and the
                        // next recognizer is tried.
                        foreach (short r in recognizer.Languages)
                        {
                            if (r == languageId)
                            {
                                try
                                {
                                    // Creating and disposing an Ink object checks that the ink
                                    // runtime works. If that throws, the method returns false at
                                    // once without trying the remaining recognizers.
                                    Ink ink = new Ink();
                                    ink.Dispose();
                                    return true;
                                }
                                catch
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        String ExceptionMessage = "Error HW:1110: " + ex.ToString();
                        String ExceptionMessageTitle = "Error HW:1110: " + ex.Message;
                        Logging.Trace.WriteLine(ExceptionMessageTitle, ExceptionMessage, false);
                    }
		        }
                //if we did find a recognizer, we know it was not the requiered one, return without usning missing recognizer
                return false;
	        }
            // Reached only when no recognizer is installed at all.
            return false;
        }		

        public string ReadFromPoints(string[] allStrokeInfo)
        {
            // Uses the default of appending the recognition alternates.
            return ReadFromPoints(allStrokeInfo, true);
        }

        public string ReadFromPoints(string[] allStrokeInfo, bool alternatives)
        {
            

            string readTxt = "";
            Ink ink = new Ink();
            InkAnalyzer inkAnalyzer = new InkAnalyzer(ink, null);
            
            foreach (string StrokePoints in allStrokeInfo)
            {
                // Each string is a flat x,y list: "10.7,20,30,40" gives the points (10,20) and
                // (30,40). Values are parsed with the current culture and truncated to int, so
                // items must come in x,y pairs.
                String[] valuePairs = StrokePoints.Split(',');
                Point[] pList = new Point[valuePairs.Length / 2];
                for (int i = 0; i < valuePairs.Length; i += 2)
                {
                    double x = Convert.ToDouble(valuePairs[i]);
                    double y = Convert.ToDouble(valuePairs[i + 1]);
                    Point p = new Point((int)x, (int)y);
                    pList[i / 2] = p;
                }
                ink.CreateStroke(pList);
            }
            inkAnalyzer.AddStrokes(ink.Strokes);
            // Uses the LCID last stored by DoesRecognizerExist, or the initial value of languageId
            // if it was never called.
            inkAnalyzer.SetStrokesLanguageId(ink.Strokes, languageId);
         



            AnalysisStatus status = inkAnalyzer.Analyze();
	        if (status.Successful) 
            {
                readTxt = "";
                // The best string comes first and each alternate is appended after a "}{" marker,
                // giving for example "cat}{cot}{cut".
                readTxt += inkAnalyzer.GetRecognizedString();                            
                if (alternatives)
                {
                    AnalysisAlternateCollection alternates = inkAnalyzer.GetAlternates();
                    foreach (AnalysisAlternate alternate in alternates)
                    {
                        readTxt = readTxt + "}{" + alternate.RecognizedString;                            
                    }
                }
		        // The analyzer and the ink are released on both branches before either the result
		        // or the failure text is returned.
		        inkAnalyzer.Abort();
                inkAnalyzer.Dispose();
                ink.Dispose();
		        return readTxt;
	        }
            else
            {
                inkAnalyzer.Abort();
                inkAnalyzer.Dispose();
                ink.Dispose();
            }
	        // Failure is reported through the same string return value rather than an exception.
	        // Each warning code goes on its own line, and when there are no warnings a generic
	        // message is returned.
	        StringBuilder message = new StringBuilder();
	        if (status.Warnings.Count > 0) 
            {
		        foreach (AnalysisWarning warning in status.Warnings) 
                {
			        if (message.Length > 0) 
                    {
				        message.Append("\n");
			        }
                    message.Append(warning.WarningCode.ToString());
		        }
		        return "Recognition Failed. Warnings:\n\n" + message.ToString();
	        }
            return "Recognition Failed (unknown reason).";       
        }

	}
}
