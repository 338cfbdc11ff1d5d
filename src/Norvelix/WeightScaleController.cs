/*
 * Moves two scale pans up or down according to the total weight of the pieces in each group after
 * every swap. OnUpdateSwap sums the weights per group, sets each pan's target relative to the
 * origin captured in Awake, and starts a lerp that Update advances each frame.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Norvelix
{
    [System.Serializable]
    public class WeightScaleData
    {
        public RectTransform m_rectTransform;
        [HideInInspector] public Vector2 m_originPos;
        [HideInInspector] public Vector2 m_toPos;
    }

    public class WeightScaleController : MonoBehaviour, ISwapProcessorListener
    {
        public List<WeightScaleData> m_scales = new List<WeightScaleData>();
        public List<float> m_weights = new List<float>();
        private float m_moveDuration = 1f;
        private float m_magnitude = .8f;
        private float m_moveCounter = 0;
        private bool m_isMoving = false;

        public void OnUpdateSwap(List<SwapCheckerData> swapData)
        {
            m_isMoving = true;
            // Restarting the counter lets a new swap redirect pans that are still moving, starting
            // from where they are now.
            m_moveCounter = 0;

            float[] curTotalWeights = new float[2];
            for (int i = 0; i < swapData.Count; i++)
            {
                // Group selects the pan and Id selects the weight, and both are clamped into
                // range. The totals array holds two groups.
                int grpIdx = Mathf.Clamp(swapData[i].Group, 0, m_scales.Count - 1);
                int idx = Mathf.Clamp(swapData[i].Id, 0, m_weights.Count - 1);

                curTotalWeights[grpIdx] += m_weights[idx];
            }

            // For example, totals of 3 and 1 give a delta of 2, so pan 0 targets 1.6 below its
            // origin and pan 1 targets 1.6 above; the heavier side goes down.
            float delta = curTotalWeights[0] - curTotalWeights[1];
            SetToPosScale(0, -delta);
            SetToPosScale(1, delta);
        }

        private void SetToPosScale(int idx, float delta)
        {
            m_scales[idx].m_toPos = m_scales[idx].m_originPos + new Vector2(0, delta * m_magnitude);
        }

        private void Awake()
        {
            for (int i = 0; i < m_scales.Count; i++)
            {
                // Origins are read once here, so every later target is measured from the pans'
                // starting layout.
                m_scales[i].m_originPos = m_scales[i].m_rectTransform.anchoredPosition;
            }
        }

        private void Update()
        {
            if (m_isMoving)
            {
                // With a duration of 1 the move lasts about one second; the lerp factor also grows
                // each frame, so the pans settle early.
                m_moveCounter += Time.deltaTime / m_moveDuration;

                for (int i = 0; i < m_scales.Count; i++)
                {
                    m_scales[i].m_rectTransform.anchoredPosition = Vector2.Lerp(m_scales[i].m_rectTransform.anchoredPosition, m_scales[i].m_toPos, m_moveCounter);
                }

                if (m_moveCounter > 1)
                {
                    m_moveCounter = 0;
                    m_isMoving = false;
                }
            }
        }
    }
}
