/*
 * Spine version of the per-player promo-bonus popup. When the player's indexed NewBallShow flag
 * turns true, it rescales, activates and runs its open, idle and close animations in turn, then
 * deactivates itself. Each step waits the reported length of the previous animation, so time on
 * screen is the sum of the three durations. Optional sounds play at open and at close. Scale
 * follows the player count and is recomputed whenever ActivePlayerIndexes changes.
 */
using System;
using System.Collections.Generic;
using org.ElvoMex.Core.Path;
using org.ElvoMex.Core.Settings;
using org.ElvoMex.Tools;
using RocketFootball.Utils;
using Spine;
using Spine.Unity;
using SolreTec;
using SolreTec.Common.Tools.Indexing;
using UnityEngine;

namespace RocketFootball.Animations
{
    public class FootballPlayerBallPromoBonusSpineController : AIndexedBinder
    {
        [SerializeField] private SkeletonGraphic _skeletonAnim;
        
        [Space]
        [SerializeField] private string animOpen = "open";
        [SerializeField] private string animIdle = "idle";
        [SerializeField] private string animClose = "close";

        [Space]
        [SerializeField] private string _soundOnStart;
        [SerializeField] private string _soundOnStop;

        [Space]
        [SerializeField] float _scaleMinimum = 0.8f;
        [SerializeField] float _scaleMaximum = 1f;

        protected override void Bind()
        {
            Model.EventManager.Bind<bool>(Constants.OnChanged(Index.Field("NewBallShow")), OnNewBallShowChanged);
            Model.EventManager.Bind(Constants.OnChanged("ActivePlayerIndexes"), OnActivePlayersChanged);
        }

        protected override void Unbind()
        {
            Model.EventManager.UnBind<bool>(Constants.OnChanged(Index.Field("NewBallShow")), OnNewBallShowChanged);
            Model.EventManager.UnBind(Constants.OnChanged("ActivePlayerIndexes"), OnActivePlayersChanged);
        }
        
        private void OnNewBallShowChanged(bool value)
        {
            if (value)
            {
                Show();
            }
        }

        public void Show()
        {
            // Scaling and activation come first, so the open animation plays on a visible object
            // at its final size.
            transform.localScale = GetScaleFactor();
            gameObject.SetActive(true);
            _skeletonAnim.PlayAnim(animOpen, false, true);
            if (!string.IsNullOrEmpty(_soundOnStart))
            {
                Model.EventManager.Invoke("OnSoundManagerPlay", _soundOnStart);
            }
            
            // A new Path is assigned on every Show, restarting the open–idle–close chain from the
            // beginning.
            Path = CPath.Create()
                .Wait(_skeletonAnim.GetTime(animOpen))
                .Action(() =>
                {
                    _skeletonAnim.PlayAnim(animIdle, false, false);
                })
                .Wait(_skeletonAnim.GetTime(animIdle))
                .Action(() =>
                {
                    // The stop sound fires together with the close animation, not when the object
                    // is disabled.
                    _skeletonAnim.PlayAnim(animClose, false, false);
                    if (!string.IsNullOrEmpty(_soundOnStop))
                    {
                        Model.EventManager.Invoke("OnSoundManagerPlay", _soundOnStop);
                    }
                })
                .Wait(_skeletonAnim.GetTime(animClose))
                .Action(() =>
                {
                    gameObject.SetActive(false);
                });
        }
        
        private void OnActivePlayersChanged()
        {
            transform.localScale = GetScaleFactor();
        }

        private Vector3 GetScaleFactor()
        {
            var minPlayerCount = Mathf.Min(
                Model.GetInt("PlayersCount", 5) 
                , Model.GetInt("MaxPlayerCount", 8) 
                , Model.Get("ActivePlayerIndexes", new List<int>()).Count);
            
            // With the defaults 0.8 and 1, 5 or fewer players give 1, 8 give 0.8, and 6 gives 0.8
            // + 0.2 × 2/3 ≈ 0.93.
            return Vector3.one * Mathf.Lerp(_scaleMinimum, _scaleMaximum, Mathf.InverseLerp(8f, 5f, minPlayerCount));
        }
    }
}
