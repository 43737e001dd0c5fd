/*
 * Builds XML text for commands sent by the program. ToString turns one instance's settings into a
 * single LorvatorCommand element: the command name goes in an attribute, and the child elements
 * depend on which fields are set. Output ignores those settings. It wraps the strings held in
 * Lists in a LorvatorCommands root, joining them exactly as given.
 */
namespace Lorvator.WizTeach.FlashBox
{
   using System;
   using System.Collections.Generic;
   using System.Text;
   using System.Xml;
   using System.IO;

   public class CommandXml
   {
      private int _questionNo = 0;
      private string _questionType = "";
      private string _answer = "";
      private int _points = 0;
      /// <summary>
      /// An empty string means the HideAll element is left out. CultureName and the two file names
      /// follow the same rule.
      /// </summary>
      private string _hideAll = "";
      private string _cultureName = "";
      private string _QRXfilename = "";
      private string _QPLfilename = "";
      /// <summary>
      /// AllowAnswer and SendResponse are written only when QPLfilename is non-empty; otherwise
      /// they have no effect on the output.
      /// </summary>
      private bool _AllowAnswer = false;
      private bool _SendResponse = false;
      private string _command = "";
      /// <summary>
      /// Holds ready-made XML fragments. Output copies them in order without escaping.
      /// </summary>
      private List<string> _lists = new List<string>();

      public string Command
      {
         get
         {
            return _command;
         }
         set
         {
            _command = value;
         }
      }

      public int QuestionNo
      {
         get
         {
            return _questionNo;
         }
         set
         {
            _questionNo = value;
         }
      }

      public string QuestionType
      {
         get
         {
            return _questionType;
         }
         set
         {
            _questionType = value;
         }
      }

      public string Answer
      {
         get
         {
            return _answer;
         }
         set
         {
            _answer = value;
         }
      }

      public int Points
      {
         get
         {
            return _points;
         }
         set
         {
            _points = value;
         }
      }

      public string HideAll
      {
         get
         {
            return _hideAll;
         }
         set
         {
            _hideAll = value;
         }
      }

      public string CultureName
      {
         get
         {
            return _cultureName;
         }
         set
         {
            _cultureName = value;
         }
      }

      public string QRXfilename
      {
         get
         {
            return _QRXfilename;
         }
         set
         {
            _QRXfilename = value;
         }
      }

      public string QPLfilename
      {
         get
         {
            return _QPLfilename;
         }
         set
         {
            _QPLfilename = value;
         }
      }

      public bool AllowAnswer
      {
         get
         {
            return _AllowAnswer;
         }
         set
         {
            _AllowAnswer = value;
         }
      }

      public bool SendResponse
      {
         get
         {
            return _SendResponse;
         }
         set
         {
            _SendResponse = value;
         }
      }

      /// <summary>
      /// The setter replaces the whole list, so a null value makes Output throw when it reads
      /// Count.
      /// </summary>
      public List<string> Lists
      {
         get
         {
            return _lists;
         }
         set
         {
            _lists = value;
         }
      }

      /// <summary>
      /// With an empty list the result is just "&lt;LorvatorCommands&gt;&lt;/LorvatorCommands&gt;".
      /// </summary>
      public string Output()
      {
         string commands = "";
         commands += "<LorvatorCommands>";
         for (int i = 0; i < _lists.Count; i++)
            commands += _lists[i];
         commands += "</LorvatorCommands>";
         return commands;
      }

      public override string ToString()
      {
         StringBuilder sb = new StringBuilder();
         // WriteStartDocument is never called, so no XML declaration precedes the element.
         // Attribute and text values are escaped by the writer.
         XmlTextWriter xmlWriter = new XmlTextWriter(new StringWriter(sb));

         xmlWriter.WriteStartElement("LorvatorCommand");
         {
            xmlWriter.WriteAttributeString("Command", _command);

            // The match is exact and case-sensitive. For example, Command "PoseQuestion",
            // QuestionNo 3, Type "MC", Answer "B", Points 5 gives QuestionID 3, Type MC, Answer B,
            // Points 5 as children; any other command gets none of these.
            if (_command == "PoseQuestion")
            {
               xmlWriter.WriteElementString("QuestionID", _questionNo.ToString());
               xmlWriter.WriteElementString("Type", _questionType);
               xmlWriter.WriteElementString("Answer", _answer);
               xmlWriter.WriteElementString("Points", _points.ToString());
            }
            if (_hideAll != "")
            {
               xmlWriter.WriteElementString("HideAll", _hideAll);
            }
            if (_cultureName != "")
            {
               xmlWriter.WriteElementString("CultureName", _cultureName);
            }
            if (_QRXfilename != "")
            {
               xmlWriter.WriteElementString("QRXfilename", _QRXfilename);
            }

            if (_QPLfilename != "")
            {
               xmlWriter.WriteElementString("QPLfilename", _QPLfilename);
               // bool.ToString writes "True" or "False" with a capital letter.
               xmlWriter.WriteElementString("AllowAnswer", _AllowAnswer.ToString());
               xmlWriter.WriteElementString("SendResponse", _SendResponse.ToString());
            }

         }
         xmlWriter.WriteEndElement();

         // Flushing and closing pushes any buffered text into sb before it is read.
         xmlWriter.Flush();
         xmlWriter.Close();
         return sb.ToString();
      }
   }
}
