/*
 * Runs the coin builder's steps in a fixed order through one static builder instance. A failed
 * ResLoad stops the build early, and the results of InitBuildData, SetPosition and SetScale are
 * ignored.
 */
using UnityEngine;

namespace Client.Item.Builder
{
    internal class ItemBuilderDirector
    {
        private static IItemBuilder m_coinItemBuilder;

        static ItemBuilderDirector()
        {
            m_coinItemBuilder = null;

            m_coinItemBuilder = new CoinItemBuilder();
        }

        public static bool CreateCoinItem()
        {
            m_coinItemBuilder.InitBuildData();

            if (!m_coinItemBuilder.ResLoad())
            {
                return false;
            }

            m_coinItemBuilder.SetPosition();

            m_coinItemBuilder.SetScale();

            // The later steps only fail when ResLoad made no object.
            return m_coinItemBuilder.AddBehaviour();
        }
    }
}
