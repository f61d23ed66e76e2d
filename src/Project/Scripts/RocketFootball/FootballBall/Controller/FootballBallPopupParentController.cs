/*
 * Moves a popup between per-state parent containers. SetState finds the container for a player
 * panel state, reparents the popup there and slides it to that parent's anchor origin over
 * _changePosTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using org.ElvoMex.Core;
using org.ElvoMex.Core.Path;
using RocketGame;
using RocketGame.Game;
using UnityEngine;

namespace RocketFootball.Animations
{
    public class FootballBallPopupParentController : MonoBehaviourPath, IPlayerStateSubscriber
    {
        [SerializeField] private List<FootballPlayerPopupContainerItem> _parents;
        [SerializeField] private RectTransform _popup; 
        [Space]
        [SerializeField] private float _changePosTime = 0.4f;
        
        
        public void SetState(EPilotPlayerStateType panelType)
        {
            var parentData = _parents
                .FirstOrDefault(x => x.PanelType == panelType);
            if (parentData == null)
            {
                return;
            }
            
            // The popup is already under the target parent, so the slide is not restarted.
            if (_popup.parent == parentData.Parent)
            {
                return;
            }
            // SetParent keeps the world position by default, so the anchored position read next is
            // the old spot in the new parent's frame, and the slide starts from there.
            _popup.SetParent(parentData.Parent);
            var currentAnchorPos = _popup.anchoredPosition;

            // Any slide still running is stopped so two tweens do not write anchoredPosition at
            // once.
            Path?.StopPath();
            Path = new CPath().EasingLinear(_changePosTime, 0f, 1f, progress =>
            {
                _popup.anchoredPosition = Vector2.Lerp(
                    currentAnchorPos
                    , Vector2.zero
                    , progress
                );
            });
        }
        
        
        [Serializable]
        private class FootballPlayerPopupContainerItem
        {
            public EPilotPlayerStateType PanelType;
            public RectTransform Parent;
        }
    }
}
