/*
 * Starts asynchronous scene loads by build index, exposes their progress, and relays scene-loaded
 * notifications to registered listeners. LoadScene records the requested scene and keeps the
 * AsyncOperation, so GetLoadingProgress can report on it. OnLevelWasLoaded is called with the
 * loaded scene's id. It frees unused assets, forces a garbage collection, and then invokes every
 * listener.
 */
using System;
using UnityEngine;

using Common;

namespace Client.Scene
{
    class GameSceneManager : Singleton<GameSceneManager>,IDisposable
    {
        private Action<int> m_loadEvent;

        private EnumScene m_currentSceneIndex;
        public int SceneIndex
        {
            get { return (int)m_currentSceneIndex; }
        }

        public AsyncOperation async;

        public void Init()
        { 
        }
        public float GetLoadingProgress()
        {
            if (async == null)
                return 0;
            // Before any load this is 0; otherwise it is Unity's progress value for the current
            // load, between 0 and 1.
            return async.progress;
        }
        #region IDisposable 成员
        private bool m_bDisposed = false;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected void Dispose(bool disposing)
        {
            if (m_bDisposed)
            {
                return;
            }
            if (disposing)
            {
               
            }
            m_bDisposed = true;
        }
        #endregion

        public void LoadScene(EnumScene sceneType,UnityEngine.SceneManagement.LoadSceneMode mode)
        {
            m_currentSceneIndex = sceneType;
            // The enum value is cast straight to a build index, so the enum values must match the
            // scene order in the build settings.
            async=UnityEngine.SceneManagement.SceneManager.LoadSceneAsync((int)m_currentSceneIndex, mode);
            
        }

        public void RegisterSceneLoadedEvent(Action<int> LoadEventHandler)
        {
            m_loadEvent += LoadEventHandler;
        }

        public void UnRegisterSceneLoadedEvent(Action<int> LoadEventHandler)
        {
            // Removing a handler that was never added leaves the delegate unchanged.
            if (m_loadEvent != null)
            {
                m_loadEvent -= LoadEventHandler;
            }
        }

        public void OnLevelWasLoaded(int sceneId)
        {
            Resources.UnloadUnusedAssets();
            GC.Collect();
            if (m_loadEvent != null)
            {
                m_loadEvent(sceneId);
            }
        }
    }
}
