/*
 * Keeps the spawn-point table of all scenes in one shared instance. Deserialize loads the rows
 * from a packet, GetDataById finds a single row, and GetDataListBySceneId collects every row of
 * one scene in the order the rows were read.
 */
using System.Collections.Generic;
using Utility.Export;

namespace Game
{
    /// <summary>
    /// Holds the spawn points of every scene.
    /// GetData methods return the first matching row or null; GetDataList methods return every match.
    /// </summary>
    public class DataBornpointManager : IDynamicData
    {
        private static readonly DataBornpointManager instance = new DataBornpointManager();

        private List<DataBornpoint> dataList = new List<DataBornpoint>();

        public static DataBornpointManager Instance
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
            dataList = packet.ReadList<DataBornpoint>();
        }

        public void CorrectString(StringFileReader reader)
        {
            foreach (DataBornpoint data in dataList)
            {
                data.CorrectString(reader);
            }
        }

        public DataBornpoint GetDataById(int id)
        {
            foreach (DataBornpoint data in dataList)
            {
                if (data.Id == id) return data;
            }
            return null;
        }

        /// <summary>
        /// The result is never null: a scene with no rows gives an empty list.
        /// </summary>
        public List<DataBornpoint> GetDataListBySceneId(int sceneId)
        {
            // Each call builds a new list, so the caller may change it without touching the table.
            List<DataBornpoint> temp = new List<DataBornpoint>();
            foreach (DataBornpoint data in dataList)
            {
                // Rows keep their loaded order, so with scene 2 holding ids 5, 6 and 7 in that
                // order, the result is 5, 6, 7.
                if (data.SceneId == sceneId) temp.Add(data);
            }
            return temp;
        }
    }
}
