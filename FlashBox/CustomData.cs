/*
 * Holds one serializable string, set by the constructor and read or replaced through the theData
 * property.
 */
using System;

namespace Lorvator.WizTeach.FlashBox
{
    [Serializable]
    public class CustomData
    {
        private string theValue = string.Empty;

        public CustomData( string value )
        {
            theValue = value;
        }

        public string theData
        {
            get { return theValue; }
            set { theValue = value; }
        }
    }
}
