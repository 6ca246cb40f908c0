/*
 * Static holders for the store's selected model name and action-button state. The state setter
 * ignores any value other than Purchase, Wear or UnWear and keeps the previous state.
 */
namespace Client.UI
{
    class DlgStoreModelData
    {
        static string m_modelname = "";

        public static string modelName
        {
            get
            {
                return m_modelname;
            }
            set
            {
                m_modelname = value;
            }
        }
        static int m_btnstate = (int)StoreBtnState.Purchase;
        public static int btnState
        {
            get
            {
                return m_btnstate;
            }
            set
            {
                if (value == (int)StoreBtnState.Purchase || value == (int)StoreBtnState.Wear || value == (int)StoreBtnState.UnWear)
                {
                    m_btnstate = value;
                }
            }
        }

    }
}
