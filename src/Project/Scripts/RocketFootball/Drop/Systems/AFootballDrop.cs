using System;
using org.ElvoMex.Core.Path;
using org.ElvoMex.Tools;
using org.ElvoMex.Tools.Anims.AnimCore;
using UnityEngine;

namespace RocketFootball.Drop
{
    public abstract class AFootballDrop : MonoBehaviourTool
    {
        [SerializeField] protected float offsetY;
        [SerializeField] protected AxAnim rotateAnim;

        public abstract float MoveTime { get; }

        public virtual void SetValue(long num, string currency = null)
        {
        }

        public virtual void SetMove(Transform anchor, Action onEndMove)
        {
            PlayMoveAnim(anchor, null, onEndMove);
        }

        // flies from the drop's point to the anchor along a curve bent towards the bezier point
        protected virtual void PlayMoveAnim(Transform anchor, Transform bezier, Action onEndMove)
        {
            var startPos = transform.position + Vector3.up * offsetY;
            var endPos = anchor.position;
            var bendPos = bezier ? bezier.position : Vector3.Lerp(startPos, endPos, 0.5f);

            Path = CPath.Create()
                .Action(() =>
                {
                    transform.position = startPos;
                    rotateAnim.Play();
                })
                .EasingLinear(MoveTime, 0f, 1f, t =>
                {
                    transform.position = Vector3.Lerp(Vector3.Lerp(startPos, bendPos, t), Vector3.Lerp(bendPos, endPos, t), t);
                });
        }
    }
}
