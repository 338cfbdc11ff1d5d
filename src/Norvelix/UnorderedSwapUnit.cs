/*
 * A swap puzzle piece that records which slot it occupies: group, index, position, rotation and
 * parent. Setup captures the starting slot and builds the shared SwapUnitLogic, which routes taps
 * to the processor. The processor can then read one piece's slot with GetCurSwap and hand it to
 * another piece through Swap.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Norvelix
{
    [System.Serializable]
    public struct UnorderedSwapUnitData
    {
        public int m_group;
        public int m_idx;
        public Vector2 m_pos;
        public Vector3 m_rotation;
        public Transform m_parent;

        public UnorderedSwapUnitData(int grp, int idx, Vector2 pos, Vector3 rot, Transform parent)
        {
            m_group = grp;
            m_idx = idx;
            m_pos = pos;
            m_rotation = rot;
            m_parent = parent;
        }
    }

    [RequireComponent(typeof(Image))]
    public class UnorderedSwapUnit : MonoBehaviour, ISwappablePuzzleUnit<UnorderedSwapUnitData>, ISwapUnit
    {
        public SwapCheckerData m_checkerData;
        private UnorderedSwapUnitData m_unitData;
        private SwapUnitLogic<UnorderedSwapUnitData> m_logic;
        private Image m_image;

        public void Setup(ISwapProcessor processor)
        {
            m_image = GetComponent<Image>();
            // Group and index start from the inspector data; position, rotation and parent are
            // taken from where the piece sits at setup.
            m_unitData = new UnorderedSwapUnitData(m_checkerData.Group, 
                                        m_checkerData.IdxInGroup, 
                                        m_image.rectTransform.anchoredPosition,
                                        m_image.rectTransform.eulerAngles,
                                        transform.parent);
            m_logic = new SwapUnitLogic<UnorderedSwapUnitData>(gameObject, this, processor);
        }

        public SwapCheckerData GetSwapCheckerData()
        {
            // The Id comes from the inspector data and stays with the piece, while group and index
            // reflect the slot it now occupies.
            return new SwapCheckerData(m_checkerData.Id, m_unitData.m_group, m_unitData.m_idx);
        }

        public UnorderedSwapUnitData GetCurSwap()
        {
            return m_unitData;
        }

        public void Swap(UnorderedSwapUnitData t)
        {
            // The struct is a value type, so the stored slot is a separate copy of the one passed
            // in.
            m_unitData = t;
            // The parent is changed before the position is set, so the stored anchored position is
            // applied relative to the new parent.
            transform.SetParent(t.m_parent);
            m_logic.SwapPos(m_unitData.m_pos, m_unitData.m_rotation);
        }

        public void SetToggle() { m_logic.SetToggle(); }
        public bool ToggleFlag() { return m_logic.ToggleFlag(); }
    }

}
