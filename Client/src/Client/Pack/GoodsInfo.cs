/*
 * Plain data for one goods entry: id, count, type and GUID string.
 */
using UnityEngine;

namespace Client.Pack 
{
    class GoodsInfo
    {
        public int GoodsId = 0;
        public int GoodsNumber = 0;
        public int GoodsType = 0;
        public string GoodsGuID = string.Empty;
    }
}
