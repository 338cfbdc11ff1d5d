/*
 * Turns a tap on this object into a scene event. The scene controller calls Setup, which registers
 * OnTap with a tap controller and picks up an optional condition component from the same object.
 * Each tap then sends this button's id and show flag to the scene controller, unless the condition
 * refuses it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Norvelix
{
    [System.Serializable]
    public struct ButtonOpenerData
    {
        public string m_buttonId;
        public bool m_setShow;

        public ButtonOpenerData(string id, bool setShow)
        {
            m_buttonId = id;
            m_setShow = setShow;
        }
    }

    public class CButtonScreenOpener : MonoBehaviour
    {
        CSceneController m_sceneController;
        TapController m_tapController;

        public ButtonOpenerData m_buttonData;
        private IButtonOpenerCondition m_tapCondition;
        // INPUT HANDLING
        private void OnTap(BaseEventData baseEvent)
        {
            // With no condition component every tap passes. With one, a false CanTap drops the tap
            // before it reaches the scene.
            if(null != m_tapCondition && !m_tapCondition.CanTap())
            {
                return;
            }
            m_sceneController.ProcessSceneEvent(m_buttonData);
        }

        public void Setup(CSceneController sceneController)
        {
            m_sceneController = sceneController;
            m_tapController = new TapController(gameObject);
            m_tapController.AddTapEvent(OnTap);
            // conditios
            m_tapCondition = GetComponent<IButtonOpenerCondition>();
        }
    }
}
