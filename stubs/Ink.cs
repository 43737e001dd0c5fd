// Stand-in for the Tablet PC handwriting recognizers (Microsoft.Ink): no recognizer is installed here, so
// Recognizers is empty and analysing any strokes fails with one warning, NoMatchingInkRecognizerFound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Microsoft.Ink
{
    /// <summary>The recognizers installed on the system: none here</summary>
    public class Recognizers : IEnumerable
    {
        private readonly List<Recognizer> items = new List<Recognizer>();

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class Recognizer
    {
        public short[] Languages { get; private set; }
    }

    public class Ink : IDisposable
    {
        private readonly Strokes strokes = new Strokes();

        public Strokes Strokes
        {
            get { return strokes; }
        }

        public void CreateStroke(Point[] points)
        {
            strokes.items.Add(points);
        }

        public void Dispose()
        {
        }
    }

    public class Strokes
    {
        internal readonly List<Point[]> items = new List<Point[]>();
    }

    public class InkAnalyzer : IDisposable
    {
        private readonly List<Point[]> strokes = new List<Point[]>();
        private readonly Dictionary<Point[], int> languageIds = new Dictionary<Point[], int>();

        /// <summary>
        /// Both arguments are ignored in this stub, so strokes reach the analyzer only through
        /// AddStrokes; the real analyzer is built over the given Ink.
        /// </summary>
        public InkAnalyzer(Ink ink, object synchronizingObject)
        {
        }

        public void AddStrokes(Strokes strokesToAdd)
        {
            strokes.AddRange(strokesToAdd.items);
        }

        public void SetStrokesLanguageId(Strokes strokesToModify, int languageId)
        {
            foreach (Point[] stroke in strokesToModify.items)
            {
                languageIds[stroke] = languageId;
            }
        }

        /// <summary>Each stroke needs an installed recognizer of its language; none is installed here</summary>
        public AnalysisStatus Analyze()
        {
            List<AnalysisWarning> warnings = new List<AnalysisWarning>();
            foreach (Point[] stroke in strokes)
            {
                int languageId;
                languageIds.TryGetValue(stroke, out languageId);
                if (!HasRecognizer(languageId))
                {
                    warnings.Add(new AnalysisWarning(AnalysisWarningCode.NoMatchingInkRecognizerFound));
                    break;
                }
            }
            return new AnalysisStatus(warnings);
        }

        private static bool HasRecognizer(int languageId)
        {
            foreach (Recognizer recognizer in new Recognizers())
            {
                if (Array.IndexOf(recognizer.Languages, (short)languageId) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        public string GetRecognizedString()
        {
            // Always empty in this stub; the real analyzer returns the text it recognized from the
            // analysed strokes.
            return "";
        }

        public AnalysisAlternateCollection GetAlternates()
        {
            // Always an empty collection here, whereas the real analyzer returns the recognition
            // alternates found by Analyze.
            return new AnalysisAlternateCollection(new List<AnalysisAlternate>());
        }

        public void Abort()
        {
        }

        public void Dispose()
        {
        }
    }

    public class AnalysisStatus
    {
        internal AnalysisStatus(List<AnalysisWarning> pWarnings)
        {
            Warnings = new ReadOnlyCollection<AnalysisWarning>(pWarnings);
        }

        public bool Successful
        {
            get { return Warnings.Count == 0; }
        }

        public ReadOnlyCollection<AnalysisWarning> Warnings { get; private set; }
    }

    public enum AnalysisWarningCode
    {
        NoMatchingInkRecognizerFound
    }

    public class AnalysisWarning
    {
        internal AnalysisWarning(AnalysisWarningCode pWarningCode)
        {
            WarningCode = pWarningCode;
        }

        public AnalysisWarningCode WarningCode { get; private set; }
    }

    public class AnalysisAlternateCollection : ReadOnlyCollection<AnalysisAlternate>
    {
        internal AnalysisAlternateCollection(IList<AnalysisAlternate> pAlternates) : base(pAlternates)
        {
        }
    }

    public class AnalysisAlternate
    {
        public string RecognizedString { get; private set; }
    }
}
