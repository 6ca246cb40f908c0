using UnityEngine;

namespace Client.Item.Builder
{
    /// <summary>
    /// Runs the coin builder's steps in order; each later step checks the object from ResLoad.
    /// </summary>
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

            m_coinItemBuilder.ResLoad();

            m_coinItemBuilder.SetPosition();

            m_coinItemBuilder.SetScale();

            m_coinItemBuilder.AddBehaviour();

            // Step results are ignored, so this returns true even when loading fails.
            return true;
        }
    }
}
