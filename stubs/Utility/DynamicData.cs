// Stand-in for the maker's utility library (data table part): the interfaces the game's Data*
// rows and tables implement, and the packet that reads a table file. The file format is this
// stand-in's own plain text: the fields in the order Deserialize reads them, separated by tabs,
// strings as they are; a list is its row count, then one row per line. Empty lines and lines
// starting with '#' are skipped. Only reading is part of it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// Handed to CorrectString. The tables hold their text as it is, so it carries nothing.
/// </summary>
public class StringFileReader
{
}

namespace Utility.Export
{
    public interface IDynamicData
    {
        void Serialize(IDynamicPacket packet);
        void Deserialize(IDynamicPacket packet);
        void CorrectString(StringFileReader reader);
    }

    public interface IDynamicPacket
    {
        void Write(int value);
        void Write(string value);
        void Write(bool value);
        void Write(float value);
        void Write<T>(List<T> list) where T : IDynamicData;

        int ReadInt32();
        string ReadString();
        bool ReadBoolean();
        float ReadFloat();
        List<T> ReadList<T>() where T : IDynamicData, new();
    }

    /// <summary>
    /// Reads the fields of a table file in sequence; a bad or missing field throws.
    /// </summary>
    public class DynamicPacket : IDynamicPacket
    {
        private readonly Queue<string> m_fields = new Queue<string>();

        public DynamicPacket(Stream stream)
        {
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0 || line.StartsWith("#"))
                    {
                        continue;
                    }
                    foreach (string field in line.Split('\t'))
                    {
                        m_fields.Enqueue(field);
                    }
                }
            }
        }

        public int ReadInt32()
        {
            return int.Parse(m_fields.Dequeue(), CultureInfo.InvariantCulture);
        }

        public string ReadString()
        {
            return m_fields.Dequeue();
        }

        public bool ReadBoolean()
        {
            return bool.Parse(m_fields.Dequeue());
        }

        public float ReadFloat()
        {
            return float.Parse(m_fields.Dequeue(), CultureInfo.InvariantCulture);
        }

        public List<T> ReadList<T>() where T : IDynamicData, new()
        {
            int count = ReadInt32();
            List<T> list = new List<T>(count);
            for (int i = 0; i < count; i++)
            {
                T data = new T();
                data.Deserialize(this);
                list.Add(data);
            }
            return list;
        }

        public void Write(int value)
        {
            throw new NotSupportedException();
        }

        public void Write(string value)
        {
            throw new NotSupportedException();
        }

        public void Write(bool value)
        {
            throw new NotSupportedException();
        }

        public void Write(float value)
        {
            throw new NotSupportedException();
        }

        public void Write<T>(List<T> list) where T : IDynamicData
        {
            throw new NotSupportedException();
        }
    }
}
