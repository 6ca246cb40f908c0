/*
 * Polls Unity keyboard input once per Update. The back key is handled in every game state,
 * keyboard shortcuts only in battle, and the mouse only on Windows platforms. Update catches any
 * exception from the polling and logs it as fatal, so a failure in one frame does not stop later
 * frames. The back action picks what to close or open from the current game state and from which
 * dialogs are visible. The public pointer callbacks read UIManager's current touch and log an
 * error when there is none.
 */
using System;
using UnityEngine;
using Common;
using Client.GameMain;
using Client.Data.User;
using Client.UI;
using Client.UI.UICommon;
using Utility.Export;
using UILib.Export;


public class InputManager : Singleton<InputManager>
{
    /// <summary>
    /// LayerMask.NameToLayer returns -1 for an unknown layer name, and in C# 1 &lt;&lt; -1 equals 1
    /// &lt;&lt; 31. A missing layer therefore sets the sign bit instead of failing.
    /// </summary>
    int m_LayerMaskForPlayer = (1 << LayerMask.NameToLayer("Player")) 
                               | (1 << LayerMask.NameToLayer("Highlight"));
    
    int m_LayerMaskForMap = (1 << LayerMask.NameToLayer("HexagonMap"));
    
    int m_LayerMaskForMapNodeBuilding = (1 << LayerMask.NameToLayer("MapNodeBuilding"));
    IXLog m_log = XLog.GetLog<InputManager>();

    public InputManager()
    {

    }
    
    public void Update()
	{
	    try
	    {
	        OnUpdate();
	    }
	    catch (Exception e)
	    {
	        m_log.Fatal(e.ToString());
	    }
	}

    void OnUpdate()
	{
        // Back handling runs before the battle check, so Escape, Space and B also work outside
        // battle.
        OnUpdateAndroid();

        if (Input.GetKeyDown(KeyCode.B))
        {
            HandlerBackButton();
        }

        if (GameStateMachine.GetInstance().IsCurrentStateEquals(EnumStateType.GameStateBattle) == false)
            return;
        if (Input.GetKeyDown(KeyCode.Q))
        {
            DlgControl.singleton.TriggerFire();
        }

        // GetKey is true on every frame the key is held, so E triggers item use repeatedly, unlike
        // the single-press Q.
        if (Input.GetKey(KeyCode.E))
        {
            DlgControl.singleton.TriggerUseItem();
        }


        if (Input.GetKeyDown(KeyCode.F1))
        {
         
        }
        else if (Input.GetKeyDown(KeyCode.F2))
        {
            
        }
        else if (Input.GetKeyDown(KeyCode.F3))
        {
            
        }
        else if (Input.GetKeyDown(KeyCode.X))
        {
            DlgRuleTip.singleton.SetVisible( ! DlgRuleTip.singleton.IsVisible());
        }

        // Pressing F starts the speed change and releasing F stops it, each fired once per press.
        if (Input.GetKeyDown(KeyCode.F))
        {
            DlgControl.singleton.OnButtonChangeSpeed(null);
        }

        if (Input.GetKeyUp(KeyCode.F))
        {
            DlgControl.singleton.OnButtonStopChangeSpeed(null);
        }

        if (Input.GetKeyDown(KeyCode.G))
        {
            DlgControl.singleton.ResetFireSkillCoolTime();

            // Toggles slow motion around a 0.5 threshold: at 1 the scale drops to 0.3, and at 0.3
            // it returns to 1.
            if (Time.timeScale > 0.5f)
            {
                Time.timeScale = 0.3f;
            }
            else
            {
                Time.timeScale = 1f;
            }
        }

        if (Input.GetKeyDown(KeyCode.T))
        {
        }

        if (Input.GetKeyDown(KeyCode.Y))
        {

        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            DlgRuleTip.singleton.Refresh();
        }

        if (Application.platform == RuntimePlatform.WindowsPlayer
            || Application.platform == RuntimePlatform.WindowsEditor
            || Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            OnUpdateMouse();
        }
	}

    void OnUpdateMouse()
    {
        if (null == Camera.main
            || GameStateMachine.GetInstance().IsCurrentStateEquals(EnumStateType.GameStateBattle) == false)
            return ;


        if (UIManager.singleton.IsAnyTouchInUI == false)
        {
        }
    }

    void OnUpdateAndroid()
    {
        // Escape fires on press, Space on release.
        if (Input.GetKeyDown(KeyCode.Escape)
            || Input.GetKeyUp(KeyCode.Space))
        {
            HandlerBackButton();   
        }
    }

    void HandlerBackButton()
    {
        // In the main state, the back key closes the first visible dialog in this order and opens
        // DlgGameStart when the store closes. It opens DlgQuit only when none of the three dialogs
        // is visible.
        switch (GameStateMachine.GetInstance().CurrentState)
        {
            case EnumStateType.GameStateMain:
        
                if (DlgADTips.singleton.IsVisible())
                {
                    DlgADTips.singleton.SetVisible(false);
                } 
                else if (DlgStoreModel.singleton.IsVisible())
                {
                    DlgStoreModel.singleton.SetVisible(false);
                }
                else if (DlgStore.singleton.IsVisible())
                {
                    DlgStore.singleton.SetVisible(false);
                    DlgGameStart.singleton.SetVisible(true);
                }
                else
                {
                    DlgQuit.singleton.SetVisible(true);
                }
                break;
            case EnumStateType.GameStateBattle:
                // During battle, DlgQuit opens only once the tutorial is finished; otherwise the
                // back key does nothing.
                if(UserDataCenter.singleton.BaseData.isTutorialFinish)
                    DlgQuit.singleton.SetVisible(true);
                break;
            case EnumStateType.GameStateTutorial:
                DlgQuit.singleton.SetVisible(true);
                break;
            case EnumStateType.Default:
                break;
        }
        
    }

    //mouse
    public void OnPress(bool bPressed)
    {
        IMouseOrTouch mouseOrTouch = UIManager.singleton.CurrentTouch;

        if (null == mouseOrTouch)
        {
            m_log.Error("null == mouseOrTouch");
            return;
        }
    }

    public void OnClick()
    {
        IMouseOrTouch mouseOrTouch = UIManager.singleton.CurrentTouch;

        if (null == mouseOrTouch)
        {
            //发现mouseOrTouch 为null，
            m_log.Error("null == mouseOrTouch");
            return;
        }

    }

    public bool OnDoubleClick()
    {
        return true;
    }


    void OnHover()
    {
    }

    public bool OnDrag(Vector2 delta)
    {
        return true;

    }

    public void OnDrop(XUIObjectBase uiObject)
    {
        if (-2 == UIManager.singleton.CurrentTouchID)
        {
        }
    }

    public void OnScroll(float fScroll)
    {
    }


    //keyboard
    void OnInput(string input)
    {

    }


    public void OnTooltip(bool bShow)
    {
        // Only hiding is handled here; a show request leaves the tooltip alone.
        if (false == bShow)
        {
            UIManager.singleton.ShowTooltip(null, false);
        }
    }
}
