/*
 * Shows the main multiplier of a round, held as hundredths (100 means 1.00x). It tweens the
 * displayed value upward and mirrors it to the model under "MainKfView". The bet, play and lose
 * overrides reset, show and freeze the display. ApplyState receives each new server value during
 * play. In OnBounce mode that value is ticked toward directly. Between "OnStartTrickTime" and
 * "OnStopTrickTime" the mode is Tricks and the value is only stored as the target. A successful
 * trick then ticks to the freestyle final value, more slowly, and shows the amount added. Ball
 * bounces play a bounce effect only in OnBounce mode during play.
 */
using System;
using UnityEngine;
using ZalmeNo.Internal.Proto.Stellar;
using RocketGame.UI.State;
using SolreTec.Common.Internal.Middleware;
using TMPro;
using org.ElvoMex.Core;
using org.ElvoMex.Core.Path;
using org.ElvoMex.Core.Settings;
using org.ElvoMex.Core.Translation;
using org.ElvoMex.Core.Utils;
using org.ElvoMex.Tools.Anims.AnimCore;
using SolreTec;
using UnityEngine.UI;
using Color = UnityEngine.Color;

namespace RocketFootball.UI.State
{
    public class MainKfFootball : ARocketStateBehaviour
    {                
                [SerializeField] private TMP_Text _tbKf;
                [SerializeField] private AxAnim _openKf;
                [SerializeField] private AxAnim _trickAnim;
                [SerializeField] private TMP_Text _tbTrickKf;
                [SerializeField] private TMP_Text _tbTrickAddedKf;
                [SerializeField] private Animations.AxScriptableAnimChangeable _trickSuccessAnim;

                [Space]
                [SerializeField] private Image _bounceEffectImage;
                [SerializeField] private Color _regularBounceEffectColor;
        [SerializeField] private Color _loseBounceEffectColor;

                [Space]
                [SerializeField] private TMP_Text _tbLoseKf;
                [SerializeField] private AxAnim _loseKfAnim;
                [Space]
                [SerializeField] private AxAnim _bounceOnLoseAnim;
                [SerializeField] private AxAnim _bounceOnLoseBackScaleAnim;
                [SerializeField] private AxAnim _bounceOnLoseBackAlphaAnim;
        
                [Header("Bounce")]
                [SerializeField] private AxAnim _bounceAnim;
                [SerializeField] private AxAnim _bounceBackScaleAnim;
                [SerializeField] private AxAnim _bounceBackAlphaAnim;

                [Space] [SerializeField] private TMP_Text _tbKfBackground;
                [SerializeField] private AxAnim _bounceBackTextScaleAnim;
                [SerializeField] private AxAnim _bounceBackTextAlphaAnim;

                /// <summary>
                /// Digit width factor for the mspace tags in GetValueText, as a fraction of the
                /// font size.
                /// </summary>
                [SerializeField] float _mSpaceRate = 0.62f;
                [SerializeField] float _mXSpaceRate = 0.61f;
                /// <summary>
                /// Size of the trailing x as a fraction of the font size.
                /// </summary>
                [SerializeField] float _xSizeRate = 0.75f;
                [SerializeField] float _trickHideDelay = 0.5f;
                /// <summary>
                /// Multiplies the tick time for the tween to the freestyle value after a successful
                /// trick.
                /// </summary>
                [SerializeField] float _trickShowWinKfTimeMult = 3;
                [SerializeField] float _loseTickTime = 0.5f;

                private bool _wasLastTrickOnLose;
                
                /// <summary>
                /// Tween duration in seconds, refreshed from the model's TickTime in milliseconds.
                /// </summary>
                float _tickTime = 0.1f;
                /// <summary>
                /// Highest target already ticked toward. TickIntervals ignores targets that are not
                /// above it.
                /// </summary>
                private long _currentTargetValue = 100;
                private long CurrentValue
                {
                        get => _currentValue;

                        // Every write is mirrored to the model under "MainKfView".
                        set
                        {
                                _currentValue = value;
                                Model.Set("MainKfView", value);
                        }
                }

                private long _currentValue = 100;
                private CPath _hideTrickKfPath;
                private long _freestyleTargetValue = 100;
                
                private PEventGameState _lastGameState = PEventGameState.Bet;
                
                public MainKfFootball()
                {
                        AddStart(StartInit);
                }

                protected void StartInit()
                {
                        // With no value, SetKfValue hides the main text until a state shows it.
                        SetKfValue();
                    
                        _tbTrickKf.gameObject.SetActive(false);
                        if (_tbTrickAddedKf)
                        {
                                _tbTrickAddedKf.gameObject.SetActive(false);
                        }
                        
                        // Zero lets the first play value of 100 or more start a tween.
                        _currentTargetValue = 0;
                
                        AutoBind("OnTickTimeChanged", OnTickTimeChanged);
                }

