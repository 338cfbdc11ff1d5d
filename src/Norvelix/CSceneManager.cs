/*
 * Decides which screens are shown. On Awake the controller sets up its listed screens and buttons,
 * then plays the appear transition on the default screens. A button tap reaches ProcessSceneEvent
 * as ButtonOpenerData and is broadcast to the screens registered as observers. A screen listing
 * that button id sends SetVisibleData back through ProcessSceneEvent, inside the same outer
 * broadcast. Every screen receives it and either plays its own transition or, when both sides are
 * one-at-a-time, disappears. Transitions run through a transition manager that is ticked in
 * Update, and events arriving while it reports playing are dropped rather than queued.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Norvelix
{
    /// <summary>
    /// Asks screen m_viewId to appear (m_visible true) or disappear. m_isOneAtATime carries the
    /// target screen's flag, so other active one-at-a-time screens close when they see it.
    /// </summary>
    public struct SetVisibleData
    {
        public string m_viewId;
        public bool m_visible;
        public bool m_isOneAtATime;

        public SetVisibleData(string id, bool visible, bool oneAtATime)
        {
            m_viewId = id;
            m_visible = visible;
            m_isOneAtATime = oneAtATime;
        }
    }

    public class CSceneController : MonoBehaviour
    {
        /// <summary>
        /// Every screen here must have a distinct m_screenId. A duplicate makes the dictionary Add
        /// throw inside SetupAll, which stops the setup of the remaining screens and of all
        /// buttons.
        /// </summary>
        public List<CScreen> m_screens = new List<CScreen>();
        private Dictionary<string, CScreen> m_screenDicts = new Dictionary<string, CScreen>();
        public List<CButtonScreenOpener> m_buttons = new List<CButtonScreenOpener>();
        public List<CScreen> m_defaultScreens = new List<CScreen>();

        /// <summary>
        /// Runs transitions side by side. Its IsPlaying state is the gate ProcessSceneEvent checks,
        /// so any running transition blocks all scene events.
        /// </summary>
        private ITransitionManager m_transitionManager = new TransitionManagerParallel();
        private MessageManager m_messageManager = new MessageManager();

        /// <summary>
        /// SetupAll runs first so that screens have their listeners and are registered as observers
        /// before any default screen's appear transition is queued. Buttons are set up here, not in
        /// their own Awake.
        /// </summary>
        void Awake()
        {
            SetupAll();
            SetDefaultScreens();
        }

        #region SETUPS
        void SetupAll()
        {
            for(int i = 0; i < m_screens.Count; i++)
            {
                m_screens[i].Setup(this);
                m_screenDicts.Add(m_screens[i].m_screenId, m_screens[i]);
            }

            for(int i = 0; i < m_buttons.Count; i++)
            {
                m_buttons[i].Setup(this);
            }
        }

        private void SetDefaultScreens()
        {
            for(int i = 0; i < m_defaultScreens.Count; i++)
            {
                // Default screens get only the transition. A screen listed here but not in
                // m_screens is never set up, so it has no listeners and never receives scene
                // events.
                PlayTransition(m_defaultScreens[i], "OnAppear");
            }
        }
        #endregion

        #region ACCESS
        /// <summary>
        /// Skips the request only when this same transition id is already playing on the object, so
        /// repeated taps don't queue duplicates. A different id, such as OnDisappear during
        /// OnAppear, is still added.
        /// </summary>
        public void PlayTransition(ITransitionable transitionable, string transitionId)
        {
            if (!transitionable.IsPlaying(transitionId))
            {
                m_transitionManager.AddTransition(transitionable, transitionId);
            }
        }

        /// <summary>
        /// T selects the receivers: MessageManager delivers only to observers implementing
        /// IGenericObserver&lt;T&gt;. A dropped event is lost, so a tap made during a transition
        /// does nothing.
        /// </summary>
        public void ProcessSceneEvent<T>(T t)
        {
            if (m_transitionManager.IsPlaying())
                return; // currently transitioning , do not accept more events

            m_messageManager.BroadcastMessage(t);
        }

        public void AddSceneObserver(IObserver observer)
        {
            m_messageManager.AddObserver(observer);
        }

        public void RemoveSceneObserver(IObserver observer)
        {
            m_messageManager.RemoveObserver(observer);
        }
        #endregion

        #region MONO
        void Update()
        {
            // This is the only place in this class that ticks the transition manager, so events
            // stay blocked until it reports that nothing is playing.
            m_transitionManager.UpdateTransitions();
        }
        #endregion
        
        public bool IsTransitioning()
        {
            return m_transitionManager.IsPlaying();
        }
    }

    /// <summary>
    /// A screen that is both a transitionable and an observer of both scene event types. It decides
    /// for itself whether a broadcast concerns it.
    /// </summary>
    public class CScreen : MonoBehaviour, IObserver, ITransitionable, IGenericObserver<ButtonOpenerData>, IGenericObserver<SetVisibleData>
    {
        public string m_screenId;
        
        /// <summary>
        /// Only when this flag is set both here and on the screen being changed does this screen
        /// disappear in response.
        /// </summary>
        public bool m_isOneAtATime;
        /// <summary>
        /// When false, the GameObject stays active after OnDisappear finishes. When true, DidPlay
        /// deactivates it.
        /// </summary>
        public bool m_hideOnDisappear;
        public TransitionableContainer m_transitionable;

        private CSceneController m_sceneController;

        /// <summary>
        /// Ids of the buttons that toggle this screen, compared with ButtonOpenerData.m_buttonId.
        /// </summary>
        public List<string> m_buttonOpenerIds = new List<string>();
        private readonly string m_onAppear = "OnAppear";
        private readonly string m_onDisappear = "OnDisappear";

        #region ListenerList
        // This will be mannaged inside scene view
        public List<GameObject> m_screenListenerObjects = new List<GameObject>();

        // This is the managed listeners
        private List<IViewListener> m_screenListeners = new List<IViewListener>();
        #endregion
        /// <summary>
        /// Objects without an IViewListener component are skipped without error. Each call appends,
        /// so a second Setup would duplicate every listener and also register the screen as an
        /// observer twice.
        /// </summary>
        private void InitListeners()
        {
            for(int i = 0; i < m_screenListenerObjects.Count; i++)
            {
                IViewListener viewListener = m_screenListenerObjects[i].GetComponent<IViewListener>();
                if (viewListener != null)
                {
                    m_screenListeners.Add(viewListener);
                }
            }
        }

        public void Setup(CSceneController sceneController)
        {
            InitListeners();
            m_sceneController = sceneController;
            m_sceneController.AddSceneObserver(this);
        }

        #region Interface
        public void AddScreenListener(IViewListener screenListener)
        {
            m_screenListeners.Add(screenListener);
        }

        public void RemoveScreenListener(IViewListener screenListener)
        {
            m_screenListeners.Remove(screenListener);
        }
        #endregion

        #region IObserver
        /// <summary>
        /// Acts on the first matching id only. For example, button "shop" with m_setShow true
        /// reaching an inactive screen that lists "shop" sends SetVisibleData(this id, true, this
        /// flag). If the screen is already active, it returns without sending. The check uses
        /// activeSelf, not the transition state.
        /// </summary>
        public void ReceiveMessage(ButtonOpenerData ev)
        {
            for(int i = 0; i < m_buttonOpenerIds.Count; i++)
            {
                if(ev.m_buttonId == m_buttonOpenerIds[i])
                {
                    // if already visible skip
                    if(gameObject.activeSelf == ev.m_setShow)
                    {
                        return;
                    }
                    // then setvisibleData
                    SetVisibleData vdata = new SetVisibleData(m_screenId, ev.m_setShow, m_isOneAtATime);
                    m_sceneController.ProcessSceneEvent(vdata);
                    break;
                }
            }
        }

        /// <summary>
        /// Every observing screen receives this, including the target. The target plays appear or
        /// disappear. Each other screen that is active and shares the one-at-a-time flag
        /// disappears. ev.m_visible is not checked in that branch, so a hide request also closes
        /// those screens.
        /// </summary>
        public void ReceiveMessage(SetVisibleData ev)
        {
            if(ev.m_viewId == m_screenId)
            {
                m_sceneController.PlayTransition(this, ev.m_visible ? m_onAppear : m_onDisappear);
            }
            else
            {
                if(gameObject.activeSelf)
                {
                    if (m_isOneAtATime && ev.m_isOneAtATime)
                    {
                        m_sceneController.PlayTransition(this, m_onDisappear);
                    }
                }  
            }
        }
        #endregion

        #region ITransitionable
        public string GetId()
        {
            return m_screenId;
        }

        /// <summary>
        /// Activates the GameObject before handing the id to the container, so even a disappear
        /// transition starts on a visible screen.
        /// </summary>
        public void SetPlay(string transitionId)
        {
            gameObject.SetActive(true);
            m_transitionable.SetPlay(transitionId);
        }

        public bool IsPlaying(string transitionId)
        {
            return m_transitionable.IsPlaying(transitionId);
        }

        public bool IsPlayingAny()
        {
            return m_transitionable.IsPlayingAny();
        }

        /// <summary>
        /// Listeners are told before the screen is activated for OnAppear. Transition ids other
        /// than the two known ones notify nobody.
        /// </summary>
        public void WillPlay(string transitionId)
        {
            for (int i = 0; i < m_screenListeners.Count; i++)
            {
                if (transitionId == m_onAppear)
                {
                    m_screenListeners[i].OnWillAppear();
                }
                else if (transitionId == m_onDisappear)
                {
                    m_screenListeners[i].OnWillDisappear();
                }
            }
            if (transitionId == m_onAppear)
            {
                gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Listeners hear OnDidDisappear while the object is still active. Deactivation follows
        /// only when m_hideOnDisappear is set.
        /// </summary>
        public void DidPlay(string transitionId)
        {
            for (int i = 0; i < m_screenListeners.Count; i++)
            {
                if (transitionId == m_onAppear)
                {
                    m_screenListeners[i].OnDidAppear();
                }
                else if (transitionId == m_onDisappear)
                {
                    m_screenListeners[i].OnDidDisappear();
                }
            }
            
            if(m_hideOnDisappear && transitionId == m_onDisappear)
            {
                gameObject.SetActive(false);
            }
        }
        #endregion
    }
}
