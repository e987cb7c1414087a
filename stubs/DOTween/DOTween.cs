// Stand-in for DOTween (DG.Tweening): the DOTweenAnimation component, whose tween moves, rotates or scales its
// object from its start value to the end value over frame time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum DOTweenAnimationType { Move, LocalMove, Rotate, Scale }

    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType = DOTweenAnimationType.Scale;
        public float duration = 1f;
        public float delay;
        public Vector3 endValueV3;      // Move, LocalMove, Rotate (Euler angles)
        public float endValueFloat = 1f; // Scale (on every axis)
        public bool autoPlay = true;

        bool m_bHaveStart;
        Vector3 m_vStart;
        Quaternion m_qStart;

        void Start()
        {
            if (autoPlay)
            {
                DORestart(true);
            }
        }

        // Back to the start value (or, fromHere, from where the object is now) and plays to the end value.
        public void DORestart(bool fromHere)
        {
            Transform t = transform;
            if (!m_bHaveStart || fromHere)
            {
                m_bHaveStart = true;
                m_vStart = animationType == DOTweenAnimationType.Move ? t.position : animationType == DOTweenAnimationType.LocalMove ? t.localPosition : t.localScale;
                m_qStart = t.localRotation;
            }
            Vector3 vFrom = m_vStart;
            Quaternion qFrom = m_qStart, qTo = Quaternion.Euler(endValueV3);
            Action<float> aApply;
            switch (animationType)
            {
                case DOTweenAnimationType.Move:
                    aApply = f => t.position = Vector3.Lerp(vFrom, endValueV3, f);
                    break;
                case DOTweenAnimationType.LocalMove:
                    aApply = f => t.localPosition = Vector3.Lerp(vFrom, endValueV3, f);
                    break;
                case DOTweenAnimationType.Rotate:
                    aApply = f => t.localRotation = Quaternion.Nlerp(qFrom, qTo, f);
                    break;
                default:
                    aApply = f => t.localScale = Vector3.Lerp(vFrom, Vector3.one * endValueFloat, f);
                    break;
            }
            DOTween.s_ltTween.RemoveAll(tw => tw.m_aOwner == this);
            aApply(0);
            DOTween.s_ltTween.Add(new DOTween.Tween { m_aOwner = this, m_aApply = aApply, m_fDelay = delay, m_fDuration = duration });
        }
    }

    internal static class DOTween
    {
        internal sealed class Tween
        {
            internal DOTweenAnimation m_aOwner;
            internal Action<float> m_aApply;
            internal float m_fDelay, m_fDuration, m_fElapsed;
        }

        internal static readonly List<Tween> s_ltTween = new List<Tween>();

        // Advances every tween by the frame's scaled time; a finished one or one whose object is gone is dropped.
        internal static void Tick()
        {
            foreach (Tween tw in s_ltTween.ToArray())
            {
                if (tw.m_aOwner == null)
                {
                    s_ltTween.Remove(tw);
                    continue;
                }
                tw.m_fElapsed += Time.deltaTime;
                if (tw.m_fElapsed < tw.m_fDelay)
                {
                    continue;
                }
                float f = tw.m_fDuration <= 0 ? 1f : Math.Min(1f, (tw.m_fElapsed - tw.m_fDelay) / tw.m_fDuration);
                tw.m_aApply(f);
                if (f >= 1f)
                {
                    s_ltTween.Remove(tw);
                }
            }
        }
    }
}