                protected override void BindOnStart()
                {
                        base.BindOnStart();
                        
                        AutoBind("OnStartTrickTime", TryShowTrick);
                        AutoBind<bool>("OnStopTrickTime", TryHideTrick);
                        AutoBind("OnBallBounce", OnBallBounce);
                }

                public void OnTickTimeChanged()
                {
                        // TickTime is in milliseconds. The default of 200 gives 0.2 s.
                        _tickTime = (Model.GetLong("TickTime", 200L) / 1000f);
                }

                protected override void ApplyState(MwGameState state)
                {
                        base.ApplyState(state);

                        // Stores the freestyle final value for a later successful trick.
                        if (state.Freestyle?.FreestyleFinalValue != null)
                        {
                                _freestyleTargetValue = state.Freestyle.FreestyleFinalValue;
                        }
                        
                        // In OnBounce mode the display ticks to the server value. In Tricks mode
                        // the value is only recorded as the target.
                        if (state.Status == PEventGameState.Play && _kfAddMode == KfAddMode.OnBounce)
                        {
                                TickIntervals(state.KfValue);
                        }
                        else if (state.Status == PEventGameState.Play)
                        {
                                _currentTargetValue = state.KfValue;       
                        }
                }  
                
                enum KfAddMode
                {
                        OnBounce,
                        Tricks,
                }

                private KfAddMode _kfAddMode = KfAddMode.OnBounce;
                private void UpdateKfAddState(KfAddMode nextKfAddMode)
                {
                        if (_kfAddMode == nextKfAddMode)
                        {
                                return;
                        }

                        _kfAddMode = nextKfAddMode;
                }

        private void OnBallBounce()
        {
                // Bounces outside OnBounce mode or outside play are ignored.
                if (_kfAddMode != KfAddMode.OnBounce || StateCurrent.Status != PEventGameState.Play)
                {
                        return;
                }
                
                // A bounce does not interrupt the trick success animation.
                if (_trickSuccessAnim.IsPlaying)
                {
                        return;
                }
                
                ShowBallBounceEffect();
        }

        private void ShowBallBounceEffect()
        {
                _bounceAnim.Play();
                _bounceBackScaleAnim.Play();
                _bounceBackAlphaAnim.Play();
        }

        protected override void SetBetStatus()
        {
                // Resets the display to 1.00x for a new round, clears the trick paths and hides
                // the main text.
                _lastGameState = PEventGameState.Bet;
                _wasLastTrickOnLose = false;
                UpdateKfAddState(KfAddMode.OnBounce);
                if (_tbTrickAddedKf)
                {
                        _tbTrickAddedKf.gameObject.SetActive(false);
                }
                
                _tbLoseKf.gameObject.SetActive(false);
                CurrentValue = 100;
                // The target is reset to 100, so play values above 1.00x tick again.
                _currentTargetValue = 100;
                _freestyleTargetValue = 100;
                Path = null;
                _hideTrickKfPath?.StopPath();
                _hideTrickKfPath = null;

                SetKfValue();
                
                _openKf.ResetThis();

                _tbKf.color = Color.white;
                _bounceEffectImage.color = _bounceEffectImage.color.SetR(_regularBounceEffectColor.r)
                        .SetG(_regularBounceEffectColor.g)
                        .SetB(_regularBounceEffectColor.b);
        }

        protected override void SetPlayStatus()
        {
                _lastGameState = PEventGameState.Play;
                _wasLastTrickOnLose = false;
                UpdateKfAddState(KfAddMode.OnBounce);
                _tbLoseKf.gameObject.SetActive(false);
                // Shows at least 1.00x; a server value of 150 shows 1.50x.
                CurrentValue = 100;
                
                _openKf.Play();
                
                SetKfValue(Math.Max(CurrentValue, StateCurrent.KfValue));

                _tbKf.color = Color.white;
                _bounceEffectImage.color = _bounceEffectImage.color.SetR(_regularBounceEffectColor.r)
                        .SetG(_regularBounceEffectColor.g)
                        .SetB(_regularBounceEffectColor.b);
        }

        protected override void SetLoseStatus()
        {
                // Freezes the shown value, switches the bounce colour to the lose colour and
                // copies the text into the lose label.
                _lastGameState = PEventGameState.Win;
                
                Path = null;
                _hideTrickKfPath?.StopPath();
                _hideTrickKfPath = null;

                if (_tbTrickAddedKf)
                {
                        _tbTrickAddedKf.gameObject.SetActive(false);
                }
                
                _tbTrickKf.gameObject.SetActive(false);
                
                SetKfValue(Math.Max(CurrentValue, StateCurrent.KfValue));

                _bounceEffectImage.color = _bounceEffectImage.color.SetR(_loseBounceEffectColor.r)
                        .SetG(_loseBounceEffectColor.g)
                        .SetB(_loseBounceEffectColor.b);

                // The lose bounce plays only when no trick success animation is running and the
                // last trick did not fail.
                if (!_trickSuccessAnim.IsPlaying && !_wasLastTrickOnLose)
                {
                        ShowBallBounceEffect();
                }

                _tbLoseKf.gameObject.SetActive(true);
                _tbLoseKf.text = _tbKf.text;
                _loseKfAnim.Play();
        }


