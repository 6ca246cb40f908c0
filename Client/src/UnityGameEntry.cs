/*
 * The scene's entry component. It sets a static Instance, survives scene loads and forwards
 * Unity's Awake, Start, Update, FixedUpdate, level-load and quit callbacks to ClientMain. Start
 * looks up the child roots for players, items, pets and render-store models before
 * ClientMain.Start runs, so managers started there can read them. It also initializes UIManager
 * from the assigned UI root and passes double-click and drop input on to InputManager.
 */
using UnityEngine;
using Client.UI.UICommon;
using Client.UI;
using Utility.Export;
using Common;

public class UnityGameEntry : MonoBehaviour
{
    public Transform m_objUIRoot = null; // UI场景点
    public Transform m_transPluginToolRoot;

    IXLog m_log = XLog.GetLog<UnityGameEntry>();

    /// <summary>
    /// Null until Awake runs; later instances overwrite it when they wake.
    /// </summary>
    private static UnityGameEntry s_instance = null;

    public static UnityGameEntry Instance
    {
        get { return s_instance; }
    }

    public Transform PlayerRoot
    {
        get { return m_transPlayerRoot; }
    }

    public Transform ItemsRoot
    {
        get { return m_transItemRoot; }
    }

    public Transform PetsRoot
    {
        // Returns the child named "Stars".
        get { return m_transStarRoot; }
    }

    public Transform RenderStoreModel
    {
        get { return m_RenderStoreModel; }
    }

    public Transform RenderStoreUserModel
    {
        get { return m_RenderStoreUserModel; }
    }

    public Transform RenderStoreAIModel
    {
        get { return m_RenderStoreAIModel; }
    }

    void Awake()
    {
        s_instance = this;

        // Set before ClientMain.Awake, so code it starts can already reach Instance.
        DontDestroyOnLoad(this.gameObject);

        ClientMain.singleton.Awake();
        // Caps the frame rate at 30 for the whole application.
        Application.targetFrameRate = 30;
    }

    void Start()
    {
        // FindChild returns null for a missing child, and the matching root property then returns
        // null as well.
        m_transPlayerRoot = this.transform.FindChild("Players");
        m_transItemRoot = this.transform.FindChild("Items");
        m_transStarRoot = this.transform.FindChild("Stars");
        m_RenderStoreModel = this.transform.FindChild("RenderStoreModel");
        m_RenderStoreUserModel = this.transform.FindChild("RenderStoreUserModel");
        m_RenderStoreAIModel = this.transform.FindChild("RenderStoreAIModel");

        if(null != m_objUIRoot)
        {
            // Looked up by type name; the cast yields null if that component does not implement
            // IXUITool.
            IXUITool uiTool = m_objUIRoot.GetComponent("XUITool") as IXUITool;
            UIManager.singleton.Init(uiTool , m_objUIRoot);
        }

        if (null == m_transPluginToolRoot)
        {
            // A missing plugin tool root is only logged, and startup continues.
            m_log.Fatal("null == m_transPluginToolRoot");
        }

        ClientMain.singleton.Start();
    }

    private Transform m_transPlayerRoot = null;
    private Transform m_transItemRoot = null;
    private Transform m_transStarRoot = null;
    private Transform m_RenderStoreModel = null;
    private Transform m_RenderStoreUserModel = null;
    private Transform m_RenderStoreAIModel = null;


    void FixedUpdate()
    {
        ClientMain.singleton.FixedUpdate();
    }

    void Update()
    {
        ClientMain.singleton.Update();
    }

    // 总逻辑文件，外部UI信息处理完毕之后，需要通知内部事件。
    void OnDoubleClick()
    {
        // InputManager's result tells UIManager whether the double click was handled.
        UIManager.singleton.IsEventProcessed = InputManager.singleton.OnDoubleClick();
    }

    void OnDrop(GameObject obj)
    {
        XUIObjectBase item = obj.GetComponent<XUIObjectBase>();
        // Drops onto objects without an XUIObjectBase are ignored.
        if (null != item)
        {
            InputManager.singleton.OnDrop(item);
        }
    }

    void OnApplicationQuit()
    {
        try
        {
            ClientMain.singleton.Exit();

            // Outside the editor, the process is killed right after Exit.
            if (!Application.isEditor)
            {
                // The log is closed first, since nothing runs after the kill.
                XLog.Close();
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
        }
        catch (System.Exception e)
        {
            XLog.Log.Error(e.ToString());
        }

        XLog.Close();
    }

    public void OnLevelWasLoaded(int level)
    {
        ClientMain.singleton.OnLevelWasLoaded(level);
    }

}
