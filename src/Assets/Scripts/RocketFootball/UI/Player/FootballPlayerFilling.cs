/*
 * Shows the coloured status panel that matches a player's state and fades the group when the state
 * changes. Each data entry ties a set of states to a panel and a colour. SetState finds the first
 * entry containing the state. When that entry's list differs from the current one, SetState builds
 * a path that fades out, switches panels and fades in. The NewBallRingShow model flag for this
 * player's index overrides this: while it is true, the NewBall state is shown and other states are
 * only cached, and when it clears, the cached state is applied again.
 */
using System.Collections.Generic;
using System.Linq;
using RocketGame;
using RocketGame.Game;
using org.ElvoMex.Core;
using org.ElvoMex.Core.Path;
using org.ElvoMex.Core.Settings;
using org.ElvoMex.Tools;
using SolreTec;
using SolreTec.Common.Tools.Indexing;
using UnityEngine;
using UnityEngine.UI;

namespace RocketFootball.UI.Player
{
        public class FootballPlayerFilling : AIndexedBinder, IPlayerStateSubscriber
        {
                [System.Serializable]
                class FootballPlayerStatusFillingData
                {
                        /// <summary>
                        /// A state may appear in several entries. OpenPanel opens all of them, but
                        /// SetState compares only the first match.
                        /// </summary>
                        public List<EPilotPlayerStateType> types;
                        public GameObject panel;
                        public Image image;
                        public Color color;
                        
                        public void Open()
                        {
                                panel.SetActive(true);
                                image.color = color;
                        }

                        public void Close()
                        {
                                panel.SetActive(false);
                        }
                }
                [SerializeField] List<FootballPlayerStatusFillingData> items;
                
                public AnimationCurve openAnim;
                public AnimationCurve closeAnim;
                public float timeAnim = 0;
                public CanvasGroup alpha;

                /// <summary>
                /// Starts as an empty list rather than null, so the first real state change also
                /// runs the close fade.
                /// </summary>
                private List<EPilotPlayerStateType> _currentTypes = new List<EPilotPlayerStateType>();
                /// <summary>
                /// Last state other than NewBall, applied again when the new-ball flag turns off.
                /// </summary>
                private EPilotPlayerStateType _cachedType;
                private bool _needShowBall = false;

                public void SetState(EPilotPlayerStateType panelType)
                {
                        // States other than NewBall are always cached. While the ball ring is
                        // shown, they go no further.
                        if (panelType != EPilotPlayerStateType.NewBall)
                        {
                                _cachedType = panelType;    

                                if (_needShowBall)
                                {
                                        return;
                                }
                        }
                        
                        // Null when no entry lists the state.
                        var newTypes = items.FirstOrDefault(t => t.types.Contains(panelType))?.types;
                        
                        // This compares references, so two states in the same entry share one list
                        // and cause no animation. Two unmapped states in a row (null and null)
                        // also return here.
                        if (_currentTypes == newTypes)
                        {
                                return;       
                        }

                        Path = CPath.Create();
                        // After an unmapped state, _currentTypes is null and the fade-out is
                        // skipped.
                        if (_currentTypes != null)
                        {
                                AnimClose();
                        }
                
                        // Panels are switched between the two fades. An unmapped state closes
                        // every panel.
                        Path.Action(() => OpenPanel(panelType));
                
                        // With no matching entry there is no open fade, so alpha stays where
                        // closeAnim left it.
                        if (newTypes != null)
                        {
                                AnimOpen();
                        }
                
                        _currentTypes = newTypes;
                }

                void OpenPanel(EPilotPlayerStateType panelType)
                {
                        foreach (var item in items)
                        {
                                item.Close();
                        }
                        
                        foreach (var item in items)
                        {
                                if(item.types.Contains(panelType))
                                        item.Open();
                        }
                }               
        
                private void AnimOpen()
                {
                        EasingPath.EasingLinear(Path, timeAnim, 0, 1, f => SetAlpha(openAnim.Evaluate(f)));
                }
        
                private void AnimClose()
                {
                        EasingPath.EasingLinear(Path, timeAnim, 0, 1, f => SetAlpha(closeAnim.Evaluate(f)));
                }
        
                private void SetAlpha(float value)
                {
                        alpha.alpha = value;
                }

                protected override void Bind()
                {
                        // The key is built from Index. Unbind has to build the same key to remove
                        // this handler.
                        Model.EventManager.Bind<bool>(org.ElvoMex.Tools.Constants.OnChanged(SolreTec.CommonUtils.Field(Index, "NewBallRingShow")), OnNewBallShowChanged);
                }

                protected override void Unbind()
                {
                        Model.EventManager.UnBind<bool>(org.ElvoMex.Tools.Constants.OnChanged(SolreTec.CommonUtils.Field(Index, "NewBallRingShow")), OnNewBallShowChanged);
                }

                /// <summary>
                /// true forces the NewBall panel. false applies the state cached while the ring was
                /// shown.
                /// </summary>
                public void OnNewBallShowChanged(bool value)
                {
                        _needShowBall = value;
                        if (_needShowBall)
                        {
                                SetState(EPilotPlayerStateType.NewBall);       
                        }
                        else
                        {
                                SetState(_cachedType);   
                        }
                }
        }
}
