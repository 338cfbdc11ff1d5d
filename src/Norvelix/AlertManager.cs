/*
 * Holds the scene's alert window as an engine system: InitSystem sets it up once, and
 * GetAlertWindow hands that same window to callers.
 */
using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Hands out the scene's alert window.
    /// </summary>
    public class AlertManager : MonoBehaviour, ISystem
    {
        #region Members
        public AlertWindow m_alertWindow;
        #endregion

        #region ISystem
        public void InitSystem(GameEngine gameEngine)
        {
            // Setup registers the button taps and hides the window until ShowAlert.
            m_alertWindow.Setup();
        }

        public void StartSystem()
        {
        }

        public void OnChangeScene(int index)
        {
        }
        #endregion

        #region Access
        public AlertWindow GetAlertWindow()
        {
            return m_alertWindow;
        }
        #endregion
    }
}
