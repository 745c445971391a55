/*
 * Writes and reads objects as flat binary records by reflection. The public properties of a type
 * are listed once, sorted by their DataFileElementAttribute Order, and cached per type. Each
 * property is then written or read in that order as a 32-bit int, a 16-bit unsigned int, or a
 * fixed number of chars. Properties of any other type are skipped on both sides, so writing and
 * reading stay aligned only when the same type is used both ways.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace PixelEngine
{
    public class DataFileSerializer
    {
        public void Serialize(Object obj, String filename)
        {
            // File.Create creates or truncates the file; the using block disposes the writer along
            // with the stream it wraps.
            using (BinaryWriter bw = new BinaryWriter(File.Create(filename)))
            {
                this.Serialize(obj, bw);
            }
        }

        public void Serialize(Object obj, BinaryWriter bw)
        {
            Type type = obj.GetType();

            List<DataFileElementStructure> structure = GetElementStructure(type);
            foreach (DataFileElementStructure elStructure in structure)
            {
                // Dispatch goes by full type name; the written widths are 4 bytes, 2 bytes and,
                // for strings, FieldLength chars in the writer's encoding.
                switch (elStructure.PropertyInfo.PropertyType.ToString())
                {
                    case "System.Int32":
                        bw.Write((int)elStructure.PropertyInfo.GetValue(obj, null));
                        break;
                    case "System.UInt16":
                        bw.Write((UInt16)elStructure.PropertyInfo.GetValue(obj, null));
                        break;
                    case "System.String":
                        char[] str = ((String)elStructure.PropertyInfo.GetValue(obj, null)).ToCharArray();
                        // Writes exactly FieldLength chars, so the string must be at least that
                        // long or Write throws; longer strings are cut, e.g. FieldLength 4 writes
                        // "abcd" from "abcdef".
                        bw.Write(str, 0, elStructure.Attribute.FieldLength);
                        break;
                }
            }
        }

        public object Deserialize(Type objectType, String filename)
        {
            using (BinaryReader br = new BinaryReader(File.OpenRead(filename)))
            {
                return this.Deserialize(objectType, br);
            }
        }

        public object Deserialize(Type objectType, BinaryReader br)
        {
            // The type needs a public parameterless constructor for Activator.CreateInstance.
            object obj = Activator.CreateInstance(objectType);

            foreach (DataFileElementStructure elStructure in GetElementStructure(objectType))
            {
                switch (elStructure.PropertyInfo.PropertyType.ToString())
                {
                    case "System.Int32":
                        elStructure.PropertyInfo.SetValue(obj, br.ReadInt32(), null);
                        break;
                    case "System.UInt16":
                        elStructure.PropertyInfo.SetValue(obj, br.ReadUInt16(), null);
                        break;
                    case "System.String":
                        // Reads back the same FieldLength chars the writer stored for this
                        // property.
                        elStructure.PropertyInfo.SetValue(obj, new String(br.ReadChars(elStructure.Attribute.FieldLength)), null);
                        break;
                }
            }

            return obj;
        }

        /// <summary>
        /// Shared by all serializer instances and keyed by type, so reflection and sorting happen
        /// once per type.
        /// </summary>
        private static Dictionary<Type, List<DataFileElementStructure>> typeStructures = new Dictionary<Type, List<DataFileElementStructure>>();

        private List<DataFileElementStructure> GetElementStructure(Type type)
        {
            if (typeStructures.ContainsKey(type))
            {
                return typeStructures[type];
            }
            else
            {
                List<DataFileElementStructure> retVal = new List<DataFileElementStructure>();

                // Every public property is listed, so each one needs a DataFileElementAttribute:
                // sorting compares Attribute.Order, and a property without the attribute leaves
                // Attribute null.
                foreach (PropertyInfo propInfo in type.GetProperties())
                {
                    DataFileElementStructure dataElStr = new DataFileElementStructure();
                    dataElStr.PropertyInfo = propInfo;

                    object[] attrs = propInfo.GetCustomAttributes(typeof(DataFileElementAttribute), true);
                    if (attrs.Length > 0)
                    {
                        dataElStr.Attribute = (DataFileElementAttribute)attrs[0];
                    }

                    retVal.Add(dataElStr);
                }

                // List.Sort uses DataFileElementStructure.CompareTo for ascending Order; it is not
                // stable, so equal Orders have no fixed relative position and each property should
                // get a distinct value.
                retVal.Sort();

                typeStructures[type] = retVal;

                return retVal;
            }
        }
    }

    internal class DataFileElementStructure : IComparable
    {
        private DataFileElementAttribute attribute;
        private PropertyInfo propertyInfo;

        public DataFileElementAttribute Attribute
        {
            get
            {
                return attribute;
            }
            set
            {
                attribute = value;
            }
        }

        public PropertyInfo PropertyInfo
        {
            get
            {
                return propertyInfo;
            }
            set
            {
                propertyInfo = value;
            }
        }

        public int CompareTo(object obj)
        {
            // Returns the Order difference, e.g. 3 against 5 gives -2, so Order 3 sorts first.
            return this.Attribute.Order - ((DataFileElementStructure)obj).Attribute.Order;
        }
    }
}