        /// <summary>
        /// Tweens from CurrentValue to targetValue over tickTime, or _tickTime when none is given.
        /// Targets at or below the last target return at once. Every frame value is floored at 100
        /// and rendered.
        /// </summary>
        void TickIntervals(long targetValue, float? tickTime = null)
        {
                if (_currentTargetValue >= targetValue)
                {
                        return;
                }

                _currentTargetValue = targetValue;

                long startValue = CurrentValue;
                Path = EasingPath.EasingLinear(CPath.Create(), tickTime ?? _tickTime, startValue,
                        targetValue,
                        f =>
                        {
                                CurrentValue = Math.Max((long)f, 100L);
                                SetKfValue(CurrentValue);
                        }
                );
        }

        void SetKfValue(long? value = null)
        {
                // A null value hides the main text. Any value shows it and sets its text.
                var activate = value != null;
                
                _tbKf.gameObject.SetActive(activate);

                if (!activate)
                {
                        return;
                }

                string text = GetValueText(value.Value);
                _tbKf.text = text;

                // A visible trick label mirrors the main text.
                if (_tbTrickKf.gameObject.activeSelf)
                {
                        _tbTrickKf.text = text;
                }
        }

        string GetValueText(long value)
        {
                // For 257, left is 2 and right is 57, giving "2.57x". For 5, the result is "0.05x"
                // because right is padded to two digits. With font size 100, digits are 62 wide
                // and the x is 75 in size inside a 45.75 space.
                long left = value / 100;
                long right = value - left * 100;
                
                float preDotFontSize = _tbKf.fontSize * _xSizeRate;
                float mSpaceSize = _tbKf.fontSize * _mSpaceRate;
                
                return
                        $@"<mspace={mSpaceSize}>{left}</mspace>.<mspace={mSpaceSize}>{right:00}<mspace={preDotFontSize * _mXSpaceRate}><size={preDotFontSize}><b>x</b></size></mspace></mspace>";
        }


        private void TryShowTrick()
        {
                // Cancels a pending trick label hide from an earlier trick.
                _hideTrickKfPath?.StopPath();
                _hideTrickKfPath = null;

                _wasLastTrickOnLose = false;
                _bounceAnim.Stop();
                
                _tbTrickKf.gameObject.SetActive(true);
                _tbTrickKf.text = _tbKf.text;
                
                Path = null;
                
                // The main text jumps to the latest recorded target.
                SetKfValue(_currentTargetValue);
                
                UpdateKfAddState(KfAddMode.Tricks);
        }
        
        private void TryHideTrick(bool isSuccess)
        {
                // A failed trick suppresses the bounce effect in SetLoseStatus.
                _wasLastTrickOnLose = !isSuccess;
                if (isSuccess)
                {
                        _trickSuccessAnim.Play();
                }
                
                _hideTrickKfPath?.StopPath();
                

                if (isSuccess)
                {
                        // The trick label hides after _trickHideDelay.
                        _hideTrickKfPath = CreateNewPath()
                                .Wait(_trickHideDelay)
                                .Action(() => _tbTrickKf.gameObject.SetActive(false));

                        // Computed before ticking. With CurrentValue 250 and a freestyle value of
                        // 400, it shows "+1.50x". With the default 0.2 s tick, the tween takes 0.6
                        // s.
                        long addValue = _freestyleTargetValue - CurrentValue;
                        
                        UpdateKfAddState(KfAddMode.OnBounce);
                        TickIntervals(_freestyleTargetValue, _tickTime * _trickShowWinKfTimeMult);

                        if (addValue > 0)
                        {
                                ShowAddedKfValue(addValue);
                        }
                }
                else
                {
                        _hideTrickKfPath = null;
                        _tbTrickKf.gameObject.SetActive(false);
                        
                        UpdateKfAddState(KfAddMode.OnBounce);
                        TickIntervals(_currentTargetValue);
                }
        }

        void ShowAddedKfValue(long addedValue)
        {
                // The added-value label is optional. Without it nothing is shown.
                if (!_tbTrickAddedKf)
                {
                        return;
                }

                var text = GetValueText(addedValue);

                _tbTrickAddedKf.text = $@"+{text}";

                _tbTrickAddedKf.gameObject.SetActive(true);
        }
        }
}
