/*
 * Forwards Unity's lifecycle calls to GameMain and exposes the scene roots other code needs. Awake
 * publishes the instance and keeps the object across scene loads before calling GameMain.Awake.
 * Start finds the child roots, initialises UIManager and then calls GameMain.Start, so the roots
 * and UI are ready only from GameMain.Start onward. Update, FixedUpdate, scene loads and quit are
 * passed on, and double-click and drop events go to InputManager.
 */
using Common;
using UnityEngine;
using Client.UI;
using Client.UI.UICommon;
using Client.Tutorial;
using System.Diagnostics;

//GameBehaviour中Awake比较特殊，需要在额外的类中做初始化操作
public class GameBehaviour : UnityEngine.MonoBehaviour
{
    private Utility.Export.IXLog m_log = XLog.GetLog<GameBehaviour>();
    public Transform m_objUIRoot = null;
    public Transform m_transPluginToolRoot;
    private Transform m_transPlayerRoot = null;
    private Transform m_transItemRoot = null;
    private Transform m_transStarRoot = null;
    private Transform m_RenderStoreModel = null;
    private Transform m_RenderStoreUserModel = null;
    private Transform m_RenderStoreAIModel = null;

    /// <summary>
    /// Set in Awake, so it is null before then, and a second GameBehaviour's Awake would replace
    /// it.
    /// </summary>
    private static GameBehaviour s_instance = null;
    public static GameBehaviour Instance { get { return s_instance; } }
    public Transform PlayerRoot { get { return m_transPlayerRoot; } }
    public Transform ItemsRoot { get { return m_transItemRoot; } }
    public Transform PetsRoot { get { return m_transStarRoot; } }
    public Transform RenderStoreModel { get { return m_RenderStoreModel; } }
    public Transform RenderStoreUserModel { get { return m_RenderStoreUserModel; } }
    public Transform RenderStoreAIModel { get { return m_RenderStoreAIModel; } }

    private void Awake()
    {
        s_instance = this;
        // Keeping this object keeps its child roots too, so PlayerRoot and the others stay valid
        // across scene loads.
        DontDestroyOnLoad(gameObject);
        Common.Singleton<GameMain>.singleton.Awake();
    }

    private void Start()
    {
        // FindChild looks for direct children by these names. The properties stay null until this
        // runs, including during GameMain.Awake.
        m_transPlayerRoot = transform.FindChild("Players");
        m_transItemRoot = transform.FindChild("Items");
        m_transStarRoot = transform.FindChild("Stars");
        m_RenderStoreModel = transform.FindChild("RenderStoreModel");
        m_RenderStoreUserModel = transform.FindChild("RenderStoreUserModel");
        m_RenderStoreAIModel = transform.FindChild("RenderStoreAIModel");

        // A missing root is logged as Fatal, but Start goes on and leaves that property null.
        if (null == m_transPlayerRoot)
        {
            m_log.Fatal("null == m_transPlayerRoot");
        }
        if (null == m_transItemRoot)
        {
            m_log.Fatal("null == m_transItemRoot");
        }
        if (null == m_transStarRoot)
        {
            m_log.Fatal("null == m_transStarRoot");
        }
        if (null == m_RenderStoreModel)
        {
            m_log.Fatal("null == m_RenderStoreModel");
        }
        if (null == m_RenderStoreUserModel)
        {
            m_log.Fatal("null == m_RenderStoreUserModel");
        }
        if (null == m_RenderStoreAIModel)
        {
            m_log.Fatal("null == m_RenderStoreAIModel");
        }
        // UIManager is initialised only when m_objUIRoot was assigned on this component; otherwise
        // the step is skipped without a log.
        if (null != m_objUIRoot)
        {
            // The component is fetched by its type name string and cast. If it is missing or of
            // another type, null is passed on to UIManager.
            IXUITool uiTool = m_objUIRoot.GetComponent("XUITool") as IXUITool;
            UIManager.singleton.Init(uiTool, m_objUIRoot);
        }
        if (null == m_transPluginToolRoot)
        {
            m_log.Fatal("null == m_transPluginToolRoot");
        }

        Common.Singleton<GameMain>.singleton.Start();
    }

    private void FixedUpdate()
    {
        Common.Singleton<GameMain>.singleton.FixedUpdate();
    }

    private void Update()
    {
        Common.Singleton<GameMain>.singleton.Update();
    }
    private void OnDoubleClick()
    {
        // The InputManager result is stored as whether the UI event was processed.
        UIManager.singleton.IsEventProcessed = Common.Singleton<InputManager>.singleton.OnDoubleClick();
    }

    private void OnDrop(GameObject obj)
    {
        // Drops of objects without an XUIObjectBase component are ignored.
        XUIObjectBase item = obj.GetComponent<XUIObjectBase>();
        if (null != item)
        {
            Common.Singleton<InputManager>.singleton.OnDrop(item);
        }
    }



    /// <summary>
    /// Outside the editor the process is killed after GameMain exits and the log is closed,
    /// because killing it in the editor would close the editor too. Any exception is logged, and
    /// the log is closed on every path.
    /// </summary>
    private void OnApplicationQuit()
    {
        try
        {
            Common.Singleton<GameMain>.singleton.Exit();
            if (!UnityEngine.Application.isEditor)
            {
                // The log is closed first, since nothing runs after the kill.
                XLog.Close();
                Process.GetCurrentProcess().Kill();
            }
        }
        catch (System.Exception ex)
        {
            XLog.Log.Error(ex.ToString());
        }
        XLog.Close();
    }
    public void OnLevelWasLoaded(int level)
    {
        // Passes Unity's loaded level index straight to GameMain.
        Common.Singleton<GameMain>.singleton.OnLevelWasLoaded(level);
    }

    public bool autoTest = false;
}
