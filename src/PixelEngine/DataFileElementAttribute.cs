/*
 * Attribute that marks a property for DataFileSerializer with its sort position in the record and,
 * for strings, a fixed length in characters.
 */
using System;

namespace PixelEngine
{
    [AttributeUsage(AttributeTargets.All)]
    public class DataFileElementAttribute : Attribute
    {
        private int fieldLength;
        private int order;

        public int FieldLength
        {
            get
            {
                return fieldLength;
            }

            set
            {
                fieldLength = value;
            }
        }

        public int Order
        {
            get
            {
                return order;
            }
            set
            {
                order = value;
            }
        }
    }
}
