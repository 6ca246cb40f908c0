/*
 * Keeps one shared list of DataString rows, fills it by deserializing a packet, and searches it by
 * id or by description. Deserialize swaps in a whole new list, so lookups made before it runs see
 * the old list, which starts empty. CorrectString hands a StringFileReader to every row in list
 * order.
 */
using System.Collections.Generic;
using Utility.Export;

namespace Game
{
    /// <summary>
    /// Holds the label table LanguageManager reads.
    /// GetData methods return the first matching row or null.
    /// </summary>
    public class DataStringManager : IDynamicData
    {
        private static readonly DataStringManager instance = new DataStringManager();

        /// <summary>
        /// Starts empty, so before any Deserialize both lookups give null and Serialize writes an
        /// empty list.
        /// </summary>
        private List<DataString> dataList = new List<DataString>();

        public static DataStringManager Instance
        {
            get
            {
                return instance;
            }
        }

        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(dataList);
        }

        public void Deserialize(IDynamicPacket packet)
        {
            // This replaces the list instead of appending to it.
            dataList = packet.ReadList<DataString>();
        }

        /// <summary>
        /// Works only on the rows loaded at the time of the call. Rows brought in by a later
        /// Deserialize are not corrected unless this runs again; an empty list does nothing.
        /// </summary>
        public void CorrectString(StringFileReader reader)
        {
            foreach (DataString data in dataList)
            {
                data.CorrectString(reader);
            }
        }

        /// <summary>
        /// Linear scan in list order, so the cost grows with the number of rows.
        /// </summary>
        public DataString GetDataById(int id)
        {
            foreach (DataString data in dataList)
            {
                if (data.Id == id) return data;
            }
            return null;
        }

        /// <summary>
        /// A null desc is not rejected: it matches a row whose Desc is null.
        /// </summary>
        public DataString GetDataByDesc(string desc)
        {
            foreach (DataString data in dataList)
            {
                if (data.Desc == desc) return data;
            }
            return null;
        }
    }
}
