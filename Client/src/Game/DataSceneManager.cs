/*
 * Keeps one shared table of DataScene spawn counts, which Deserialize fills from a packet and
 * GetDataBySceneId searches with a linear scan.
 */
using System.Collections.Generic;
using Utility.Export;

namespace Game
{
    /// <summary>
    /// Holds one spawn-count row per scene.
    /// GetData methods return the first matching row or null.
    /// </summary>
    public class DataSceneManager : IDynamicData
    {
        /// <summary>
        /// Created once, when the class is first used; every caller reaches the same table through
        /// Instance.
        /// </summary>
        private static readonly DataSceneManager instance = new DataSceneManager();

        private List<DataScene> dataList = new List<DataScene>();

        public static DataSceneManager Instance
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
            // Replaces the whole list rather than adding to it, so reloading drops the earlier
            // rows; until the first load the list is empty and every lookup gives null.
            dataList = packet.ReadList<DataScene>();
        }

        public void CorrectString(StringFileReader reader)
        {
            foreach (DataScene data in dataList)
            {
                data.CorrectString(reader);
            }
        }

        /// <summary>
        /// Takes the EnumScene value as an int; a scene with no row gives null, so a caller reading
        /// CoinCount or the AI counts must check for it first.
        /// </summary>
        public DataScene GetDataBySceneId(int sceneId)
        {
            foreach (DataScene data in dataList)
            {
                if (data.SceneId == sceneId) return data;
            }
            return null;
        }
    }
}
